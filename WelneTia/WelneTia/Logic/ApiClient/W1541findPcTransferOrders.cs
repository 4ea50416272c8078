/*
 * Searches transfer orders page by page through a REST post. The constructor creates Sender with
 * GetSender. The caller fills the filters and paging on it, and ExecutePost posts it. The result
 * is an R_List of R1541findPcTransferOrders rows, one for each transfer order found.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1541findPcTransferOrdersApiClient : BaseDealerRestApiClient<S1541findPcTransferOrders, R_List<R1541findPcTransferOrders>>
    {
        public S1541findPcTransferOrders Sender { get; set; }

        protected override string RestApiTag => "/api/transfer/1541/v1/findPcTransferOrders";

        public W1541findPcTransferOrdersApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R1541findPcTransferOrders>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    /// <summary>
    /// Search filters for transfer orders: check and creation date ranges, check name, status and
    /// committer, warehouses on each side, transfer type and order number. Every filter is a
    /// string, so dates are sent in whatever text form the caller gives.
    /// </summary>
    public class S1541findPcTransferOrders : S_Base
    {
        public string checkEndDate { get; set; }

        public string checkName { get; set; }

        public string checkOrCommit { get; set; }
        public string checkStartDate { get; set; }
        public string checkStatus { get; set; }
        public string createdBy { get; set; }

        public string createdEndDate { get; set; }

        public string createdStartDate { get; set; }

        public string inWarehouseId { get; set; }

        public string outWarehouseId { get; set; }

        /// <summary>
        /// pageNo and pageSize are ints, so they are sent as 0 if the caller never sets them;
        /// string filters left unset stay null.
        /// </summary>
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string transType { get; set; }
        public string transferOrderNo { get; set; }
    }

    /// <summary>
    /// One transfer order row in the search result, with check state, creator, the warehouse ids
    /// and names on both sides, status, type and order number.
    /// </summary>
    public class R1541findPcTransferOrders
    {
        public string checkName { get; set; }
        public string checkStatus { get; set; }
        public string checkTime { get; set; }
        public string created { get; set; }
        public string createdBy { get; set; }
        public string id { get; set; }
        public string inWarehouseId { get; set; }
        public string inWarehouseName { get; set; }
        public string outWarehouseId { get; set; }
        public string outWarehouseName { get; set; }
        public string status { get; set; }
        public string transType { get; set; }
        public string transferOrderNo { get; set; }
    }
}
