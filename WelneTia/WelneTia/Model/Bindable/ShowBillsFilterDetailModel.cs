/*
 * A bindable filter model for a bills detail view. It holds the chosen pay type, sub pay type,
 * order source and verify status, text filters, and two date ranges, one for orders and one for
 * settlements. Most properties go through BaseModel's Set with their backing field, so bound views
 * see changes. Each constructor fills the option lists through InitDict and then preselects first
 * entries. The List1011 constructor also seeds one date range from the record's start and end
 * strings, chosen by summary type. The date setters keep each begin no later than its end, and
 * Clone gives a shallow copy with a fresh verify-status list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowBillsFilterDetailModel : BaseModel
    {
        /// <summary>
        /// Assigned only by the List1011 constructor, so it is null when another constructor builds
        /// the model.
        /// </summary>
        List1011 c1011;

        /// <summary>
        /// Assigned only by the List1013 constructor.
        /// </summary>
        List1013 c1013;

        #region Props

        private bool _isAllOrder;

        public bool IsAllOrder
        {
            get { return _isAllOrder; }
            set { Set(() => IsAllOrder, ref _isAllOrder, value); }
        }

        private bool _isComplatedSummary;

        public bool IsComplatedSummary
        {
            get { return _isComplatedSummary; }
            set { Set(() => IsComplatedSummary, ref _isComplatedSummary, value); }
        }

        private bool _isSettlementSummary;

        public bool IsSettlementSummary
        {
            get { return _isSettlementSummary; }
            set { Set(() => IsSettlementSummary, ref _isSettlementSummary, value); }
        }

        /// <summary>
        /// A plain auto-property that raises no change notification. In the List1011 constructor,
        /// "C" fills the order range, "P" fills the settlement range, and any other value leaves
        /// both ranges null.
        /// </summary>
        public string SummaryType { get; set; }

        private string _orderNo;

        public string OrderNo
        {
            get { return _orderNo; }
            set { Set(() => OrderNo, ref _orderNo, value); }
        }

        //支付方式
        private KeyValuePair<string, string> _selectedPayType;

        public KeyValuePair<string, string> SelectedPayType
        {
            get { return _selectedPayType; }
            set { Set(() => SelectedPayType, ref _selectedPayType, value); }
        }

        //子支付方式
        private KeyValuePair<string, string> _selectedSubPayType;

        public KeyValuePair<string, string> SelectedSubPayType
        {
            get { return _selectedSubPayType; }
            set { Set(() => SelectedSubPayType, ref _selectedSubPayType, value); }
        }

        private List<KeyValuePair<string, string>> _payTypeList;

        public List<KeyValuePair<string, string>> PayTypeList
        {
            get { return _payTypeList; }
            set { Set(() => PayTypeList, ref _payTypeList, value); }
        }

        private List<KeyValuePair<string, string>> _subPayTypeList;

        public List<KeyValuePair<string, string>> SubPayTypeList
        {
            get { return _subPayTypeList; }
            set { Set(() => SubPayTypeList, ref _subPayTypeList, value); }
        }

        private string _storeName;

        public string StoreName
        {
            get { return _storeName; }
            set { Set(() => StoreName, ref _storeName, value); }
        }

        private string _storePhoneNo;

        public string StorePhoneNo
        {
            get { return _storePhoneNo; }
            set { Set(() => StorePhoneNo, ref _storePhoneNo, value); }
        }


        private string _driverMan;

        public string DriverMan
        {
            get { return _driverMan; }
            set { Set(() => DriverMan, ref _driverMan, value); }
        }

        private KeyValuePair<string, string> _selectedOrderType;

        public KeyValuePair<string, string> SelectedOrderType
        {
            get { return _selectedOrderType; }
            set { Set(() => SelectedOrderType, ref _selectedOrderType, value); }
        }

        private List<KeyValuePair<string, string>> _orderTypeList;

        public List<KeyValuePair<string, string>> OrderTypeList
        {
            get { return _orderTypeList; }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }


        private KeyValuePair<string, string> _selectedVerifyType;

        public KeyValuePair<string, string> SelectedVerifyType
        {
            get { return _selectedVerifyType; }
            set { Set(() => SelectedVerifyType, ref _selectedVerifyType, value); }
        }

        private List<KeyValuePair<string, string>> _verifyStatusList;

        public List<KeyValuePair<string, string>> VerifyStatusList
        {
            get { return _verifyStatusList; }
            set { Set(() => VerifyStatusList, ref _verifyStatusList, value); }
        }

        private DateTime? _orderBegin;

        public DateTime? OrderBegin
        {
            get { return _orderBegin; }

            set
            {
                // When both dates are present and the new begin is after the current end, the end
                // is moved first. For example, with begin 1 Mar and end 5 Mar, setting begin to 10
                // Mar runs the OrderEnd setter with 10 Mar. That setter compares against the old
                // begin, 1 Mar, so it stores 10 Mar without moving begin again. The begin is
                // stored afterwards. A null on either side skips the check.
                if (value != null && OrderEnd != null)
                {
                    if (value.Value.CompareTo(OrderEnd.Value) > 0)
                    {
                        OrderEnd = value;
                    }
                }
                Set(() => OrderBegin, ref _orderBegin, value);
            }
        }

        private DateTime? _orderEnd;

        public DateTime? OrderEnd
        {
            get { return _orderEnd; }

            set
            {
                // This mirrors the OrderBegin setter: an end earlier than the current begin pulls
                // the begin down to the same value before the end is stored.
                if (value != null && OrderBegin != null)
                {
                    if (value.Value.CompareTo(OrderBegin.Value) < 0)
                    {
                        OrderBegin = value;
                    }
                }
                Set(() => OrderEnd, ref _orderEnd, value);
            }
        }

        private DateTime? _settleBegin;

        public DateTime? SettleBegin
        {
            get { return _settleBegin; }

            set
            {
                // Works like OrderBegin, but for the settlement range.
                if (value != null && SettleEnd != null)
                {
                    if (value.Value.CompareTo(SettleEnd.Value) > 0)
                    {
                        SettleEnd = value;
                    }
                }
                Set(() => SettleBegin, ref _settleBegin, value);
            }
        }

        private DateTime? _settleEnd;

        public DateTime? SettleEnd
        {
            get { return _settleEnd; }

            set
            {
                // Works like OrderEnd, but for the settlement range.
                if (value != null && SettleBegin != null)
                {
                    if (value.Value.CompareTo(SettleBegin.Value) < 0)
                    {
                        SettleBegin = value;
                    }
                }
                Set(() => SettleEnd, ref _settleEnd, value);
            }
        }

        #endregion

        /// <summary>
        /// Only the verify type is preselected here. The other selections keep a default pair whose
        /// key and value are null.
        /// </summary>
        public ShowBillsFilterDetailModel()
        {
            InitDict();

            Set(() => SelectedVerifyType, ref _selectedVerifyType, VerifyStatusList.FirstOrDefault());

        }

        /// <summary>
        /// InitDict must run before the Set calls below, because they read the lists it fills.
        /// </summary>
        public ShowBillsFilterDetailModel(List1011 _c1011)
        {
            c1011 = _c1011;
            InitDict();
            Set(() => SelectedPayType, ref _selectedPayType, PayTypeList.FirstOrDefault());
            Set(() => SelectedSubPayType, ref _selectedSubPayType, SubPayTypeList.FirstOrDefault());
            Set(() => SelectedOrderType, ref _selectedOrderType, OrderTypeList.FirstOrDefault());
            Set(() => SelectedVerifyType, ref _selectedVerifyType, VerifyStatusList.FirstOrDefault());

            SummaryType = _c1011.summaryType;

            // If a date string cannot be parsed, Convert.ToDateTime throws and the exception is
            // logged. Any date already assigned stays set, so a valid start with a bad end leaves
            // only the begin filled. A null string converts to DateTime.MinValue and does not
            // throw.
            try
            {
                if (SummaryType == "C")
                {
                    // Begin is set while end is still null, so there is no check at that point. If
                    // the end set next is earlier than the begin, the begin is lowered to match
                    // it.
                    OrderBegin = Convert.ToDateTime(_c1011.startDate);
                    OrderEnd = Convert.ToDateTime(_c1011.endDate);
                }
                else if (SummaryType == "P")
                {
                    SettleBegin = Convert.ToDateTime(_c1011.startDate);
                    SettleEnd = Convert.ToDateTime(_c1011.endDate);
                }
            }
            catch (Exception)
            {
                Logger.Log(LogType.Exception, "汇总时间解析失败。");
            }
        }

        /// <summary>
        /// The order number and summary type are copied before the lists load. Unlike the List1011
        /// constructor, no pay type is preselected, so it stays a default pair.
        /// </summary>
        public ShowBillsFilterDetailModel(List1013 _c1013, string summaryType)
        {
            c1013 = _c1013;
            OrderNo = _c1013.orderNo;
            SummaryType = summaryType;
            InitDict();

            Set(() => SelectedSubPayType, ref _selectedSubPayType, SubPayTypeList.FirstOrDefault());
            Set(() => SelectedOrderType, ref _selectedOrderType, OrderTypeList.FirstOrDefault());
            Set(() => SelectedVerifyType, ref _selectedVerifyType, VerifyStatusList.FirstOrDefault());

        }

        /// <summary>
        /// Loads the four option lists by dictionary key. Assigning them through the properties
        /// raises a notification for each list.
        /// </summary>
        private void InitDict()
        {
            PayTypeList = BaseManager.GetCommonDict("payType");
            SubPayTypeList = BaseManager.GetCommonDict("subPayType");
            OrderTypeList = BaseManager.GetCommonDict("orderSource");
            VerifyStatusList = BaseManager.GetCommonDict("detailVerifyStatus");
        }


        public ShowBillsFilterDetailModel Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the original's pay
            // type, sub pay type and order type lists and its source records.
            ShowBillsFilterDetailModel result = MemberwiseClone() as ShowBillsFilterDetailModel;
            // Only the verify-status list is fetched again, so editing it in one copy does not
            // affect the other. It is assigned to the field directly, so no change notification is
            // raised.
            result._verifyStatusList = BaseManager.GetCommonDict("detailVerifyStatus");
            return result;

        }

    }
}
