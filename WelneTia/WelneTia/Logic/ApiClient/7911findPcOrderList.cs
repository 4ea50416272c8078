/*
 * Describes the filters and the result row of a paged PC order list query; only data shapes are
 * defined here, and the lower-case property names serve directly as field names.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{

    public class S7911findPcOrderList : S_Base
    {
        /// <summary>
        /// Dates and statuses are plain strings; their format and allowed codes are not checked
        /// here.
        /// </summary>
        public string beginDate { get; set; }

        public string completeBeginDate { get; set; }

        public string completeEndDate { get; set; }

        public string dealerName { get; set; }

        public string deliverMan { get; set; }

        public string dstCustomerId { get; set; }

        public string pstName { get; set; }

        public string isPstAccept { get; set; }

        public string endDate { get; set; }

        public string orderNo { get; set; }

        public string orderSource { get; set; }

        public string orderStatus { get; set; }

        /// <summary>
        /// Ints, so both are 0 when the caller does not set them.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string payStatus { get; set; }

        public string payType { get; set; }

        public string printStatus { get; set; }

        public string salerPoiName { get; set; }

        public string srName { get; set; }

        public string updateStatus { get; set; }

        public string updatedBy { get; set; }

        public string updatedEndTime { get; set; }

        public string updatedStartTime { get; set; }

        public string role { get; set; }

        /// <summary>
        /// The internal setters let only code in the same assembly assign these three, while any
        /// code can read them.
        /// </summary>
        public string offlineSalerType { get; internal set; }
        public string offlineOrderType { get; internal set; }
        public string offline { get; internal set; }
    }

    /// <summary>
    /// One order row; money amounts are doubles, most other fields strings.
    /// </summary>
    public class R7911findPcOrderList
    {
        public string address { get; set; }

        public string arrivalDate { get; set; }

        public string arrivalRemark { get; set; }

        public string couponTitle { get; set; }

        public string dealerName { get; set; }
        public string pstName { get; set; }
        public string isPstAccept { get; set; }

        public string deliverDate { get; set; }

        public string deliverMan { get; set; }

        /// <summary>
        /// Amounts are doubles, so sums can drift, e.g. 0.1 + 0.2 gives 0.30000000000000004; round
        /// before display or comparison.
        /// </summary>
        public double discount { get; set; }

        public string endDate { get; set; }

        public string onlinePayStatus { get; set; }

        public string orderDate { get; set; }

        public string orgId { get; set; }

        public string orderId { get; set; }

        public string orderNo { get; set; }

        public string orderSource { get; set; }

        public string orderStatus { get; set; }

        public double otherTotal { get; set; }

        public double payDiscount { get; set; }

        public string payStatus { get; set; }

        public string payType { get; set; }

        public string printStatus { get; set; }

        public string salerKeeperMobile { get; set; }

        public string salerKeeperName { get; set; }

        public string salerPoiName { get; set; }

        public string srName { get; set; }

        public double totalMoney { get; set; }

        public string updateStatus { get; set; }

        public string updated { get; set; }

        public string updatedBy { get; set; }

        public string valueText { get; set; }

        /// <summary>
        /// Unlike the other amounts this price is a string.
        /// </summary>
        public string winSalerPrice { get; set; }

        /// <summary>
        /// 客户fb币折扣价
        /// </summary>
        public double voucher { get; set; }

        /// <summary>
        /// Echo the offline filters of the request, but here they have public setters.
        /// </summary>
        public string offlineSalerType { get; set; }
        public string offlineOrderType { get; set; }
    }
}
