/*
 * Holds the filter inputs for the offline order list: creation and check date ranges, customer
 * name, order number, and order status and pay type as key/value pairs. Every property stores its
 * backing field through the base Set call.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 线下订单列表筛选条件
    /// </summary>
    public class ShowOfflineOrderFilterModel : BaseModel
    {
        private DateTime? _createStartDate;
        /// <summary>
        /// Each date is nullable, and null means nothing was picked for that bound.
        /// </summary>
        public DateTime? CreateStartDate { get { return _createStartDate; } set { Set(() => CreateStartDate, ref _createStartDate, value); } }

        private DateTime? _createEndDate;
        public DateTime? CreateEndDate { get { return _createEndDate; } set { Set(() => CreateEndDate, ref _createEndDate, value); } }

        private DateTime? _checkStartDate;
        public DateTime? CheckStartDate { get { return _checkStartDate; } set { Set(() => CheckStartDate, ref _checkStartDate, value); } }

        private DateTime? _checkEndDate;
        public DateTime? CheckEndDate { get { return _checkEndDate; } set { Set(() => CheckEndDate, ref _checkEndDate, value); } }

        private string _createdName;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CreatedName { get { return _createdName; } set { Set(() => CreatedName, ref _createdName, value); } }

        private string _orderNo;
        public string OrderNo { get { return _orderNo; } set { Set(() => OrderNo, ref _orderNo, value); } }

        private KeyValuePair<string, string> _orderStatus;
        /// <summary>
        /// KeyValuePair is a struct, so an unpicked status is the default pair with a null Key and
        /// Value, not null itself. The same holds for PayType.
        /// </summary>
        public KeyValuePair<string, string> OrderStatus { get { return _orderStatus; } set { Set(() => OrderStatus, ref _orderStatus, value); } }

        private KeyValuePair<string, string> _payType;
        public KeyValuePair<string, string> PayType { get { return _payType; } set { Set(() => PayType, ref _payType, value); } }
    }
}
