/*
 * Holds the dates for copying a visit plan: the source plan range and the target reuse range, all
 * nullable and each set through the base Set helper. ReuseStartLimitDate starts as a lower bound
 * for the reuse start. CheckInputData decides whether the entered dates form a usable copy
 * request.
 */
using System;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowSrCopyVisitPlanModel : BaseDataGridModel
    {
        #region Private Variable

        private DateTime? _startPlanDate;
        private DateTime? _stopPlanDate;
        /// <summary>
        /// Computed once when the instance is created, so it keeps the current time of day rather
        /// than midnight.
        /// </summary>
        private DateTime? _reuseStartLimitDate = DateTime.Now.AddDays(1); // 设置复制的拜访起始日期范围
        private DateTime? _reuseStartDate;
        private DateTime? _reuseStopDate;

        #endregion

        #region Public Property
        
        public string SrCode { get; set; }

        public DateTime? StartPlanDate
        {
            get { return _startPlanDate; }
            set { Set(() => StartPlanDate, ref _startPlanDate, value); }
        }

        public DateTime? StopPlanDate
        {
            get { return _stopPlanDate; }
            set { Set(() => StopPlanDate, ref _stopPlanDate, value); }
        }

        public DateTime? ReuseStartLimitDate
        {
            get { return _reuseStartLimitDate; }
            set { Set(() => ReuseStartLimitDate, ref _reuseStartLimitDate, value); }
        }

        public DateTime? ReuseStartDate
        {
            get { return _reuseStartDate; }
            set { Set(() => ReuseStartDate, ref _reuseStartDate, value); }
        }

        public DateTime? ReuseStopDate
        {
            get { return _reuseStopDate; }
            set { Set(() => ReuseStopDate, ref _reuseStopDate, value); }
        }
        #endregion

        /// <summary>
        /// Returns true only when all four dates are present, each range starts no later than it
        /// ends (equal dates pass), and the reuse start is later than today's midnight. Any missing
        /// date gives false.
        /// </summary>
        public bool CheckInputData()
        {
            if (StartPlanDate.HasValue && StopPlanDate.HasValue)
            {
                if (DateTime.Compare(StartPlanDate.Value, StopPlanDate.Value) <= 0)
                {
                    if (ReuseStartDate.HasValue && ReuseStopDate.HasValue)
                    {
                        if (DateTime.Compare(ReuseStartDate.Value, ReuseStopDate.Value) <= 0)
                        {
                            // Compared with DateTime.Today, so a reuse start of today at 09:00
                            // passes while today at 00:00 fails; ReuseStartLimitDate plays no part
                            // in this check.
                            if (ReuseStartDate.Value.CompareTo(DateTime.Today) > 0)
                            {
                                return true;
                            }
                        }
                    }

                }
            }
            return false;
        }

    }
}
