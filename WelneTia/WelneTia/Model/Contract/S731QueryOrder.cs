/*
 * Order query request with paging, a keyword, a date range, a status code and two flag strings.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S731QueryOrder : S_Base
    {
        /// <summary>
        /// The paging values are ints, so an unset page number or size goes out as 0, not null.
        /// </summary>
        public int currentPageNo { get; set; }

        /// <summary>
        /// 订单关键词（订单号，店铺名称，手机号）
        /// </summary>
        public string customer { get; set; }

        public string endDate { get; set; }

        /// <summary>
        /// 是否显示新订单提示：new
        /// </summary>
        public string isNew { get; set; }

        /// <summary>
        /// 是否显示数量：total
        /// </summary>
        public string isTotal { get; set; }

        public int pageSize { get; set; }

        public string startDate { get; set; }

        /// <summary>
        /// Also an int, so a status that is not set reads as 0.
        /// </summary>
        public int status { get; set; }
    }
}
