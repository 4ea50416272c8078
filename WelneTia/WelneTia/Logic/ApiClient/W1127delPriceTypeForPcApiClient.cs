/*
 * Posts S1127delPriceTypeForPc to the delete endpoint and returns an untyped result. Sender keeps
 * flag 1 from its default, and the caller fills priceTypeId and the other fields before
 * ExecutePost.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W1127delPriceTypeForPcApiClient : BaseCustomerRestApiClient<S1127delPriceTypeForPc, object>
    {
        public S1127delPriceTypeForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/dealer/1127/v1/delPriceTypeForPc";

        public W1127delPriceTypeForPcApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
