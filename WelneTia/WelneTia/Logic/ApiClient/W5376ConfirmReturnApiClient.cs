/*
 * Confirms receipt of a return order over GET. The constructor fills Sender from GetSender,
 * callers set operatorName and orderNo, and ExecuteGet passes Sender to GetInfo with an untyped
 * object result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W5376ConfirmReturnApiClient : BaseBratenexRestApiClient<S_ConfirmReturn, object>
    {

        public W5376ConfirmReturnApiClient()
        {
            Sender = GetSender();
        }

        public S_ConfirmReturn Sender { get; set; }

        protected override string RestApiTag => "/bratenex/sku/order/dealer/security/api/5376/v1/receivingOutputOrder";

        public override R_Rest_InfoResult<object> ExecuteGet()
        {
            return GetInfo(Sender);
        }
    }

    public class S_ConfirmReturn : QuavoTor.Model.Contract.S_Base
    {
        public string operatorName { get; set; }
        public string orderNo { get; set; }
    }

}
