/*
 * Order detail request that wraps a Conditions912 naming the customer, dealer and order ids.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions912
    {
        public string customerId { get; set; }
        public string dealerId { get; set; }

        /// <summary>
        /// 订单id
        /// </summary>
        public string orderId { get; set; }
    }
    public class S912OrderDetail : S_Base
    {
        /// <summary>
        /// Null until it is assigned.
        /// </summary>
        public Conditions912 conditions { get; set; }
    }
}
