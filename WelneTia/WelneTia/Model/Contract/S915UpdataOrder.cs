using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Changed order line. price is marked deprecated but still serializes, as 0 when unset.
    /// </summary>
    public class List915
    {
        /// <summary>
        /// 订单明细ID
        /// </summary>
        public string orderItemId { get; set; }

        /// <summary>
        /// 已废弃
        /// </summary>
        /// <value>The price.</value>
        public double price { get; set; }

        /// <summary>
        /// 产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 修改后的数量
        /// </summary>
        public int quantity { get; set; }

        /// <summary>
        /// 说明原因编码
        /// </summary>
        public string reasonCode { get; set; }

        /// <summary>
        /// 说明原因
        /// </summary>
        public string reasonRemark { get; set; }
    }

    /// <summary>
    /// Order edit with new addresses and changed lines.
    /// </summary>
    public class Conditions915
    {
        /// <summary>
        /// 修改后配送地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 修改后商户地址
        /// </summary>
        public string dealerSalerAddress { get; set; }

        /// <summary>
        /// Scope ids and the changed lines.
        /// </summary>
        public string customerId { get; set; }
        public string dealerId { get; set; }
        public List915[] list { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { get; set; }
    }

    /// <summary>
    /// Order edit request.
    /// </summary>
    public class S915UpdataOrder : S_Base
    {
        public Conditions915 conditions { get; set; }
    }
}
