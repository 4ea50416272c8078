/*
 * Sends the same S_InOutOrderBills request as the 5421 client, but to the outOrderList path, and
 * reads the same R_InOutOrderBill rows.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W5422BratenexReturnBillsApiClient : BaseBratenexRestApiClient<S_InOutOrderBills, R_List<R_InOutOrderBill>>
    {
        protected override string RestApiTag
        {
            get
            {
                return "/bratenex/statement/api/pc/security/5422/v1/outOrderList";
            }
        }
        public S_InOutOrderBills Sender { get; set; }
        public W5422BratenexReturnBillsApiClient()
        {
            Sender = GetSender();
           
        }

        public override R_Rest_InfoResult<R_List<R_InOutOrderBill>> ExecutePost()
        {
            // Only dealerCode is stamped here. dealerId keeps whatever value GetSender or the
            // caller gave it.
            Sender.dealerCode= BaseManager.DealerId;
          return  PostInfo(Sender);
        }
    }
}
