/*
 * Posts S1128updatePriceTypeForPc to the update endpoint and returns an untyped result. The
 * constructor only creates Sender with flag 1 from its default, so the caller sets the price-type
 * fields before ExecutePost.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W1128updatePriceTypeForPcApiClient : BaseCustomerRestApiClient<S1128updatePriceTypeForPc, object>
    {
        public S1128updatePriceTypeForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/dealer/1128/v1/updatePriceTypeForPc";

        public W1128updatePriceTypeForPcApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
