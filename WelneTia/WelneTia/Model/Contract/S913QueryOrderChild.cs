/*
 * Order item query: S913QueryOrderChild wraps a Conditions913 that filters by order dates, brand,
 * ids, order number, status, source, product, store, srMobile and srName, and completion dates,
 * with paging.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions913
    {
        /// <summary>
        /// 下单起始日期
        /// </summary>
        public string beginDate { get; set; }

        public string brandName { get; set; }
        public string customerId { get; set; }
        public string dealerId { get; set; }
        public string endDate { get; set; }

        public string orderNo { get; set; }

        public string orderStatus { get; set; }

        public string orderSource { get; set; }

        /// <summary>
        /// Ints, so paging values that are not set go out as 0.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string productName { get; set; }

        public string salerPoiName { get; set; }

        public string srMobile { get; set; }

        public string srName { get; set; }

        /// <summary>
        /// 配送完成开始时间
        /// </summary>
        public string completeBeginDate { get; set; }

        /// <summary>
        /// 配送完成结束时间
        /// </summary>
        public string completeEndDate { get; set; }
    }
    public class S913QueryOrderChild : S_Base
    {
        /// <summary>
        /// Stays null until a Conditions913 is assigned.
        /// </summary>
        public Conditions913 conditions { get; set; }
    }
}
