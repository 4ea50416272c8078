/*
 * Turns one List981 bill record into a grid row for the bills page. The constructor copies each
 * field from the record. It replaces the two status codes with the matching entries from the
 * shared weekOrderStatus and billingStatus dictionaries, so the row carries both the code and its
 * display text. The week-order status also decides whether the pay-detail link text is shown.
 * After construction, each bindable value can still be changed through its property.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 说明：账单页面，视图MODEL层
    /// </summary>
    public class ShowBillsModel : BaseDataGridModel
    {
        /// <summary>
        /// 账单ID
        /// </summary>
        public string ID { get; set; }

        private string _serialNumber;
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


        private string _dealerName;
        /// <summary>
        /// 网点名称
        /// </summary>
        public string DealerName
        {
            get { return _dealerName; }
            set { Set(() => DealerName, ref _dealerName, value); }
        }

        /// <summary>
        /// Held as an int and copied from the record without conversion.
        /// </summary>
        private int _dealerCode;
        /// <summary>
        /// 网点代码
        /// </summary>
        public int DealerCode
        {
            get { return _dealerCode; }
            set { Set(() => DealerCode, ref _dealerCode, value); }
        }

        private string _cycleName;
        /// <summary>
        /// 周期名称
        /// </summary>
        public string CycleName
        {
            get { return _cycleName; }
            set { Set(() => CycleName, ref _cycleName, value); }
        }


        /// <summary>
        /// Kept as text, unlike most other amounts; the constructor turns a null source value into
        /// an empty string.
        /// </summary>
        private string _orderTotalMoney;
        /// <summary>
        /// 用单总金额（快递费合计）
        /// </summary>
        public string OrderTotalMoney
        {
            get { return _orderTotalMoney; }
            set { Set(() => OrderTotalMoney, ref _orderTotalMoney, value); }
        }


        /// <summary>
        /// Copied from the record as it is, so a null source value stays null here.
        /// </summary>
        private string _addedServiceMoney;
        /// <summary>
        /// 增值费用合计
        /// </summary>
        public string AddedServiceMoney
        {
            get { return _addedServiceMoney; }
            set { Set(() => AddedServiceMoney, ref _addedServiceMoney, value); }
        }

        /// <summary>
        /// The amounts from here down are doubles copied straight from the record, with no rounding
        /// or formatting applied in this class.
        /// </summary>
        private double _serviceTotalMoney;
        /// <summary>
        /// 服务费合计
        /// </summary>
        public double ServiceTotalMoney
        {
            get { return _serviceTotalMoney; }
            set { Set(() => ServiceTotalMoney, ref _serviceTotalMoney, value); }
        }

        private double _addedServiceHaveFees;
        /// <summary>
        /// 已服务费增值费用
        /// </summary>
        public double AddedServiceHaveFees
        {
            get { return _addedServiceHaveFees; }
            set { Set(() => AddedServiceHaveFees, ref _addedServiceHaveFees, value); }
        }

        private double _paymentDeductMoney;
        /// <summary>
        /// 境外理赔扣除
        /// </summary>
        public double PaymentDeductMoney
        {
            get { return _paymentDeductMoney; }
            set { Set(() => PaymentDeductMoney, ref _paymentDeductMoney, value); }
        }

        private double _dealerBackMoney;
        /// <summary>
        /// 网点结算总金额
        /// </summary>
        public double DealerBackMoney
        {
            get { return _dealerBackMoney; }
            set { Set(() => DealerBackMoney, ref _dealerBackMoney, value); }
        }


        private double _realReceiveTotal;
        /// <summary>
        /// 实际应收总金额
        /// </summary>
        public double RealReceiveTotal
        {
            get { return _realReceiveTotal; }
            set { Set(() => RealReceiveTotal, ref _realReceiveTotal, value); }
        }

        private double _debtsMoney;
        /// <summary>
        /// 网点欠款
        /// </summary>
        public double DebtsMoney
        {
            get { return _debtsMoney; }
            set { Set(() => DebtsMoney, ref _debtsMoney, value); }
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
        /// Starts with the label text; the constructor blanks it for certain week-order statuses.
        /// </summary>
        private string _payDetail = "付款详情";
        /// <summary>
        /// 付款详情
        /// </summary>
        public string PayDetail
        {
            get { return _payDetail; }
            set { Set(() => PayDetail, ref _payDetail, value); }
        }

        /// <summary>
        /// The record must not be null, because its fields are read at once, starting with ID.
        /// </summary>
        public ShowBillsModel(List981 model, int sortIndex)
        {
            SortIndex = sortIndex;
            ID = model.ID;
            SerialNumber = model.serialNumber;
            #region 周单状态
            var weekOrderStatus = BaseManager.GetCommonDict("weekOrderStatus");
            // Picks the dictionary entry whose Key equals the record's code. With no match, or
            // with an empty dictionary, the result is a default pair with a null Key and Value.
            Set(() => WeekOrderStatus, ref _weekOrderStatus, weekOrderStatus.FirstOrDefault(p => p.Key == model.weekOrderStatus));
            // Must run after WeekOrderStatus is set, because it tests that property. For the keys
            // "1" and "99" the pay-detail text becomes empty. Any other key, including the null
            // Key of an unmatched lookup, keeps the default label.
            if (WeekOrderStatus.Key == "1" || WeekOrderStatus.Key == "99")
            {
                PayDetail = string.Empty;
            }
            #endregion

            
            // The remaining fields are assigned through their property setters, so each one also
            // passes through Set.
            DealerName = model.dealerName;
            DealerCode = model.dealerCode;
            CycleName = model.cycleName;
            OrderTotalMoney = string.IsNullOrEmpty(model.orderTotalMoney) ? "":model.orderTotalMoney;
            AddedServiceMoney = model.addedServiceMoney;
            ServiceTotalMoney = model.serviceTotalMoney;
            AddedServiceHaveFees = model.addedServiceHaveFees;
            PaymentDeductMoney = model.paymentDeductMoney;
            DealerBackMoney = model.dealerBackMoney;//网点结算总金额
            RealReceiveTotal = model.realReceiveTotal;
            DebtsMoney = model.debtsMoney;
            #region 账单状态
            var billingStatus = BaseManager.GetCommonDict("billingStatus");
            // Same lookup rule as the week-order status: the record's code selects the entry, and
            // an unknown code leaves a default pair.
            Set(() => BillingStatus, ref _billingStatus, billingStatus.FirstOrDefault(p => p.Key == model.billingStatus));
            #endregion
        }
    }
}
