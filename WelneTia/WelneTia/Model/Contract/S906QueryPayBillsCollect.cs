/*
 * Pay bills summary query: the request wraps a Conditions906 with ids, a summary dimension and
 * type, a closed pay status, an order time range and paging.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions906
    {
        public string dealerId { get; set; }

        public string customerId { get; set; }

        /// <summary>
        /// 汇总维度
        /// </summary>
        public string summaryPeriod { get; set; }

        /// <summary>
        /// page_type,汇总页面类型,onw为运营核对，dst为服务商核对 
        /// </summary>
        public string summaryType { get; set; }

        /// <summary>
        /// A free string; no fixed set of values is enforced here.
        /// </summary>
        public string closedPayStatus { get; set; }

        /// <summary>
        /// 下单开始时间
        /// </summary>
        public string beginTime { get; set; }

        /// <summary>
        /// 下单结束时间
        /// </summary>
        public string endTime { get; set; }

        /// <summary>
        /// Plain ints, so unset paging is sent as 0.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }
    }
    public class S906QueryPayBillsCollect : S_Base
    {
        /// <summary>
        /// Null until it is assigned.
        /// </summary>
        public Conditions906 conditions { get; set; }
    }
}
