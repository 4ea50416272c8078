/*
 * Builds an offline order for a store. The user picks a store, or arrives with one in
 * DeliverContext. Picking a brand lists its products priced for that store's channel. The user
 * ticks products, enters quantities and submits through OrderManager.CreateOfflineOrder. Brand
 * buttons are ShowBrandModel items whose OnSelectedAction sets SelectedBrand and reloads the grid.
 * Changing the store reloads only once a brand is chosen, because the price type comes from the
 * store. GetOrderModel validates the ticked rows before anything is sent.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 代门店下单：选门店、按品牌选商品和数量、订单类型与备注，提交线下订货单
    /// </summary>
    public class SfaAddOrderProductViewModel : BaseDataGridViewModel<ShowProdModel>
    {
        private ShowStoreModel _store;
        private ObservableCollection<ShowBrandModel> _brandList;
        private ShowBrandModel _selectedBrand;
        private List<KeyValuePair<string, string>> _orderTypeList;
        private KeyValuePair<string, string> _selectedOrderType;
        private string _remark;
        private RelayCommand _chooseStoreCmd;
        private RelayCommand _submitCmd;

        /// <summary>
        /// 下单的门店
        /// </summary>
        public ShowStoreModel Store
        {
            get { return _store; }
            set
            {
                Set(() => Store, ref _store, value);
                // Before any brand is chosen there is nothing to reprice, so the store change is
                // only stored.
                if (SelectedBrand != null)
                {
                    RefreshShowList();
                }
            }
        }

        public ObservableCollection<ShowBrandModel> BrandList
        {
            get { return _brandList; }
            set { Set(() => BrandList, ref _brandList, value); }
        }

        public ShowBrandModel SelectedBrand
        {
            get { return _selectedBrand; }
            // Setting this alone does not reload; the reload is done by the brand's
            // OnSelectedAction in OnInit.
            set { Set(() => SelectedBrand, ref _selectedBrand, value); }
        }

        public List<KeyValuePair<string, string>> OrderTypeList
        {
            get { return _orderTypeList; }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }

        public KeyValuePair<string, string> SelectedOrderType
        {
            get { return _selectedOrderType; }
            set { Set(() => SelectedOrderType, ref _selectedOrderType, value); }
        }

        public string Remark
        {
            get { return _remark; }
            set { Set(() => Remark, ref _remark, value); }
        }

        /// <summary>
        /// 选择门店
        /// </summary>
        public RelayCommand ChooseStoreCmd
        {
            get
            {
                return _chooseStoreCmd ?? (_chooseStoreCmd = new RelayCommand(() =>
                {
                    var deliver = new DeliverPostBackModel { DiaLogService = DialogService };
                    // The picker page writes its rows into deliver.BackInfo; the continuation
                    // reads them once the dialog task completes.
                    DialogService.ShowPopPage("SelectStoreListPage", DialogType.OkCancle, deliver).ContinueWith(ok =>
                    {
                        // Takes the first row that is both selected and visible. A cancelled
                        // dialog or no such row leaves Store unchanged.
                        var store = (deliver.BackInfo as IEnumerable<ShowStoreModel>)?.FirstOrDefault(s => s.IsSelected && s.Visible);
                        if (ok.Result && store != null)
                        {
                            // Goes through the property so the grid is repriced when a brand is
                            // already selected.
                            Store = store;
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// 提交订单
        /// </summary>
        public RelayCommand SubmitCmd
        {
            get
            {
                return _submitCmd ?? (_submitCmd = new RelayCommand(() =>
                {
                    // error holds the reason whenever model is null.
                    var model = GetOrderModel(out string error);
                    if (model == null)
                    {
                        DialogService.ShowMessage(error, "提示");
                        return;
                    }
                    OrderManager.CreateOfflineOrder(model, (isSuc, msg, result) =>
                    {
                        // On failure the list is left as it is, so the ticked rows and quantities
                        // remain for another try.
                        if (isSuc)
                        {
                            DialogService.ShowMessage("下单成功", "提示");
                            RefreshShowList();
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// 由门店、勾选的商品和数量组成订单；缺门店、未勾选商品或数量不对时返回null并给出原因
        /// </summary>
        private ShowCreateOfflineOrderModel GetOrderModel(out string error)
        {
            error = null;
            // A null ShowList counts as no ticked rows, so the product check below fails once a
            // store is set.
            var prods = ShowList?.Where(p => p.IsSelected).ToList() ?? new List<ShowProdModel>();
            // Checks run in order: store, ticked products, then quantities. Only the first failing
            // check sets error.
            if (Store?.Info?.customerId == null)
            {
                error = "请先选择门店";
            }
            else if (prods.Count == 0)
            {
                error = "请先勾选商品";
            }
            else if (prods.Any(p => !int.TryParse(p.ProdCount, out int count) || count <= 0))
            {
                // Every ticked quantity must parse as an int above zero. "3" passes; "0", "-1",
                // "2.5" and blank fail.
                error = "请输入正确的数量！";
            }
            if (error != null)
            {
                return null;
            }
            // Quantities were validated above, so int.Parse cannot fail for any ticked row.
            // OrderType is sent as the whole selected key/value pair.
            return new ShowCreateOfflineOrderModel
            {
                StoreCustomerId = Store.Info.customerId,
                Remark = Remark,
                OrderType = SelectedOrderType,
                ProdInfos = prods.Select(p => new ProdInfo704Condition
                {
                    prodId = p.Info.prodId,
                    prodCode = p.Info.dealerProdCode,
                    prodNum = int.Parse(p.ProdCount),
                    isChoose = "1"
                }).ToList()
            };
        }

        protected override void OnInit()
        {
            base.OnInit();
            // 从门店进入时带着门店
            _store = DeliverContext?.Info as ShowStoreModel;
            OrderTypeList = BaseManager.GetCommonDict("offlineOrderType");
            // Preselects the first order type. An empty list gives default(KeyValuePair), with a
            // null key and value.
            SelectedOrderType = OrderTypeList.FirstOrDefault();
            // A null global brand list yields an empty brand bar instead of an exception.
            BrandList = (BaseManager.BrandList ?? new List<Brand>()).Select(b => new ShowBrandModel(b)
            {
                OnSelectedAction = brand =>
                {
                    SelectedBrand = brand;
                    RefreshShowList();
                }
            }).ToObservableCollection();
        }

        /// <summary>
        /// 选中品牌的在售商品，价格按门店所在渠道
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            if (SelectedBrand == null)
            {
                // No brand is chosen until the user clicks one, so the first load only marks the
                // grid as having no rows.
                LoadingStatus = LoadingStatusType.LoadedAndNoOne;
                return;
            }
            // A throwaway Channel carries only the store's price type; with no store it is null.
            var channel = new Channel { pricetypeId = Store?.Info?.pricetypeId };
            ProdManager.GetProdList(channel, SelectedBrand.Info, "1", null, (isSuc, msg, result) =>
            {
                if (isSuc)
                {
                    int sortIndex = 0;
                    // Rows are numbered from 1 in response order, and a null result becomes an
                    // empty list.
                    ShowList = ((result as R931Prod)?.list ?? new Prod931[0]).Select(p => new ShowProdModel(p, false) { SortIndex = ++sortIndex }).ToObservableCollection();
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }
    }
}
