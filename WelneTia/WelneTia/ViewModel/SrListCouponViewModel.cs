/*
 * Queries the sr list for coupons by name and mobile through CouponManager.QuerySrListForCoupon
 * and shows it without paging. When constructed with true and opened with a DeliverPostBackModel,
 * each successful load also puts the shown list into BackInfo. The opening page can then read
 * those rows after the popup closes.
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
    /// 发放优惠券时选择业代：按业代姓名、手机号查询业代及可领取的张数
    /// </summary>
    public class SrListCouponViewModel : BaseDataGridViewModel<ShowSrModel>
    {
        /// <summary>
        /// 选择列表：查询结果交回打开页面的DeliverPostBackModel
        /// </summary>
        private readonly bool _isSelectList;
        private string _busName;
        private string _mobile;
        private RelayCommand _queryCmd;

        public SrListCouponViewModel(bool isDstList)
        {
            // Fixed for the lifetime of the view model; false means results are only shown.
            _isSelectList = isDstList;
        }

        /// <summary>
        /// 业代姓名
        /// </summary>
        public string BusName
        {
            get { return _busName; }
            set { Set(() => BusName, ref _busName, value); }
        }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set { Set(() => Mobile, ref _mobile, value); }
        }

        public RelayCommand QueryCmd => _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList));

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first load uses whatever name and mobile are set, which may be null.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CouponManager.QuerySrListForCoupon(BusName, Mobile, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    var index = 0;
                    // Rows are numbered from 1 in response order, and a null result gives an empty
                    // list.
                    ShowList = new ObservableCollection<ShowSrModel>((result ?? new List<R11804SrCouponUse>()).Select(r => new ShowSrModel(r, ++index)));
                    // No page is requested, so the total is the row count.
                    CurrentPagination.TotalCount = ShowList.Count;
                    // BackInfo is replaced on each successful query, so it points at the same
                    // collection the grid shows.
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
