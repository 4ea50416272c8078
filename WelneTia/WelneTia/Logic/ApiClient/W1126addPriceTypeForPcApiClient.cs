/*
 * Posts S1126addPriceTypeForPc to the add-price-type endpoint and returns an untyped result. The
 * constructor sets flag to 1, which matches the request's own default. The caller fills
 * priceTypeId, priceTypeName and userRole on Sender before ExecutePost.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W1126addPriceTypeForPcApiClient : BaseCustomerRestApiClient<S1126addPriceTypeForPc, object>
    {
        public S1126addPriceTypeForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/dealer/1126/v1/addPriceTypeForPc";

        public W1126addPriceTypeForPcApiClient()
        {
            Sender = GetSender();
            Sender.flag = 1;
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
