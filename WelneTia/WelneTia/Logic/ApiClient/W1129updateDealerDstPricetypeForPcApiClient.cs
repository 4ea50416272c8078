/*
 * Posts S1129updateDealerDstPricetypeForPc to assign a price type to a store and returns an
 * untyped result. The constructor only creates Sender, so storeId and priceTypeId must be set on
 * it before ExecutePost sends it.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W1129updateDealerDstPricetypeForPcApiClient : BaseCustomerRestApiClient<S1129updateDealerDstPricetypeForPc, object>
    {
        public S1129updateDealerDstPricetypeForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/dealer/1129/v1/updateDealerDstPricetypeForPc";

        public W1129updateDealerDstPricetypeForPcApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
