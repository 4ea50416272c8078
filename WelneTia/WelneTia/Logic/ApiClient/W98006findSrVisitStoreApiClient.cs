/*
 * Lists stores for visiting over REST. The constructor fills Sender from GetSender, callers set
 * filters, paging, planTime and coordinates, and ExecutePost posts it to the RestApiTag path. Each
 * reply row is an SrBindStore inside R_List.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98006findSrVisitStoreApiClient : BaseSFARestApiClient<S98006findSrVisitStore, R_List<SrBindStore>>
    {
        public S98006findSrVisitStore Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98006/v1/findSrVisitStore"; }
        }

        public W98006findSrVisitStoreApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R_List<SrBindStore>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    public class S98006findSrVisitStore : S_Base
    {
        public string coordinateType { get; set; }

        public string emulatordid { get; set; }

        public string lat { get; set; }

        public string lon { get; set; }

        /// <summary>
        /// pageNo and pageSize are ints, so they are 0 when not set.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string planTime { get; set; }

        public string smDid { get; set; }

        public string srCode { get; set; }

        public string status { get; set; }

        public string storeName { get; set; }

        /// <summary>
        /// type, status and storeName are free strings, and nothing here restricts their values.
        /// </summary>
        public string type { get; set; }
    }
    /// <summary>
    /// Store row. storeLon and storeLat are strings, so code that places the store must parse them
    /// first, and lastVisitTime is also plain text.
    /// </summary>
    public class SrBindStore
    {
        public string address { get; set; }

        public string fileUrl { get; set; }

        public string lastVisitTime { get; set; }

        public string salerName { get; set; }

        public string srCode { get; set; }

        public string srId { get; set; }

        public string status { get; set; }

        public string storeCode { get; set; }

        public string storeId { get; set; }

        public string storeMobile { get; set; }

        public string storeName { get; set; }

        public string storeLon { get; set; }

        public string storeLat { get; set; }
    }
}
