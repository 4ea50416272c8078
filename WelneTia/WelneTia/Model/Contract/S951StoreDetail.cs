/*
 * Store detail request: S951StoreDetail passes StoreDetail as its conditions type and names one
 * salerPoiCode with the customer and dealer ids.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class StoreDetail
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
        /// Paging here is held as strings, unlike the int paging in StoresQuery.
        /// </summary>
        public string pageNo { get; set; }

        public string pageSize { get; set; }

        public string salerPoiCode { get; set; }
    }

    public class S951StoreDetail : S_Base_With_Conditions<StoreDetail>
    {


    }
}
