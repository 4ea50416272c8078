/*
 * Cancels an offline order through a REST post. The constructor creates Sender with GetSender. The
 * caller sets orderId on it, then ExecutePost posts it and returns the result typed as
 * R1536orderCancel.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1536orderCancelApiClient : BaseDealerRestApiClient<S1536orderCancel, R1536orderCancel>
    {
        public S1536orderCancel Sender { get; set; }

        protected override string RestApiTag => "/api/offlineOrder/1536/v1/orderCancel";

        public W1536orderCancelApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R1536orderCancel> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1536orderCancel : S_Base
    {
        /// <summary>
        /// The order id is an int here, while the confirm request carries it as a string.
        /// </summary>
        public int orderId { get; set; }
    }

    /// <summary>
    /// Response body for the cancel call: a code and message, a sub code and sub message, and a
    /// timestamp, all as strings.
    /// </summary>
    public class R1536orderCancel
    {
        public string code { get; set; }
        public string message { get; set; }
        public string subCode { get; set; }
        public string subMessage { get; set; }
        public string timestamp { get; set; }
    }
}
