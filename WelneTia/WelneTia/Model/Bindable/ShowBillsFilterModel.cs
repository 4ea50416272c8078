/*
 * Holds the search criteria for the bills page: a serial-number text, a week-order status and a
 * billing status chosen from shared dictionaries, and a cycle start date exposed both raw and as
 * text. The constructor preselects the first entry of each dictionary, and CycleName simply
 * returns the formatted start date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Model;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 说明：账单页面，查询条件MODEL层
    /// </summary>
    public class ShowBillsFilterModel : BaseModel
    {
        #region 属性

        /// <summary>
        /// Starts as an empty string rather than null, so an untouched filter carries empty text.
        /// </summary>
        private string _serialNumber = "";
        /// <summary>
        /// 账单编号
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }


        private KeyValuePair<string, string> _weekOrderStatus;
        /// <summary>
        /// 周单状态
        /// </summary>
        public KeyValuePair<string, string> WeekOrderStatus
        {
            get { return _weekOrderStatus; }
            set { Set(() => WeekOrderStatus, ref _weekOrderStatus, value); }
        }

        private KeyValuePair<string, string> _billingStatus;
        /// <summary>
        /// 账单状态
        /// </summary>
        public KeyValuePair<string, string> BillingStatus
        {
            get { return _billingStatus; }
            set { Set(() => BillingStatus, ref _billingStatus, value); }
        }

        /// <summary>
        /// 周期名称
        /// </summary>
        public string CycleName
        {
            // Derived and read-only: it has no backing field, so its value changes only when
            // BillTimeBegin does.
            get { return BillTimeBeginString; }
        }

        private DateTime? _billTimeBegin;
        /// <summary>
        /// 账单周期开始时间
        /// </summary>
        public DateTime? BillTimeBegin
        {
            get { return _billTimeBegin; }
            set { Set(() => BillTimeBegin, ref _billTimeBegin, value); }
        }

        /// <summary>
        /// 账单周期开始时间
        /// </summary>
        public string BillTimeBeginString
        {
            get
            {
                // A missing start date gives an empty string rather than a formatted value.
                if (BillTimeBegin == null)
                {
                    return "";
                }
                // The nullable value is boxed as its DateTime, so the pattern yields four-digit
                // year, two-digit month and two-digit day joined by dashes.
                return string.Format("{0:yyyy-MM-dd}", BillTimeBegin);
            }
        }

        #endregion 属性



        /// <summary>
        /// 构造函数
        /// </summary>
        public ShowBillsFilterModel()
        {
            var dictBillingStatus = BaseManager.GetCommonDict("billingStatus");
            // Preselects the dictionary's first entry; an empty dictionary leaves a default pair
            // whose Key and Value are both null.
            Set(() => BillingStatus, ref _billingStatus, dictBillingStatus.FirstOrDefault());

            var dictWeekOrderStatus = BaseManager.GetCommonDict("weekOrderStatus");
            Set(() => WeekOrderStatus, ref _weekOrderStatus, dictWeekOrderStatus.FirstOrDefault());
        }
    }
}
