/*
 * Grid of order-meeting delivery orders paged by CurrentPagination, with a side list showing the
 * products of whichever delivery order the user picks. OnLoaded requests the first page.
 * ShowProductCmd fetches the picked order's products separately and replaces ProductList without
 * touching the grid.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订货会配送单：分页列出配送单，选中配送单看其提货商品
    /// </summary>
    public class OrderMeetingDeliverViewModel : BaseDataGridViewModel<ShowOrderMeetingRowModel<Distribution991>>
    {
        private ObservableCollection<ShowOrderMeetingModel> _productList;
        private RelayCommand _queryCmd;
        private RelayCommand<ShowOrderMeetingRowModel<Distribution991>> _showProductCmd;

        /// <summary>
        /// 选中配送单的提货商品
        /// </summary>
        public ObservableCollection<ShowOrderMeetingModel> ProductList
        {
            get { return _productList; }
            set { Set(() => ProductList, ref _productList, value); }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        public RelayCommand<ShowOrderMeetingRowModel<Distribution991>> ShowProductCmd
        {
            get
            {
                return _showProductCmd ?? (_showProductCmd = new RelayCommand<ShowOrderMeetingRowModel<Distribution991>>(order =>
                {
                    // Uses the row's orderId. The product list is replaced only on success, so a
                    // failed fetch leaves the previous order's products visible.
                    OrderMeetingManager.GetProductFromDistribution(order.Info.orderId, (isSuc, msg, data) =>
                    {
                        if (isSuc)
                        {
                            int sortIndex = 0;
                            // Products are numbered 1, 2, 3 in response order, and a null list
                            // shows as empty.
                            ProductList = (data.list ?? new Product991[0]).Select(p => new ShowOrderMeetingModel { ProductSku = p, SortIndex = ++sortIndex }).ToObservableCollection();
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
                }));
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // No filter is sent; only the pagination decides which page is fetched.
            OrderMeetingManager.GetDistributionOrder(CurrentPagination, (isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    CurrentPagination.TotalCount = data.totalCount;
                    CurrentPagination.TotalPage = data.totalPage;
                    int sortIndex = 0;
                    // Numbering restarts at 1 on each page because sortIndex is local to this
                    // callback.
                    ShowList = (data.list ?? new Distribution991[0]).Select(d => new ShowOrderMeetingRowModel<Distribution991>(d, ++sortIndex)).ToObservableCollection();
                }
                else
                {
                    // On failure the grid is emptied and marked as errored, but ProductList keeps
                    // whatever it showed last.
                    ShowList?.Clear();
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }
    }
}
