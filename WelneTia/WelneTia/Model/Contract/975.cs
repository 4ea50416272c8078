/*
 * Pairs S_Base with a Conditions975 block that names a coupon and a customer and adds a notify
 * message, store and price-type id strings, and a start and end date.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S975IssuingCoupon : S_Base
    {
        public Conditions975 conditions { get; set; }
    }

    public class Conditions975
    {
        public string couponId { get; set; }
        public string customerId { get; set; }

        public string notifyMsg { get; set; }

        public string storeIds { get; set; }

        public string pricetypeIds { get; set; }
        public string startDate { get; set; }

        public string endDate { get; set; }

        /// <summary>
        /// The issue count is held as a string, like the dates and the id lists.
        /// </summary>
        public string issueNum { get; set; }
    }

}
