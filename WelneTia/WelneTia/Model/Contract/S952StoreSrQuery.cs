/*
 * Store sr query: S952StoreSrQuery passes StoreSrQuery as its conditions type and names one
 * salerPoiCode with the customer and dealer ids.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class StoreSrQuery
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
        /// String paging, as in StoreDetail.
        /// </summary>
        public string pageNo { get; set; }

        public string pageSize { get; set; }

        public string salerPoiCode { get; set; }
    }

    public class S952StoreSrQuery : S_Base_With_Conditions<StoreSrQuery>
    {


    }
}
