/*
 * Holds the filter criteria of a payment list screen: option lists loaded from common
 * dictionaries, the chosen options, text fields and several date ranges. A holder assigns
 * OnQueryByCondition, and changing PayType, EndDateBegin or EndDateEnd through their setters runs
 * it at once. The other criteria are only stored and are read when a query is started elsewhere.
 * ResetData returns part of the criteria to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowPayFilterModel : BaseModel
    {
        #region property

        /// <summary>
        /// Filled by the constructor from the payType dictionary minus the entry keyed "1", so that
        /// option is never offered.
        /// </summary>
        private List<KeyValuePair<string, string>> _payTypeList;

        private List<KeyValuePair<string, string>> _paymentStatusDic;

        private List<KeyValuePair<string, string>> _weekOrderStatusList;

        /// <summary>
        /// OrderNo, StoreMobile and StoreName start as empty strings, while SerialNumber and
        /// DeliverMan start as null.
        /// </summary>
        private string _orderNo = string.Empty;

        private KeyValuePair<string, string> _payType;

        private string _serialNumber;

        /// <summary>
        /// Each range is held as two separate nullable bounds; null means the bound is not set, and
        /// nothing here checks that begin comes before end.
        /// </summary>
        private DateTime? _bradanexPayTimeBegin;

        private DateTime? _bradanexPayTimeEnd;

        private string _storeMobile = string.Empty;

        private string _storeName = string.Empty;

        private KeyValuePair<string,string> _summaryType;

        private KeyValuePair<string, string> _summaryPeriod;

        private KeyValuePair<string, string> _weekOrderStatus;

        private DateTime? _endDateBegin;

        private DateTime? _endDateEnd;

        private DateTime? _summaryBeginTime;

        private DateTime? _summaryEndTime;

        private DateTime? _billingCycleTimeBegin;

        private DateTime? _billingCycleTimeEnd;

        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can replace it
        /// outright. While it is null, the setters skip it through the null-conditional invoke.
        /// </summary>
        public QueryByCondition OnQueryByCondition;

        private DateTime? _orderCreateDateStart;

        private DateTime? _orderCreateDateEnd;

        private string _deliverMan;

        private KeyValuePair<string, string> _paymentStatus;
        
        public ShowPayFilterModel()
        {
            // Each list must be loaded before the matching default selection below reads its first
            // entry.
            PaymentStatusDic = BaseManager.GetCommonDict("verifyStatus");
            WeekOrderStatusList = BaseManager.GetCommonDict("weekOrderStatus");
            var payType = BaseManager.GetCommonDict("payType");
            PayTypeList = new List<KeyValuePair<string, string>>();
            foreach (var pair in payType )
            {
                // Keeps every pay type except key "1", in dictionary order.
                if (pair.Key != "1")
                {
                    PayTypeList.Add(pair);
                }
            }
            // Defaults are written through Set on the backing fields rather than through the
            // properties, so the PayType setter's query call is not made here; OnQueryByCondition
            // is still null at this point anyway. An empty list leaves a default pair with null
            // Key and Value.
            Set(() => this.PaymentStatus, ref _paymentStatus, PaymentStatusDic.FirstOrDefault());
            Set(() => this.WeekOrderStatus, ref _weekOrderStatus, WeekOrderStatusList.FirstOrDefault());
            Set(() => this.PayType, ref _payType, PayTypeList.FirstOrDefault());
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        public List<KeyValuePair<string, string>> PayTypeList
        {
            get { return _payTypeList; }
            set { Set(()=>PayTypeList,ref _payTypeList,value); }
        }

        /// <summary>
        /// 审核状态字典
        /// </summary>
        public List<KeyValuePair<string, string>> PaymentStatusDic
        {
            get { return _paymentStatusDic; }
            set { Set(() => this.PaymentStatusDic, ref _paymentStatusDic, value); }
        }

        /// <summary>
        /// 周账单订单状态
        /// </summary>
        public KeyValuePair<string, string> WeekOrderStatus
        {
            get { return _weekOrderStatus; }
            set { Set(() => this.WeekOrderStatus, ref _weekOrderStatus, value); }
        }

        /// <summary>
        /// Options for WeekOrderStatus; nothing in this class reads or refills it after
        /// construction.
        /// </summary>
        public List<KeyValuePair<string, string>> WeekOrderStatusList
        {
            get { return _weekOrderStatusList;}
            set { Set(() => this.WeekOrderStatusList, ref _weekOrderStatusList, value);}
        }

        public string OrderNo
        {
            get { return _orderNo; }
            set { Set(() => this.OrderNo, ref _orderNo, value); }
        }

        public string StoreName
        {
            get { return _storeName; }
            set { Set(() => this.StoreName, ref _storeName, value); }
        }

        public string StoreMobile
        {
            get { return _storeMobile; }
            set { Set(() => this.StoreMobile, ref _storeMobile, value); }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        public KeyValuePair<string, string> PayType
        {
            get { return _payType; }
            set
            {
                // The query runs after the new value is stored, so the handler sees it. It runs on
                // every assignment, even an unchanged value, because the invoke does not depend on
                // what Set did.
                Set(() => PayType, ref _payType, value);
                OnQueryByCondition?.Invoke();
            }
        }

        /// <summary>
        /// 汇总类型
        /// </summary>
        public KeyValuePair<string, string> SummaryType
        {
            get { return _summaryType; }
            set { Set(() => SummaryType, ref _summaryType, value); }
        }

        /// <summary>
        /// 汇总周期
        /// </summary>
        public KeyValuePair<string, string> SummaryPeriod
        {
            get { return _summaryPeriod; }
            set { Set(() => SummaryPeriod, ref _summaryPeriod, value); }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => this.SerialNumber, ref _serialNumber, value); }
        }

        public DateTime? BillingCycleTimeBegin
        {
            get { return _billingCycleTimeBegin; }
            set { Set(()=>BillingCycleTimeBegin,ref _billingCycleTimeBegin,value); }
        }

        public DateTime? BillingCycleTimeEnd
        {
            get { return _billingCycleTimeEnd; }
            set { Set(()=>BillingCycleTimeEnd, ref _billingCycleTimeEnd,value); }
        }

        public DateTime? EndDateBegin
        {
            get { return _endDateBegin; }
            set
            {
                // Same pattern as PayType: store, then query. Setting begin and then end fires two
                // queries, and the first one sees the new begin with the old end.
                Set(()=>EndDateBegin,ref _endDateBegin,value);
                OnQueryByCondition?.Invoke();
            }
        }

        public DateTime? EndDateEnd
        {
            get { return _endDateEnd; }
            set
            {
                Set(()=>EndDateEnd, ref _endDateEnd, value);
                OnQueryByCondition?.Invoke();
            }
        }
        
        public DateTime? BradanexPayTimeBegin {
            get { return _bradanexPayTimeBegin; }
            set {
                // Unlike the EndDate range, this range only stores the value, and a query sees it
                // the next time one runs.
                Set(()=>BradanexPayTimeBegin, ref _bradanexPayTimeBegin, value);
            }
        }

        public DateTime? BradanexPayTimeEnd {
            get { return _bradanexPayTimeEnd; }
            set {
              Set(()=>BradanexPayTimeEnd, ref _bradanexPayTimeEnd, value);
          }
        }

        /// <summary>
        /// 汇总开始日期
        /// </summary>
        public DateTime? SummaryBeginTime {
            get { return _summaryBeginTime; }
            set {
                Set(()=>SummaryBeginTime,ref _summaryBeginTime,value);
            }
        }

        /// <summary>
        /// 汇总结束日期
        /// </summary>
        public DateTime? SummaryEndTime {
            get { return _summaryEndTime; }
            set {
                Set(()=>SummaryEndTime, ref _summaryEndTime, value);
            }
        }

        public DateTime? OrderCreateDateStart
        {
            get { return _orderCreateDateStart; }
            // The order-create range, like the billing-cycle range, triggers no query of its own.
            set { Set(() => OrderCreateDateStart, ref _orderCreateDateStart, value); }
        }

        public DateTime? OrderCreateDateEnd
        {
            get { return _orderCreateDateEnd; }
            set { Set(()=>OrderCreateDateEnd, ref _orderCreateDateEnd,value); }
        }

        /// <summary>
        /// 配送员
        /// </summary>
        public string DeliverMan {
            get { return _deliverMan; }
            set { Set(()=>DeliverMan,ref _deliverMan,value);}
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        public KeyValuePair<string, string> PaymentStatus
        {
            get { return _paymentStatus; }
            set { Set(() => PaymentStatus, ref _paymentStatus, value);}
        }
        #endregion

        #region method

        /// <summary>
        /// Clears only order number, pay type, store fields, end-date range and BradanexPayTime range.
        /// Payment status, week-order status, summary, billing-cycle, order-create dates, serial
        /// number and deliver man keep their values.
        /// </summary>
        public void ResetData()
        {
            OrderNo = string.Empty;
            // PayType and both EndDate setters each invoke OnQueryByCondition, so one reset can
            // fire up to three queries. The last of them runs before BradanexPayTimeBegin and
            // BradanexPayTimeEnd are cleared, so it still sees their old values.
            PayType = PayTypeList.FirstOrDefault();
            StoreMobile = string.Empty;
            StoreName = string.Empty;
            // Assigning null fires the query even when the field was already null.
            EndDateBegin = null;
            EndDateEnd = null;
            BradanexPayTimeBegin = null;
            BradanexPayTimeEnd = null;
        }

        #endregion
    }
}
