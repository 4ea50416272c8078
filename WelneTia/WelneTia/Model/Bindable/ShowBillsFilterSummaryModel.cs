/*
 * Holds the bill-summary filter: a period type and a summary type picked from local dictionaries,
 * plus a nullable begin/end date range. The constructor loads both lists and preselects their
 * first entries. The two date setters keep the range ordered by moving the other end whenever a
 * new value would cross it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowBillsFilterSummaryModel : BaseModel
    {
        public ShowBillsFilterSummaryModel()
        {
            PeriodTypeList = BaseManager.GetLocalCommonDict("periodType");
            // Set writes the backing field directly; an empty list makes FirstOrDefault yield a
            // default pair whose key and value are null.
            Set(() => SelectedPeriodType, ref _selectedPeriodType, PeriodTypeList.FirstOrDefault());

            SummaryTypeList = BaseManager.GetLocalCommonDict("summaryType");
            Set(() => SelectedSummaryType, ref _selectedSummaryType, SummaryTypeList.FirstOrDefault());;
        }

        #region 属性数据

        private DateTime? _timeBegin;
        private DateTime? _timeEnd;

        private KeyValuePair<string, string> _selectedPeriodType;
        private List<KeyValuePair<string, string>> _periodTypeList;
        public KeyValuePair<string, string> SelectedPeriodType
        {
            get { return _selectedPeriodType; }
            set { Set(() => SelectedPeriodType, ref _selectedPeriodType, value); }
        }
        public List<KeyValuePair<string, string>> PeriodTypeList
        {
            get { return _periodTypeList; }
            set
            {
                Set(() => PeriodTypeList, ref _periodTypeList, value);
            }
        }

        private KeyValuePair<string, string> _selectedSummaryType;
        private List<KeyValuePair<string, string>> _summaryTypeList;
        public KeyValuePair<string, string> SelectedSummaryType
        {
            get { return _selectedSummaryType; }
            set { Set(() => SelectedSummaryType, ref _selectedSummaryType, value); }
        }
        public List<KeyValuePair<string, string>> SummaryTypeList
        {
            get { return _summaryTypeList; }
            set
            {
                Set(() => SummaryTypeList, ref _summaryTypeList, value);
            }
        }

        public DateTime? TimeBegin
        {
            get { return _timeBegin; }
            set
            {
                // A begin later than the current end drags the end to it before begin is stored,
                // e.g. range day 1 to day 5 with new begin day 10 becomes day 10 to day 10; the
                // nested TimeEnd setter still sees the old begin, so it does not bounce back.
                if (value != null && TimeEnd != null)
                {
                    DateTime d = (DateTime)value;
                    if (d.CompareTo(TimeEnd) > 0)
                    {
                        TimeEnd = value;
                    }
                }
                Set(() => TimeBegin, ref _timeBegin, value);
            }
        }
        public DateTime? TimeEnd
        {
            get { return _timeEnd; }
            set
            {
                // Mirror of the TimeBegin rule: an end earlier than the begin pulls the begin down
                // to it, and a null on either side skips the check.
                if (value != null && TimeBegin != null)
                {
                    DateTime d = (DateTime)value;
                    if (d.CompareTo(TimeBegin) < 0)
                    {
                        TimeBegin = value;
                    }
                }
                Set(() => TimeEnd, ref _timeEnd, value);
            }
        }

        #endregion
    }
}
