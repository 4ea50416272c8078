/*
 * Page parameters for check-sheet details on top of DeliverModel: payment status, settlement
 * period, summary type as a code–label pair, order totals and the serial number.
 */
using System.Collections.Generic;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 对账单明细页面参数
    /// </summary>
    public class DeliverCheckSheetModel : DeliverModel
    {
        /// <summary>
        /// 支付状态，"1"为已付款
        /// </summary>
        public string PaymentStatus { get; set; }

        /// <summary>
        /// 结算周期
        /// </summary>
        public string Period { get; set; }

        public KeyValuePair<string, string> SummaryType { get; set; }

        public string OrderTotal { get; set; }

        public string OrderNum { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
