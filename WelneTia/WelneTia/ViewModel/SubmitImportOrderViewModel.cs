/*
 * Builds an import order locally and saves it through WarehouseManager.SaveImportOrder. On first
 * load the brand list is fetched and the first brand is selected. That loads the brand's products,
 * filtered by ProdName, into ProdList. Picking a product adds it to ShowList or raises its
 * quantity, and rows can be removed. Submit checks every quantity before sending. ShowList holds
 * the order being built and is replaced with an empty list after a successful save.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 进货下单：按品牌选商品、填数量，提交调拨单（进货）
    /// </summary>
    public class SubmitImportOrderViewModel : BaseDataGridViewModel<ShowTransferOrderDetailModel>
    {
        private List<R11235findBrandForDealer> _brandList;
        /// <summary>
        /// 品牌
        /// </summary>
        public List<R11235findBrandForDealer> BrandList
        {
            get { return _brandList; }
            set { Set(() => BrandList, ref _brandList, value); }
        }

        private R11235findBrandForDealer _selectedBrand;
        /// <summary>
        /// 选中的品牌，选中后加载其商品
        /// </summary>
        public R11235findBrandForDealer SelectedBrand
        {
            get { return _selectedBrand; }
            set
            {
                Set(() => SelectedBrand, ref _selectedBrand, value);
                // Every assignment reloads products. This includes the first brand chosen in
                // OnLoaded and a null brand, which empties ProdList.
                LoadProdList();
            }
        }

        private List<R11236findPageProductForDealer> _prodList;
        /// <summary>
        /// 品牌下的商品
        /// </summary>
        public List<R11236findPageProductForDealer> ProdList
        {
            get { return _prodList; }
            set { Set(() => ProdList, ref _prodList, value); }
        }

        private string _prodName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProdName
        {
            get { return _prodName; }
            set { Set(() => ProdName, ref _prodName, value); }
        }

        private RelayCommand _queryProdCmd;
        public RelayCommand QueryProdCmd
        {
            // Re-queries the current brand with the ProdName filter.
            get { return _queryProdCmd ?? (_queryProdCmd = new RelayCommand(LoadProdList)); }
        }

        private RelayCommand<object> _choiceProdCmd;
        /// <summary>
        /// 选中商品加入进货单，已在单中的数量加一
        /// </summary>
        public RelayCommand<object> ChoiceProdCmd
        {
            get
            {
                return _choiceProdCmd ?? (_choiceProdCmd = new RelayCommand<object>(obj =>
                {
                    var prod = obj as R11236findPageProductForDealer;
                    if (prod == null) return;
                    // Rows are matched by prodId, so choosing the same product again raises its
                    // quantity instead of adding a row.
                    var row = ShowList.FirstOrDefault(p => p.Info.prodId == prod.prodId);
                    if (row != null)
                    {
                        int count;
                        // An unreadable quantity counts as 0, so "abc" becomes "1" and "4" becomes
                        // "5".
                        row.ProdCount = ((int.TryParse(row.ProdCount, out count) ? count : 0) + 1).ToString();
                        return;
                    }
                    ShowList.Add(new ShowTransferOrderDetailModel(new TransferOrderProdInfo
                    {
                        prodId = prod.prodId,
                        prodName = prod.prodName,
                        prodBarcode = prod.prodBarCode
                    })
                    {
                        // SortIndex is the row count plus one at the time of adding; DeleteProdCmd
                        // does not renumber the remaining rows.
                        SortIndex = ShowList.Count + 1,
                        ProdName = prod.prodName,
                        ProdCount = "1",
                        CanEdit = true
                    });
                    // The grid now has rows, so its status leaves the "no rows" state set in
                    // OnLoaded.
                    LoadingStatus = LoadingStatusType.Loaded;
                }));
            }
        }

        private RelayCommand<ShowTransferOrderDetailModel> _deleteProdCmd;
        public RelayCommand<ShowTransferOrderDetailModel> DeleteProdCmd
        {
            // Removes the exact row instance passed from the grid.
            get { return _deleteProdCmd ?? (_deleteProdCmd = new RelayCommand<ShowTransferOrderDetailModel>(item => ShowList.Remove(item))); }
        }

        private RelayCommand _submitCmd;
        /// <summary>
        /// 提交进货单：数量须为正整数
        /// </summary>
        public RelayCommand SubmitCmd
        {
            get
            {
                return _submitCmd ?? (_submitCmd = new RelayCommand(() =>
                {
                    if (ShowList.Count == 0)
                    {
                        DialogService.ShowMessage("请选择进货商品", "提示");
                        return;
                    }
                    // Stops at the first bad quantity and sends nothing; rows before it already
                    // have their prodCount written.
                    var prods = new List<TransferOrderProdInfo>();
                    foreach (var item in ShowList)
                    {
                        int count;
                        if (!int.TryParse(item.ProdCount, out count) || count <= 0)
                        {
                            DialogService.ShowMessage(string.Format("请输入“{0}”正确的商品数量", item.ProdName), "提示");
                            return;
                        }
                        // The validated count is copied into the row's Info, which is the object
                        // that gets sent.
                        item.Info.prodCount = count;
                        prods.Add(item.Info);
                    }
                    WarehouseManager.SaveImportOrder(prods.ToArray(), result =>
                    {
                        if (result.GotData())
                        {
                            // A fresh empty collection starts the next order.
                            ShowList = new ObservableCollection<ShowTransferOrderDetailModel>();
                            DialogService.ShowMessage("提交成功", "提示");
                        }
                        else
                        {
                            DialogService.ShowMessage(result.subMessage, "提示");
                        }
                    });
                }));
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Brands are fetched once, so reloading the page keeps the brands, the selection and
            // the order being built.
            if (BrandList != null) return;
            // The grid starts empty because ShowList holds only what the user adds.
            LoadingStatus = LoadingStatusType.LoadedAndNoOne;
            WarehouseManager.FetchBrandList(result =>
            {
                if (result.GotData())
                {
                    BrandList = result.data;
                    // Goes through the property, so the first brand's products load immediately.
                    SelectedBrand = BrandList?.FirstOrDefault();
                }
                else
                {
                    DialogService.ShowMessage(result.subMessage, "提示");
                }
            });
        }

        /// <summary>
        /// 所选品牌的在售商品
        /// </summary>
        private void LoadProdList()
        {
            if (SelectedBrand == null)
            {
                // With no brand, ProdList becomes an empty list rather than null.
                ProdList = new List<R11236findPageProductForDealer>();
                return;
            }
            // Passes a new PaginationParam with its defaults and leaves the third argument null.
            WarehouseManager.FetchProdListByBrandCode(SelectedBrand.brandCode, ProdName, null, new PaginationParam(), result =>
            {
                if (result.GotData())
                {
                    // Missing data at either level gives an empty list.
                    ProdList = result.data?.data?.ToList() ?? new List<R11236findPageProductForDealer>();
                }
                else
                {
                    DialogService.ShowMessage(result.subMessage, "提示");
                }
            });
        }
    }
}
