/*
 * Pairs S_Base with a Conditions978 block that names a coupon and a gift by id for a dealer and a
 * customer.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S978InvalidateCoupon : S_Base
    {
        public Conditions978 conditions { get; set; }
    }

    public class Conditions978
    {
        public string dealerId { get; set; }
        public string customerId { get; set; }
        public string couponId { get; set; }

        public string giftId { get; set; }
    }

}
