/*
 * Pairs S_Base with a Conditions979 block that holds only a coupon id and a customer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S979GetCouponInfo : S_Base
    {
        public Conditions979 conditions { get; set; }
    }

    public class Conditions979
    {
        public string couponId { get; set; }
        public string customerId { get; set; }
    }

}
