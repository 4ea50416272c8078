/*
 * Holds the order-meeting activity list and the current selection for pages that query by
 * activity. Every assignment of the selection notifies the owner through
 * OnSelectedActivityChanged. OnLoaded fetches the activities and selects the first one, which in
 * turn notifies the owner.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订货会活动列表：门店订货、商品订货页按选中的活动查询
    /// </summary>
    public class OrderMeetingListViewModel : BaseViewModel
    {
        private ObservableCollection<List990> _activityList;
        private List990 _selectedActivity;

        /// <summary>
        /// 选中的活动改变
        /// </summary>
        public Action<List990> OnSelectedActivityChanged { get; set; }

        public ObservableCollection<List990> ActivityList
        {
            get { return _activityList; }
            set { Set(() => ActivityList, ref _activityList, value); }
        }

        public List990 SelectedActivity
        {
            get { return _selectedActivity; }
            set
            {
                Set(() => SelectedActivity, ref _selectedActivity, value);
                // The callback runs on every assignment, even when Set finds the value unchanged,
                // and it receives null when the list is empty.
                OnSelectedActivityChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// 取活动列表，默认选中第一个
        /// </summary>
        public void LoadActivityList()
        {
            OrderMeetingManager.GetOrderMeetingList((isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    ActivityList = new ObservableCollection<List990>(data.list ?? new List990[0]);
                    SelectedActivity = ActivityList.FirstOrDefault();
                }
                else
                {
                    // The ?. skips the message when no dialog service is attached. On failure
                    // ActivityList and the selection stay unchanged.
                    DialogService?.ShowMessage(msg, "提示");
                }
            });
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadActivityList();
        }
    }
}
