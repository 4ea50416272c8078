using System.Collections.Generic;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账期
    /// </summary>
    public class Group
    {
        /// <summary>
        /// 账期
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 扣款订单
        /// </summary>
        public IList<Order> orders { get; set; }
        /// <summary>
        /// 其他扣费订单
        /// </summary>
        public IList<Others> others { get; set; }
        /// <summary>
        /// An int, while shouldReceive beside it is a double.
        /// </summary>
        public int shouldDeduct { get; set; }
        /// <summary>
        /// 应扣服务费
        /// </summary>
        public double shouldReceive { get; set; }
    }
}
