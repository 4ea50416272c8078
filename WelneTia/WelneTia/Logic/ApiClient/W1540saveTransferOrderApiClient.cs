/*
 * Posts a transfer order through the dealer base client and returns an untyped result. The caller
 * fills the product lines, transType and transferId on Sender before ExecutePost.
 */
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class W1540saveTransferOrderApiClient : BaseDealerRestApiClient<S1540saveTransferOrder, object>
    {

        public S1540saveTransferOrder Sender { get; set; }

        protected override string RestApiTag => "/api/transfer/1540/v1/saveTransferOrder";

        public W1540saveTransferOrderApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
