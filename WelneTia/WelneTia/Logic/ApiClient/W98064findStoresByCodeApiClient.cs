/*
 * Looks up a store by its code. Callers set storeCode on the Sender made in the constructor, and
 * ExecutePost posts it to findStoresByCode and returns a single R98064StoreInfo rather than a
 * list.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98064findStoresByCodeApiClient : BaseSFARestApiClient<S98064findStoresByCode, R98064StoreInfo>
    {
        public S98064findStoresByCode Sender { get; set; }


        protected override string RestApiTag => "/api/sfadealer/98064/v1/findStoresByCode";

        public W98064findStoresByCodeApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R98064StoreInfo> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S98064findStoresByCode : QuavoTor.Model.Contract.S_Base
    {
        public string storeCode { get; set; }
    }

    public class R98064StoreInfo
    {
        /// <summary>
        /// The address parts province, city, county, village and address arrive separately and are
        /// not joined here.
        /// </summary>
        public string address { get; set; }
        public string bindSrName { get; set; }
        public string city { get; set; }
        public string county { get; set; }
        public string priceTypeName { get; set; }
        public string province { get; set; }
        public string salerName { get; set; }
        public string status { get; set; }
        public string storeCode { get; set; }
        /// <summary>
        /// storeLat and storeLon are strings; parse them before any distance or map use, and expect
        /// null when the response lacks them.
        /// </summary>
        public string storeLat { get; set; }
        public string storeLon { get; set; }
        public string storeMobile { get; set; }
        public string storeName { get; set; }
        public string village { get; set; }
    }
}
