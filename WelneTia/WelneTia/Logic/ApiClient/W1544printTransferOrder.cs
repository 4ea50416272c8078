/*
 * Loads the print data of one transfer order through a REST post. The constructor prepares Sender
 * with GetSender. The caller sets transferId, and ExecutePost returns a header with warehouses,
 * salesman and total, plus product lines.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1544printTransferOrderApiClient : BaseDealerRestApiClient<S1544printTransferOrder, R1544TransforOrderPrintInfo>
    {
        public S1544printTransferOrder Sender { get; set; }

        protected override string RestApiTag => "/api/transfer/1544/v1/printTransferOrder";

        public W1544printTransferOrderApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R1544TransforOrderPrintInfo> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1544printTransferOrder : S_Base
    {
        /// <summary>
        /// The transfer id is sent as a string.
        /// </summary>
        public string transferId { get; set; }
    }

    public class R1544TransforOrderPrintInfo
    {
        public string created { get; set; }
        public string id { get; set; }
        public string inWarehouseName { get; set; }
        public string outWarehouseName { get; set; }
        /// <summary>
        /// Product lines reuse TransferOrderProdInfo, the same type the detail response uses.
        /// </summary>
        public TransferOrderProdInfo[] prodDetailList { get; set; }
        public string salesman { get; set; }
        /// <summary>
        /// totalMoney arrives as a string, while each product line holds prodPrice as a double.
        /// </summary>
        public string totalMoney { get; set; }
        public string transferOrderNo { get; set; }
    }
}
