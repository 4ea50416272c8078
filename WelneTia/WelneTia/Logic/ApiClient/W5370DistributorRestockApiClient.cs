/*
 * Posts a dealer restock list query. The constructor takes a sender from GetSender, callers fill
 * it, and ExecutePost posts it to the path given by RestApiTag.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
namespace WelneTia.Logic.ApiClient
{
    public class W5370DistributorRestockApiClient : BaseBratenexRestApiClient<S_DistributorRestock, R_List<R_DistributorRestock>>
    {
        public S_DistributorRestock Sender;
        public W5370DistributorRestockApiClient()
        {
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/bratenex/sku/order/dealer/security/api/5370/v1/input/list"; }
        }

        public override R_Rest_InfoResult<R_List<R_DistributorRestock>> ExecutePost()
        {
            // The request body is the Sender field as it stands when this runs, including any
            // replacement a caller assigned.
            return base.PostInfo(Sender, "");
        }

    }
}
