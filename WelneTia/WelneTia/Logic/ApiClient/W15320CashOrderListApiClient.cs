/*
 * Lists the dealer's offline orders. Callers set date ranges, order status, payment type and
 * paging on the Sender made in the constructor, and ExecutePost posts it to the
 * getOfflineOrderList path and returns an R_List of summary rows.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1532getOfflineOrderListApiClient : BaseDealerRestApiClient<S1532getOfflineOrderList, R_List<R1532getOfflineOrderList>>
    {
        public S1532getOfflineOrderList Sender { get; set; }


        protected override string RestApiTag => "/api/offlineOrder/1532/v1/getOfflineOrderList";

        public W1532getOfflineOrderListApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R1532getOfflineOrderList>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1532getOfflineOrderList : QuavoTor.Model.Contract.S_Base
    {
        /// <summary>
        /// The times come as start and end string pairs for the check and create stages; no format
        /// is enforced here, so the caller must supply one the server parses.
        /// </summary>
        public string checkEndTime { get; set; }
        public string checkStartTime { get; set; }
        public string createEndTime { get; set; }
        public string createStartTime { get; set; }
        public string customerName { get; set; }
        public string orderNo { get; set; }
        public string orderStatus { get; set; }
        /// <summary>
        /// pageNo and pageSize are int and read 0 until assigned.
        /// </summary>
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string payType { get; set; }
    }


 
     

    public class R1532getOfflineOrderList
    {
        public string checkCustomerName { get; set; }
        public string checkTime { get; set; }
        public string created { get; set; }
        public string customerName { get; set; }
        public string id { get; set; }
        public string orderNo { get; set; }
        public string orderStatus { get; set; }
        public string payType { get; set; }
        public string prodInfo { get; set; }
        public string storeMobile { get; set; }
        public string storeName { get; set; }
        public string submitCustomerName { get; set; }
        public string submitTime { get; set; }
        /// <summary>
        /// totalAmount is the only double in the row; every other field, times included, stays a
        /// string.
        /// </summary>
        public double totalAmount { get; set; }
    }
}
