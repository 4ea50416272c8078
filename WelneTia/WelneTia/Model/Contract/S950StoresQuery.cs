/*
 * Store query: S950StoresQuery passes StoresQuery as its conditions type. It filters stores by
 * ids, price type code, store and sr contact fields, and relation status, with paging.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class StoresQuery
    {
        /// <summary>
        /// 服务商id
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// 经销商id
        /// </summary>
        public string dealerId { get; set; }

        /// <summary>
        /// Ints, so paging that is not set goes out as 0.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        /// <summary>
        /// 查询某个价格类型下的接收商家
        /// </summary>
        /// <value>The pricetype identifier.</value>

        public string priceTypeCode { get; set; }

        /// <summary>
        /// salerMobile and salerPoiName filter on the store itself, and srMobile and srName on the
        /// sr fields.
        /// </summary>
        public string salerMobile { get; set; }

        public string salerPoiName { get; set; }

        public string srMobile { get; set; }

        public string srName { get; set; }

        /// <summary>
        /// 渠道价格关系状态值为empty/relationed/unrelationed 默认为全部
        /// </summary>
        /// <value>The relation status.</value>
		public string relationStatus { get; set; }
	}
    public class S950StoresQuery : S_Base_With_Conditions<StoresQuery>
    {


    }
}
