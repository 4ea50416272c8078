using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// One order's status change together with its delivery details.
    /// </summary>
    public class List914
    {
        /// <summary>
        /// 配送日期
        /// </summary>
        public string deliverDate { get; set; }

        /// <summary>
        /// 配送人
        /// </summary>
        public string deliverMan { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { get; set; }

        /// <summary>
        /// 订单状态 已接单reject,配送中transport,已完成complete,取消cancel,已拒单refuse, 已确认confirm 
        /// </summary>
        public string orderStatus { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string payType { get; set; }
    }

    /// <summary>
    /// Batch of order status updates for one customer and dealer.
    /// </summary>
    public class Conditions914
    {
        /// <summary>
        /// 服务商ID
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// 经销商ID
        /// </summary>
        public string dealerId { get; set; }

        /// <summary>
        /// Orders to update; an empty array changes nothing on the client side.
        /// </summary>
        public List914[] list { get; set; }
    }

    /// <summary>
    /// Status update request for a batch of orders.
    /// </summary>
    public class S914UpdataOrderStatus : S_Base
    {
        public Conditions914 conditions { get; set; }
    }
}
