/*
 * Loads the full detail of one transfer order through a REST post. The constructor creates Sender
 * with GetSender, the caller sets transferId, and ExecutePost posts it. The response holds check
 * state and message, creator, warehouses, type and order number, plus an array of product lines.
 * The print call also reads those product lines.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1546getPcTransfersOrderDetailApiClient : BaseDealerRestApiClient<S1546getPcTransfersOrderDetail, R1546getPcTransfersOrderDetail>
    {
        public S1546getPcTransfersOrderDetail Sender { get; set; }

        protected override string RestApiTag => "/api/transfer/1546/v1/getPcTransfersOrderDetail";

        public W1546getPcTransfersOrderDetailApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R1546getPcTransfersOrderDetail> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1546getPcTransfersOrderDetail : S_Base
    {
        public string transferId { get; set; }
    }

    /// <summary>
    /// Detail of a transfer order; unlike the print response it carries checkMsg, checkStatus and
    /// transType, and no salesman or total.
    /// </summary>
    public class R1546getPcTransfersOrderDetail
    {
        public string checkMsg { get; set; }
        public string checkStatus { get; set; }
        public string created { get; set; }
        public string createdBy { get; set; }
        public string id { get; set; }
        public string inWarehouseName { get; set; }
        public string outWarehouseName { get; set; }
        public TransferOrderProdInfo[] prodDetailList { get; set; }
        public string transType { get; set; }
        public string transferOrderNo { get; set; }
    }


    /// <summary>
    /// One product line of a transfer order, shared by the detail response and the print response.
    /// </summary>
    public class TransferOrderProdInfo
    {
        public string id { get; set; }
        public string prodBarcode { get; set; }
        /// <summary>
        /// prodCount is an int and prodPrice a double here, while SimpleProductInfo sends its count
        /// as a string.
        /// </summary>
        public int prodCount { get; set; }
        public string prodId { get; set; }
        public string prodImgUrl { get; set; }
        public string prodName { get; set; }
        public double prodPrice { get; set; }
        public string prodSize { get; set; }
        public string prodSku { get; set; }
        public string prodUnit { get; set; }
        /// <summary>
        /// The id of the transfer order this line belongs to.
        /// </summary>
        public string transferId { get; set; }
    }
}
