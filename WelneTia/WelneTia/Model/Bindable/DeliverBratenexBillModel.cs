/*
 * Page parameters for a bill, on top of DeliverModel: restock or return flag, verify date, detail
 * type and order number.
 */
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 对账单页面参数
    /// </summary>
    public class DeliverBratenexBillModel : DeliverModel
    {
        /// <summary>
        /// 进货单（否则退货单）
        /// </summary>
        public bool BratenexBill_IsRestock { get; set; }

        public string VerifyDate { get; set; }

        public string BillDetailType { get; set; }

        public string OrderNo { get; set; }
    }
}
