/*
 * Picks exchange quantities for products of one brand in one store. OnInit takes the brand, the
 * store code and the products already in the exchange order. Each load queries the brand's
 * products, optionally by name, and starts each row's count from the quantity already recorded for
 * that product. The new rows are then written back to the context's BackInfo for the caller.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 选择换货商品：门店某品牌的商品（可按名称查），在已有数量上加换货数量，结果经BackInfo交回
    /// </summary>
    public class SelectExchangeProdListViewModel : BaseDataGridViewModel<ShowOrderProductModel>
    {
        private ReturnBrandList7904 _brand;
        private string _storeCode;
        /// <summary>
        /// Starts empty so the quantity lookup works when no back info is passed.
        /// </summary>
        private List<ShowOrderProductModel> _current = new List<ShowOrderProductModel>();
        private string _prodName;
        private RelayCommand _queryCmd;

        /// <summary>
        /// 品牌
        /// </summary>
        public ReturnBrandList7904 Brand
        {
            get { return _brand; }
            set { Set(() => Brand, ref _brand, value); }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProdName
        {
            get { return _prodName; }
            set { Set(() => ProdName, ref _prodName, value); }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            Brand = DeliverContext?.Info as ReturnBrandList7904;
            _storeCode = DeliverContext?.Key;
            // Keeps the empty list when BackInfo is missing or not a product sequence.
            _current = ((DeliverContext as DeliverPostBackModel)?.BackInfo as IEnumerable<ShowOrderProductModel>)?.ToList() ?? _current;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            OrderManager.GetBrandProds(_storeCode, Brand?.brandCode, ProdName, (isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    int sortIndex = 0;
                    // A null product list gives an empty grid; rows are numbered from 1.
                    ShowList = (data.prodList ?? new List<Product7904>()).Select(p =>
                    {
                        // 已在换货单里的商品从已有数量加起
                        var row = new ShowOrderProductModel(p, ++sortIndex);
                        // Matched by prodId: a product already in the order with ReturnCount 2
                        // starts at 2, and any other product starts at 0.
                        row.OriginReturnCount = _current.FirstOrDefault(c => c.Product7904.prodId == p.prodId)?.ReturnCount ?? 0;
                        row.ReturnCount = row.OriginReturnCount;
                        return row;
                    }).ToObservableCollection();
                    var deliver = DeliverContext as DeliverPostBackModel;
                    if (deliver != null)
                    {
                        // BackInfo is replaced by the whole new list, so the caller receives every
                        // row of this query, including untouched ones.
                        deliver.BackInfo = ShowList;
                    }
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
