/*
 * Edits or views an exchange order: the store, its brands, and for each brand the products to
 * exchange and their counts. Products are kept per brand in _brandProds, keyed by brand code, and
 * ShowList shows the list of the selected brand. SetBrandProds links each product's count change
 * to its brand's total. Loading an existing order fetches it, locking it when the page is in edit
 * mode; picking a different store replaces the brands with that store's brands, without products.
 * Saving sends every product with a count above zero from all brands, and leaving the page unlocks
 * the order when it was opened for editing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 换货单编辑/查看：门店、品牌、各品牌的换货商品与数量（0-999）
    /// </summary>
    public class ExchangeGoodsEditViewModel : BaseDataGridViewModel<ShowOrderProductModel>
    {
        /// <summary>
        /// 保存提交的数据（UpdateExchangeOrder的saveType）
        /// </summary>
        const string saveType_Save = "save";

        private bool _isEdit;
        private ShowExchangeGoodsModel _exchangeOrder;
        private R_ExchangeOrder7904 _detail;
        /// <summary>
        /// Starts as an empty store with no code, so saving is refused until a store is chosen or
        /// loaded.
        /// </summary>
        private ShowStoreModel _store = new ShowStoreModel();
        private ObservableCollection<ReturnBrandList7904> _brandList;
        private ReturnBrandList7904 _selectedBrand;
        /// <summary>
        /// A null brand code is stored under "", so a brand without a code still has its own
        /// product list.
        /// </summary>
        private Dictionary<string, ObservableCollection<ShowOrderProductModel>> _brandProds = new Dictionary<string, ObservableCollection<ShowOrderProductModel>>();
        private RelayCommand _chooseStoreCmd;
        private RelayCommand _addProdCmd;
        private RelayCommand _saveCmd;
        private RelayCommand _backCmd;

        /// <summary>
        /// 可编辑（列表的编辑进入），否则只读（详情进入）
        /// </summary>
        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        /// <summary>
        /// 换货单详情
        /// </summary>
        public R_ExchangeOrder7904 Detail
        {
            get { return _detail; }
            set { Set(() => Detail, ref _detail, value); }
        }

        /// <summary>
        /// 换货门店
        /// </summary>
        public ShowStoreModel Store
        {
            get { return _store; }
            set { Set(() => Store, ref _store, value); }
        }

        /// <summary>
        /// 门店的品牌及其换货数量
        /// </summary>
        public ObservableCollection<ReturnBrandList7904> BrandList
        {
            get { return _brandList; }
            set { Set(() => BrandList, ref _brandList, value); }
        }

        /// <summary>
        /// 选中的品牌，列表显示它的商品
        /// </summary>
        public ReturnBrandList7904 SelectedBrand
        {
            get { return _selectedBrand; }
            set
            {
                Set(() => SelectedBrand, ref _selectedBrand, value);
                // Switches the grid to the chosen brand's list. Clearing the selection shows an
                // empty list, and a brand with no stored list also shows a new empty one.
                ShowList = value == null ? new ObservableCollection<ShowOrderProductModel>() : GetBrandProds(value.brandCode);
            }
        }

        /// <summary>
        /// 更换门店：原门店的品牌和商品都清掉，换成新门店的品牌
        /// </summary>
        public RelayCommand ChooseStoreCmd
        {
            get
            {
                return _chooseStoreCmd ?? (_chooseStoreCmd = new RelayCommand(() =>
                {
                    var store = new ShowStoreModel();
                    // The store popup fills this new store object through BackInfo; the current
                    // Store is untouched unless the user confirms.
                    var deliver = new DeliverPostBackModel { IsExchangeStoreList = true, Info = "", BackInfo = store, DiaLogService = DialogService };
                    DialogService.ShowPopPage("ExchangeChoiceStorePage", DialogType.OkCancle, deliver).ContinueWith(ok =>
                    {
                        // Only a confirmed, non-empty store that differs from the current one
                        // causes a reload; picking the same store again keeps its products.
                        if (ok.Result && !string.IsNullOrEmpty(store.StoreCode) && store.StoreCode != Store.StoreCode)
                        {
                            Store = store;
                            // Products chosen for the previous store are discarded when the new
                            // store's brands are loaded.
                            LoadStoreBrands();
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// 给选中的品牌添加商品
        /// </summary>
        public RelayCommand AddProdCmd
        {
            get
            {
                return _addProdCmd ?? (_addProdCmd = new RelayCommand(() =>
                {
                    if (SelectedBrand == null)
                    {
                        DialogService.ShowMessage("请先选择品牌", "提示");
                        return;
                    }
                    // The brand is captured so the result goes to the brand that was selected when
                    // the popup opened, even if the selection changes before it closes.
                    var brand = SelectedBrand;
                    // A copy of the brand's current items is handed to the popup, so the popup can
                    // change BackInfo without touching the stored list.
                    var current = GetBrandProds(brand.brandCode).ToList();
                    var deliver = new DeliverPostBackModel { Info = brand, Key = Store.StoreCode, BackInfo = current, DiaLogService = DialogService };
                    DialogService.ShowPopPage("SelectExchangeProdListPage", DialogType.OkCancle, deliver).ContinueWith(ok =>
                    {
                        var picked = deliver.BackInfo as IEnumerable<ShowOrderProductModel>;
                        if (ok.Result && picked != null)
                        {
                            // 选择页没列出的商品照旧保留，列出的以选择页的数量为准
                            SetBrandProds(brand, current.Where(c => !picked.Any(p => p.Product7904.prodId == c.Product7904.prodId))
                                .Concat(picked.Where(p => p.ReturnCount > 0)).ToList());
                            // The grid is refreshed only if this brand is still the one shown.
                            if (SelectedBrand == brand)
                            {
                                ShowList = GetBrandProds(brand.brandCode);
                            }
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// 保存换货单
        /// </summary>
        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                    if (string.IsNullOrEmpty(Store.StoreCode))
                    {
                        DialogService.ShowMessage("请先选择门店", "提示");
                        return;
                    }
                    // Counts from every brand are gathered, not only the selected brand, and rows
                    // with a count of zero are left out.
                    var prods = _brandProds.Values.SelectMany(p => p).Where(p => p.ReturnCount > 0).ToList();
                    if (prods.Count == 0)
                    {
                        DialogService.ShowMessage("请添加换货商品", "提示");
                        return;
                    }
                    // A null id (no existing order) is passed as is; otherwise the existing
                    // order's id is sent with the save.
                    OrderManager.UpdateExchangeOrder(prods, Store.StoreCode, saveType_Save, _exchangeOrder?.Exchange?.id, (isSuc, msg, data, subCode) =>
                    {
                        if (isSuc)
                        {
                            DialogService.ShowMessage("换货单保存成功", "提示");
                            // GoBack also unlocks the order when the page was in edit mode.
                            GoBack();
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
        /// 返回换货单列表
        /// </summary>
        public RelayCommand BackCmd
        {
            get { return _backCmd ?? (_backCmd = new RelayCommand(GoBack)); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            var deliver = DeliverContext?.Info as DeliverModel;
            _exchangeOrder = deliver?.Info as ShowExchangeGoodsModel;
            // Only Key "1" opens the page for editing; any other value, or a missing context,
            // gives a read-only view.
            IsEdit = deliver?.Key == "1";
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        /// <summary>
        /// 取换货单详情；编辑时同时锁定，离开页面时解锁
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // With no existing order (a new exchange), nothing is fetched and the page waits for a
            // store to be chosen.
            if (_exchangeOrder?.Exchange == null)
            {
                return;
            }
            // "1" is sent in edit mode, which fetches the order and locks it; "0" only reads it.
            OrderManager.GetExchangeOrder(IsEdit ? "1" : "0", _exchangeOrder.Exchange.id, (isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    Detail = data;
                    Store = new ShowStoreModel { StoreCode = data.storeCode, StoreName = data.storeName, SalerName = data.salerName, StoreMobile = data.storeMobile };
                    // Existing lists are cleared before the order's brands rebuild them, so
                    // products from an earlier load do not remain.
                    _brandProds.Clear();
                    var brands = data.returnBrandList ?? new List<ReturnBrandList7904>();
                    // Products are numbered from 1 within each brand, and a brand with no product
                    // list gets an empty one.
                    brands.ForEach(b => SetBrandProds(b, (b.productList ?? new List<Product7904>()).Select((p, i) => new ShowOrderProductModel(p, i + 1))));
                    BrandList = brands.ToObservableCollection();
                    // Selecting the first brand fills ShowList through the SelectedBrand setter;
                    // with no brands, the grid is empty.
                    SelectedBrand = BrandList.FirstOrDefault();
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        /// <summary>
        /// 新门店的品牌，各品牌还没有商品
        /// </summary>
        private void LoadStoreBrands()
        {
            OrderManager.GetStoreBrands(Store.StoreCode, (isSuc, msg, data) =>
            {
                // The old brands' products are cleared whether or not the request succeeds, so a
                // failed load leaves an empty brand list.
                _brandProds.Clear();
                if (isSuc)
                {
                    BrandList = (data.brandList ?? new List<Brand7904>()).Select(b => new ReturnBrandList7904 { brandCode = b.brandCode, brandName = b.brandName }).ToObservableCollection();
                }
                else
                {
                    BrandList = new ObservableCollection<ReturnBrandList7904>();
                    DialogService.ShowMessage(msg, "提示");
                }
                SelectedBrand = BrandList.FirstOrDefault();
            });
        }

        private ObservableCollection<ShowOrderProductModel> GetBrandProds(string brandCode)
        {
            ObservableCollection<ShowOrderProductModel> prods;
            return _brandProds.TryGetValue(brandCode ?? "", out prods) ? prods : new ObservableCollection<ShowOrderProductModel>();
        }

        /// <summary>
        /// 品牌的商品；数量改变时更新品牌的换货数量
        /// </summary>
        private void SetBrandProds(ReturnBrandList7904 brand, IEnumerable<ShowOrderProductModel> prods)
        {
            var list = prods.ToObservableCollection();
            // Each product's callback adds up the counts in this same list, so changing one count
            // updates its brand's returnsCount. Replacing the list for a brand builds new
            // callbacks over the new list.
            list.ForEach(p => p.OnUpdateBrandReturnsCountEvent = () => brand.returnsCount = list.Sum(m => m.ReturnCount));
            // prodCount is the number of products listed, whatever their counts; returnsCount is
            // the sum of their counts.
            brand.prodCount = list.Count;
            brand.returnsCount = list.Sum(m => m.ReturnCount);
            _brandProds[brand.brandCode ?? ""] = list;
        }

        /// <summary>
        /// 编辑时先解锁换货单，再回到列表
        /// </summary>
        private void GoBack()
        {
            if (IsEdit && _exchangeOrder?.Exchange != null)
            {
                // The unlock reply is ignored, and navigation does not wait for it.
                OrderManager.UnLockExchangeOrder(_exchangeOrder.Exchange.id, (isSuc, msg, data) => { });
            }
            ViewModelLocator.Common.HomeInnerPageService.GoBack();
        }
    }
}
