/*
 * Fetches one offline order in full. Callers set orderId on the Sender built in the constructor,
 * and ExecutePost posts it to getOfflineOrderDetail and returns a single
 * R1533getOfflineOrderDetail whose list holds the ordered products.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1533getOfflineOrderDetailApiClient : BaseDealerRestApiClient<S1533getOfflineOrderDetail, R1533getOfflineOrderDetail>
    {
        public S1533getOfflineOrderDetail Sender { get; set; }


        protected override string RestApiTag => "/api/offlineOrder/1533/v1/getOfflineOrderDetail";

        public W1533getOfflineOrderDetailApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R1533getOfflineOrderDetail> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1533getOfflineOrderDetail : QuavoTor.Model.Contract.S_Base
    {
        public string orderId { get; set; }
    }


    public class R1533getOfflineOrderDetail
    {
        public string created { get; set; }
        public string customerName { get; set; }
        /// <summary>
        /// list stays null when the key is missing from the response, so check it before iterating.
        /// </summary>
        public OfflineOrderProdInfo[] list { get; set; }
        public string orderNo { get; set; }
        public string orderStatus { get; set; }
        public string payType { get; set; }
        public string storeMobile { get; set; }
        public string storeName { get; set; }
        /// <summary>
        /// totalAmount is a string here but a double in the list rows, so parse it before comparing
        /// or summing it with them.
        /// </summary>
        public string totalAmount { get; set; }
        public string updated { get; set; }
    }

    public class OfflineOrderProdInfo
    {
        public string prodImgUrl { get; set; }
        public string prodName { get; set; }
        public string prodNum { get; set; }
        public double prodPrice { get; set; }
    }

}
