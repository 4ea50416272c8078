/*
 * Promotion list query: S971PromotionList wraps a PromotionList that filters by customer, dealer
 * and brand name, with int paging.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class PromotionList
    {
        /// <summary>
        /// 服务商ID
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// 经销商id
        /// </summary>
        public string dealerId { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// Paging values that are not set are 0.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }
    }
    public class S971PromotionList : S_Base
    {
        /// <summary>
        /// Null until it is assigned.
        /// </summary>
        public PromotionList conditions { get; set; }
    }
}
