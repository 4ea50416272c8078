/*
 * Base class for grids that page through the rows of one order-meeting activity, chosen in the
 * embedded OrderMeetingListViewModel. Changing the selected activity refreshes the grid.
 * LoadDataForPagination passes the activity id to the subclass's GetRows, then fills the
 * pagination totals and the numbered rows from the callback. OnInit and OnLoaded forward to the
 * embedded list's commands, so it starts with this page's context and loads its activities.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订货会按活动分页的列表（门店订货、商品订货）共用：选活动或查询时从第一页取
    /// </summary>
    public abstract class OrderMeetingActivityViewModel<T> : BaseDataGridViewModel<ShowOrderMeetingRowModel<T>> where T : class
    {
        private RelayCommand _queryCmd;

        protected OrderMeetingActivityViewModel()
        {
            // The callback is set here, before OnLoaded loads the activities, so the default
            // selection made after that load triggers the first grid refresh.
            OrderMeeting = new OrderMeetingListViewModel { OnSelectedActivityChanged = a => RefreshShowList() };
        }

        /// <summary>
        /// 活动
        /// </summary>
        public OrderMeetingListViewModel OrderMeeting { get; private set; }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        /// <summary>
        /// 取活动的当前页
        /// </summary>
        protected abstract void GetRows(string activityId, Action<bool, string, R990OrderMeeting<T>> getData);

        protected override void OnInit()
        {
            base.OnInit();
            OrderMeeting.InitializedCmd.Execute(DeliverContext);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            OrderMeeting.LoadedCmd.Execute(null);
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // With no activity selected, for example when the activity list is empty, the grid
            // shows the no-data state and makes no server call.
            if (OrderMeeting.SelectedActivity == null)
            {
                LoadingStatus = LoadingStatusType.LoadedAndNoOne;
                return;
            }
            GetRows(OrderMeeting.SelectedActivity.activityId, (isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    CurrentPagination.TotalCount = data.totalCount;
                    CurrentPagination.TotalPage = data.totalPage;
                    int sortIndex = 0;
                    // Rows are numbered from 1 within each page, and a null list gives an empty
                    // grid.
                    ShowList = (data.list ?? new T[0]).Select(p => new ShowOrderMeetingRowModel<T>(p, ++sortIndex)).ToObservableCollection();
                }
                else
                {
                    ShowList?.Clear();
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }
    }
}
