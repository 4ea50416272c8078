/*
 * Fetches order lines one page at a time. The constructor fills Sender from GetSender, the caller
 * sets filters and paging, and ExecutePost posts them through the order REST base and returns a
 * page of R7913findOrderItemByPage rows wrapped in R_List.
 */
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W7913findOrderItemByPageApiClient : BaseOrderRestApiClient<S7913findOrderItemByPage, R_List<R7913findOrderItemByPage>>
    {
        public S7913findOrderItemByPage Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/api/order/7913/v1/findOrderItemByPage"; }
        }

        public W7913findOrderItemByPageApiClient()
        {
            // Runs in the constructor, so Sender exists before the caller sets any filter.
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R7913findOrderItemByPage>> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    public class S7913findOrderItemByPage : S_Base
    {
        public string beginDate { get; set; }

        public string brandName { get; set; }

        public string completeBeginDate { get; set; }

        public string completeEndDate { get; set; }

        public string endDate { get; set; }

        public string orderNo { get; set; }

        public string orderSource { get; set; }

        public string orderStatus { get; set; }

        /// <summary>
        /// Ints that are 0 when left unset; set both before posting.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string productName { get; set; }

        public string salerPoiName { get; set; }

        public string srMobile { get; set; }

        public string srName { get; set; }

        /// <summary>
        /// Filters by an id, while each result row reports deliverMan as a separate string.
        /// </summary>
        public string deliverManId { get; set; }

        /// <summary>
        /// Internal setters: only code in the same assembly can assign these filters.
        /// </summary>
        public string offlineSalerType { get; internal set; }
        public string offline { get; internal set; }
        public string offlineOrderType { get; internal set; }
    }

    /// <summary>
    /// One order line. Quantity, unit price and subtotal are strings, so parse before summing: with
    /// + the strings "2" and "3" give "23", not 5.
    /// </summary>
    public class R7913findOrderItemByPage
    {
        public string arrivalDate { get; set; }

        public string arrivalRemark { get; set; }

        public string brandName { get; set; }

        public string couponTitle { get; set; }

        public string endDate { get; set; }

        /// <summary>
        /// A string flag rather than a bool; its values are not defined here.
        /// </summary>
        public string isGift { get; set; }

        public string orderDate { get; set; }

        public string orderId { get; set; }

        public string orderItemId { get; set; }

        public string orderNo { get; set; }

        public string orderSource { get; set; }

        public string orderStatus { get; set; }

        public string productBarcode { get; set; }

        public string productCode { get; set; }

        public string productName { get; set; }

        public string productUnit { get; set; }

        public string quantity { get; set; }

        public string salerPoiAddress { get; set; }

        public string salerPoiCode { get; set; }

        public string salerPoiName { get; set; }

        public string srMobile { get; set; }

        public string srName { get; set; }

        public string subTotal { get; set; }

        public string unitPrice { get; set; }

        public string deliverMan { get; set; }

        /// <summary>
        /// Match the request's offline fields by name and are read back with public setters.
        /// </summary>
        public string offlineSalerType { get; set; }
        public string offlineOrderType { get; set; }
    }
}
