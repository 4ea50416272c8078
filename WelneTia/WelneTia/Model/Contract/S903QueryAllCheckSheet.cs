/*
 * All-check-sheet query: the request wraps a Conditions903 that holds ids, an order date range,
 * optional paging and a store name.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions903
    {
        /// <summary>
        /// 服务商id
        /// </summary>
        public string customerId { get; set; }
        /// <summary>
        /// 经销商id
        /// </summary>
        public string dealerId;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string orderBeginDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string orderEndDate { get; set; }

        /// <summary>
        /// Nullable, so paging can be left unset instead of being sent as 0.
        /// </summary>
        public int? pageNo { get; set; }

        public int? pageSize { get; set; }

        public string salerPoiName { get; set; }
    }
    public class S903QueryAllCheckSheet : S_Base
    {
        /// <summary>
        /// Null until the caller assigns a Conditions903.
        /// </summary>
        public Conditions903 conditions { get; set; }
    }
}
