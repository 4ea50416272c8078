/*
 * Checks one or more transfer orders through a REST post. The constructor prepares Sender with
 * GetSender. The caller sets the two flags and the order numbers, and ExecutePost posts them. The
 * reply gives an overall result and lists the orders that failed.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1542checkTransferOrderApiClient : BaseDealerRestApiClient<S1542checkTransferOrder, R1542checkTransferOrder>
    {
        public S1542checkTransferOrder Sender { get; set; }

        protected override string RestApiTag => "/api/transfer/1542/v1/checkTransferOrder";

        public W1542checkTransferOrderApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R1542checkTransferOrder> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1542checkTransferOrder : S_Base
    {
        public bool isConfirm { get; set; }
        public bool isPass { get; set; }
        /// <summary>
        /// An array, so several transfer orders are checked in a single call.
        /// </summary>
        public string[] transferOrderNos { get; set; }
    }

    public class R1542checkTransferOrder
    {
        public int inventoryStatus { get; set; }
        public bool result { get; set; }
        /// <summary>
        /// One DLinkInfo per order that failed the check, holding its order number, a code and a
        /// message.
        /// </summary>
        public DLinkInfo[] transferCheckFailList { get; set; }
    }

    public class DLinkInfo
    {
        public string code { get; set; }
        public string msg { get; set; }
        public string transferOrderNo { get; set; }
    }
}
