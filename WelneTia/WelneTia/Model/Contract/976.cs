/*
 * Pairs S_Base with a Conditions976 filter: customer, paging, title, mobile, coupon type and
 * status, plus begin and end bounds for both creation time and coupon use time.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S976QueryIssuingCoupon : S_Base
    {
        public Conditions976 conditions { get; set; }
    }

    public class Conditions976
    {
        public string customerId { get; set; }
        public int pageNo { get; set; }


        public int pageSize { get; set; }
        public string title { get; set; }

        public string mobile { get; set; }
        public string couponType { get; set; }

        public string status { get; set; }
        public string createBegin { get; set; }

        public string  createEnd { get; set; }

        public string couponUseTimeBegin { get; set; }

        public string couponUseTimeEnd { get; set; }
        /// <summary>
        /// Apart from the two paging fields, issueType is the only int in this filter.
        /// </summary>
        public int issueType { get; set; }
    }

}
