/*
 * Confirms an inbound restock order through GET rather than POST. The constructor fills the public
 * field Sender from GetSender, callers set orderNo, operatorName, endDateAnticipated and
 * timeBucket, and ExecuteGet passes it to GetInfo with an untyped object result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W5375ConfirmRestockApiClient : BaseBratenexRestApiClient<S_ConfirmRestock, object>
    {
        public S_ConfirmRestock Sender;

        public W5375ConfirmRestockApiClient()
        {
            Sender = GetSender();
        }

        protected override string RestApiTag => "/bratenex/sku/order/dealer/security/api/5375/v1/affirmInputOrder";

     

        public override R_Rest_InfoResult<object> ExecuteGet()
        {
            return GetInfo(Sender);
        }
    }

    public class S_ConfirmRestock : QuavoTor.Model.Contract.S_Base
    {
        public string operatorName { get; set; }
        public string orderNo { get; set; }
        public string endDateAnticipated { get; set; }
        public string timeBucket { get; set; }
    }

}
