/*
 * Confirms collection of an offline order. The constructor fills Sender with GetSender, callers
 * set its fields, and ExecutePost posts it to orderCollectionConfirm with an untyped object
 * result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1534orderCollectionConfirmApiClient : BaseDealerRestApiClient<S1534orderCollectionConfirm, object>
    {
        public S1534orderCollectionConfirm Sender { get; set; }


        protected override string RestApiTag => "/api/offlineOrder/1534/v1/orderCollectionConfirm";

        public W1534orderCollectionConfirmApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
