/*
 * Wraps one order row for a data grid, built from a page of order items, an order list entry, an
 * R98052SrOrder record, or a list of summary totals. Each constructor stores its source record and
 * turns code fields into dictionary entries from BaseManager, keeping each key code together with
 * its display value. For order list entries, UpDataConfirmContent then derives the confirm button
 * text and the WaitConfirm, WaitSend, WaitReceive and OperationIsEnabled flags from the order and
 * payment status. All properties raise change notifications through Set, so the grid refreshes
 * when they change.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowOrderModel : BaseDataGridModel
    {
        private Employee _deliverMan;
        private bool _isLast;
        private R7913findOrderItemByPage _orderChild;
        private R7911findPcOrderList _orderItem;
        /// <summary>
        /// Each of these pairs holds a dictionary key code and its display text. When no entry
        /// matches, FirstOrDefault leaves the default pair, with a null key and a null value.
        /// </summary>
        private KeyValuePair<string, string> _orderStatus;
        private KeyValuePair<string, string> _payStatus;
        private KeyValuePair<string, string> _payType;
        private KeyValuePair<string, string> _printStatus;
        private KeyValuePair<string, string> _orderSource;
        private KeyValuePair<string, string> _orderModityStatus; //修改订单状态

        private KeyValuePair<string, string> _salerType;
        private KeyValuePair<string, string> _offlineOrderType;
        /// <summary>
        /// Set only by the R98052SrOrder constructor; the other constructors leave it null.
        /// </summary>
        public R98052SrOrder SrOrder { get; set; }

        /// <summary>
        /// 合计行
        /// </summary>
        public bool IsSummary { get; set; }

        private bool _waitConfirm;
        private bool _waitReceive;
        private KeyValuePair<string, string> _pstAccept;

        /// <summary>
        /// Child-item rows get no pay, print or confirm data, and UpDataConfirmContent is not
        /// called, so ConfirmContent stays empty and the flags keep their defaults.
        /// </summary>
        public ShowOrderModel(R7913findOrderItemByPage order)
        {
            OrderChild = order;
            OrderStatus = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("orderStatus").Where(p => p.Key == order.orderStatus).FirstOrDefault();
            OrderSource = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("orderSource").Where(p => p.Key == order.orderSource).FirstOrDefault();
            OfflineOrderType = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("offlineOrderType").FirstOrDefault(p => p.Key == order.offlineOrderType);
            SalerType = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("offlineSalerType").FirstOrDefault(p => p.Key == order.offlineSalerType);
        }

        public ShowOrderModel(R7911findPcOrderList order)
        {
            OrderItem = order;
            OrderStatus = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("orderStatus").Where(p => p.Key == order.orderStatus).FirstOrDefault();
            // printStatus and payStatus are converted with ToString because the local dictionary
            // keys are strings.
            PrintStatus = QuavoTor.Logic.Manager.BaseManager.GetLocalCommonDict("printStatus").Where(p => p.Key == order.printStatus.ToString()).FirstOrDefault();
            PayStatus = QuavoTor.Logic.Manager.BaseManager.GetLocalCommonDict("payStatus").Where(p => p.Key == order.payStatus.ToString()).FirstOrDefault();
            PayType = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("payType").Where(p => p.Key == order.payType).FirstOrDefault();
            // Source codes match case-insensitively. A null orderSource is compared against null,
            // matches no key and leaves the default pair.
            OrderSource = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("orderSource").Where(p => p.Key.ToLower() == order.orderSource?.ToLower()).FirstOrDefault();
            PstAccept = QuavoTor.Logic.Manager.BaseManager.GetLocalCommonDict("pstAccept").Where(p => p.Key == order.isPstAccept).FirstOrDefault();
            OfflineOrderType = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("offlineOrderType").FirstOrDefault(p => p.Key == order.offlineOrderType);
            SalerType = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("offlineSalerType").FirstOrDefault(p => p.Key == order.offlineSalerType);
            // Runs last because it reads OrderStatus and PayStatus, which must already be looked
            // up.
            UpDataConfirmContent();
        }

        public ShowOrderModel(R7911findPcOrderList order, KeyValuePair<string, string> orderModityStatus)
            : this(order)
        {
            // Runs after the chained constructor, so the full lookup and confirm state are in
            // place before the modify status is added.
            OrderModityStatus = orderModityStatus;
        }

        /// <summary>
        /// 合计列增加数据
        /// </summary>
        public ShowOrderModel(params double[] summaryData)
        {
            // Values map by position to otherTotal, payDiscount, discount, totalMoney and voucher.
            // With only three values, say 10, 2 and 1, the fourth read throws, the exception is
            // caught, and totalMoney and voucher stay 0. No status lookups run, so all pairs stay
            // default.
            IsSummary = true;
            OrderItem = new R7911findPcOrderList();
            try
            {
                OrderItem.otherTotal = summaryData[0];
                OrderItem.payDiscount = summaryData[1];
                OrderItem.discount = summaryData[2];
                OrderItem.totalMoney = summaryData[3];
                OrderItem.voucher = summaryData[4];
            }
            catch (System.Exception)
            {
            }
        }

        public ShowOrderModel(R98052SrOrder item)
        {
            SrOrder = item;
            PayType = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("payType").Where(p => p.Key == item.PayType).FirstOrDefault();
            // Source codes for this record come from the local orderSource_Sr dictionary and are
            // matched on the code's string form.
            OrderSource = QuavoTor.Logic.Manager.BaseManager.GetLocalCommonDict("orderSource_Sr").Where(p => p.Key == item.OrderSource.ToString()).FirstOrDefault();
        }

        private string _confirmContent = "";

        public string ConfirmContent
        {
            get { return _confirmContent; }
            set { Set(() => ConfirmContent, ref _confirmContent, value); }
        }

        public Employee DeliverMan
        {
            get { return _deliverMan; }
            set
            {
                Set(() => DeliverMan, ref _deliverMan, value);
            }
        }

        public bool IsLast
        {
            get { return _isLast; }
            set
            {
                Set(() => IsLast, ref _isLast, value);
            }
        }

       
        public R7913findOrderItemByPage OrderChild
        {
            get { return _orderChild; }
            set { Set(() => OrderChild, ref _orderChild, value); }
        }


        public R7911findPcOrderList OrderItem
        {
            get { return _orderItem; }
            set
            {
                Set(() => OrderItem, ref _orderItem, value);
            }
        }

        public KeyValuePair<string, string> OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);

            }
        }

        public KeyValuePair<string, string> OrderModityStatus
        {
            get { return _orderModityStatus; }
            set
            {
                Set(() => OrderModityStatus, ref _orderModityStatus, value);

            }
        }
        public KeyValuePair<string, string> PayStatus
        {
            get { return _payStatus; }
            set
            {
                Set(() => PayStatus, ref _payStatus, value);
            }
        }

        public KeyValuePair<string, string> PstAccept
        {
            get { return _pstAccept; }
            set
            {
                Set(() => PstAccept, ref _pstAccept, value);
            }
        }

        public KeyValuePair<string, string> PayType
        {
            get { return _payType; }
            set
            {
                Set(() => PayType, ref _payType, value);
            }
        }

        public KeyValuePair<string, string> SalerType
        {
            get { return _salerType; }
            set
            {
                Set(() => SalerType, ref _salerType, value);
            }
        }
        public KeyValuePair<string, string> OfflineOrderType
        {
            get { return _offlineOrderType; }
            set
            {
                Set(() => OfflineOrderType, ref _offlineOrderType, value);
            }
        }

        public KeyValuePair<string, string> OrderSource
        {
            get { return _orderSource; }
            set
            {
                Set(() => OrderSource, ref _orderSource, value);
            }
        }

        public KeyValuePair<string, string> PrintStatus
        {
            get { return _printStatus; }
            set
            {
                Set(() => PrintStatus, ref _printStatus, value);
            }
        }

        /// <summary>
        /// Starts true and is only cleared by UpDataConfirmContent for status key "9".
        /// </summary>
        private bool _operationIsEnabled = true;

        public bool OperationIsEnabled
        {
            get { return _operationIsEnabled; }
            set { Set(() => OperationIsEnabled, ref _operationIsEnabled, value); }
        }

        
        public bool WaitConfirm
        {
            get { return _waitConfirm; }
            set { Set(() => WaitConfirm, ref _waitConfirm, value); }
        }

        /// <summary>
        /// Also starts true, so a row counts as waiting to send unless UpDataConfirmContent sees
        /// status key "9".
        /// </summary>
        private bool _waitSend = true;

        public bool WaitSend
        {
            get { return _waitSend; }
            set { Set(() => WaitSend, ref _waitSend, value); }
        }

        public bool WaitReceive
        {
            get { return _waitReceive; }
            set { Set(() => WaitReceive, ref _waitReceive, value); }
        }

        public void UpDataConfirmContent()
        {
     
            // Each branch sets only the flags named in it and never resets the others, so a second
            // call after a status change keeps any earlier true values. A status with no
            // dictionary match has a null key and falls through to the last branch.
            if (OrderStatus.Key == "1")
            {
                // Key "1" shows "Confirm order" and marks the row as waiting for confirmation.
                ConfirmContent = "确认订单";
                WaitConfirm = true;
            }
            else if (OrderStatus.Key == "6")
            {
                // Key "6" shows "Reconfirm" without touching any flag.
                ConfirmContent = "重新确认";
            }
            else if (OrderStatus.Key == "9")
            {
                // Key "9" shows the status's own display text and disables operations and sending.
                // The row waits for receipt only when the payment status text is "已支付" (paid).
                ConfirmContent = OrderStatus.Value;
                OperationIsEnabled= WaitSend = false;
                if (PayStatus.Value == "已支付")
                {
                    WaitReceive = true;
                }
            }
            else
            {
                // Any other key shows "Status not obtained".
                ConfirmContent = "未获取到状态";
            }
        }
    }
}
