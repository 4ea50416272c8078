/*
 * Updates product quantities on a transfer order through a REST post. The constructor prepares
 * Sender. The caller gives the transfer order number and a list of detail ids with new counts,
 * then calls ExecutePost.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1549updateTransProductDetailApiClient : BaseDealerRestApiClient<S1549updateTransProductDetail, object>
    {
        public S1549updateTransProductDetail Sender { get; set; }

        protected override string RestApiTag => "/api/transfer/1549/v1/updateTransProductDetail";

        public W1549updateTransProductDetailApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1549updateTransProductDetail : S_Base
    {
        /// <summary>
        /// Each entry names one product line by detailId and gives its new count.
        /// </summary>
        public SimpleProductInfo[] simpleProductInfos { get; set; }

        public string transferOrderNo { get; set; }
    }

    public class SimpleProductInfo
    {
        public string detailId { get; set; }
        /// <summary>
        /// The count is a string here, while TransferOrderProdInfo holds prodCount as an int.
        /// </summary>
        public string prodCount { get; set; }
    }
}
