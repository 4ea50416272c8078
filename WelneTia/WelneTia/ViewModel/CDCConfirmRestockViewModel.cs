/*
 * Drives the restock-confirmation pop-up, which offers fixed delivery time slots and an arrival
 * date and then sends the restock request for one order. OnInit fills TimeRangeList and selects
 * its first slot. OnLoaded takes the order from the deliver context into CurrentData. OnConfirm
 * reads CurrentData, ArrivalDate and SelectedTimeRange to call DistributorManager.ConfirmRestock.
 * The Task that OnConfirm returns completes only when the server callback reports back: true on
 * success and false otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using QuavoTor.ViewModel;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Model.Bindable;
using QuavoTor.Model;

namespace WelneTia.ViewModel
{
    public class CDCConfirmRestockViewModel : BasePopViewModel
    {
        private List<KeyValuePair<string, string>> _timeRangeList;
        private KeyValuePair<string, string> _selectedTimeRange;
        /// <summary>
        /// Set in OnLoaded from DeliverContext.Info. It stays null when the context is missing or
        /// holds another type, and OnConfirm reads CurrentData.RestockData with no null check, so
        /// the pop-up must be opened with a ShowDistributorOrderModel.
        /// </summary>
        public ShowDistributorOrderModel CurrentData;
        /// <summary>
        /// Defaults to the moment the view model is created; OnConfirm sends only the date part of
        /// it.
        /// </summary>
        private DateTime _arrivalDate = DateTime.Now;

        public CDCConfirmRestockViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        /// <summary>
        /// 补货时间段列表
        /// </summary>
        public List<KeyValuePair<string, string>> TimeRangeList
        {
            get { return _timeRangeList; }
            set { Set(() => TimeRangeList, ref _timeRangeList, value); }
        }

        /// <summary>
        /// 补货时间段
        /// </summary>
        public KeyValuePair<string, string> SelectedTimeRange
        {
            get { return _selectedTimeRange; }
            set { Set(() => SelectedTimeRange, ref _selectedTimeRange, value); }
        }

        /// <summary>
        /// 送达日期
        /// </summary>
        public DateTime ArrivalDate
        {
            get { return _arrivalDate; }
            set { Set(() => ArrivalDate, ref _arrivalDate, value); }
        }

        /// <summary>
        /// 取消
        /// </summary>
        public override Task<bool> OnCacnel()
        {
            return base.OnCacnel();
        }

        public override Task<bool> OnConfirm()
        {
            // The source turns the callback-style ConfirmRestock into the Task that the pop-up
            // host awaits; each path below sets its result once.
            var taskSource = new TaskCompletionSource<bool>();
            if (!CheckData())
            {
                DialogService.ShowMessage("请选择时间段！", "提示");
                taskSource.TrySetResult(false);
                return taskSource.Task;
            }
            // Sends the date as yyyy-MM-dd (four-digit year, zero-padded month and day) and the
            // slot's Value, which is the range text such as 7:00-10:00, not its Key.
            DistributorManager.ConfirmRestock(CurrentData.RestockData.OrderNo, ArrivalDate.ToString("yyyy-MM-dd"), SelectedTimeRange.Value,
            (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    DialogService.ShowMessage("补货成功", "提示");
                    taskSource.TrySetResult(true);
                }
                else
                {
                    DialogService.ShowMessage(errorMsg, "提示");
                    taskSource.TrySetResult(false);
                }
            });
            return taskSource.Task;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            TimeRangeList = new List<KeyValuePair<string, string>>();
            TimeRangeList.Add(new KeyValuePair<string, string>("1", "7:00-10:00"));
            TimeRangeList.Add(new KeyValuePair<string, string>("2", "10:00-13:00"));
            TimeRangeList.Add(new KeyValuePair<string, string>("3", "13:00-16:00"));
            TimeRangeList.Add(new KeyValuePair<string, string>("3", "16:00-19:00"));
            TimeRangeList.Add(new KeyValuePair<string, string>("3", "19:00-22:00"));
            // FirstOrDefault picks the 7:00-10:00 slot, so a slot is already selected before the
            // user touches the list.
            SelectedTimeRange = TimeRangeList.FirstOrDefault();
        }

        /// <summary>
        /// 加载
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            CurrentData = DeliverContext?.Info as ShowDistributorOrderModel;
            // Fills the backing field only when OnInit has not already created the list; writing
            // _timeRangeList directly raises no change notification.
            if (_timeRangeList == null)
            {
                _timeRangeList = BaseManager.CommonDicts["updateReason"];
            }
        }

        private bool CheckData()
        {
            return true;
        }
    }
}
