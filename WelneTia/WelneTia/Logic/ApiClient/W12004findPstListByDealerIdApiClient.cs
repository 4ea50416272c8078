/*
 * Posts the postman-list query and returns R12004. The constructor reads BaseManager.CustomerId
 * once into Sender.userId, so the request carries whatever value that held when the client was
 * constructed.
 */
using WelneTia.Logic.Manager;
using QuavoTor.Logic.ApiClient.RestApi;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W12004findPstListByDealerIdApiClient : BaseCustomerRestApiClient<S12004findPstListByDealerId, R12004>
    {
        public S12004findPstListByDealerId Sender { get; set; }
        protected override string RestApiTag => "/api/pst/12004/v1/findPstListByDealerId";

        public W12004findPstListByDealerIdApiClient()

        {
            Sender = GetSender();
            Sender.userId = QuavoTor.Logic.Manager.BaseManager.CustomerId;
        }

        public override R_Rest_InfoResult<R12004> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
