/*
 * Pages through distributors and the number of coupons each can receive, filtered by DstName and
 * Mobile, when coupons are being issued. Every load sends the current page number and page size
 * with the filters, replaces ShowList with numbered rows, and updates the pagination totals. When
 * the page is opened as a selection list with a DeliverPostBackModel, each loaded page is also
 * written to BackInfo so the opening page can read it.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 发放优惠券时选择二分商：按名称、手机号分页查询二分商及可领取的张数
    /// </summary>
    public class DstListCouponViewModel : BaseDataGridViewModel<ShowDstModel>
    {
        /// <summary>
        /// 选择列表：查询结果交回打开页面的DeliverPostBackModel
        /// </summary>
        private readonly bool _isSelectList;
        private string _dstName;
        private string _mobile;
        private RelayCommand _queryCmd;

        public DstListCouponViewModel(bool isDstList)
        {
            // Set once by the constructor; it decides whether loaded rows are handed back to the
            // caller.
            _isSelectList = isDstList;
        }

        /// <summary>
        /// 二分商名称
        /// </summary>
        public string DstName
        {
            get { return _dstName; }
            set { Set(() => DstName, ref _dstName, value); }
        }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set { Set(() => Mobile, ref _mobile, value); }
        }

        /// <summary>
        /// DstName and Mobile are read only when a load runs, so changes to them take effect
        /// through this command and not while typing.
        /// </summary>
        public RelayCommand QueryCmd => _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList));

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Loads the first page as soon as the view appears.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CouponManager.QueryDstListForCoupon(CurrentPagination.PageNumber, CurrentPagination.PageCount, DstName, Mobile, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    CurrentPagination.TotalCount = result.totalRows;
                    CurrentPagination.TotalPage = result.totalPages;
                    var showList = new ObservableCollection<ShowDstModel>();
                    // When data is null, the comparison with a null length is false and the page
                    // is shown empty. Row numbers continue across pages: on page 3 with 20 rows
                    // per page, the first row gets (3-1)*20+0+1 = 41.
                    for (int i = 0; i < result.data?.Length; i++)
                    {
                        showList.Add(new ShowDstModel(result.data[i], (CurrentPagination.PageNumber - 1) * CurrentPagination.PageCount + i + 1));
                    }
                    ShowList = showList;
                    // BackInfo is replaced on every load, so the caller sees only the page that
                    // was loaded most recently.
                    if (_isSelectList && DeliverContext is DeliverPostBackModel)
                    {
                        ((DeliverPostBackModel)DeliverContext).BackInfo = ShowList;
                    }
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }
    }
}
