/*
 * Pairs S_Base with a Condition977 block that holds dealer, customer, title and coupon type
 * filters, with pageNo and pageSize for paging.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S977GetCouponOverview : S_Base
    {
        public Condition977 conditions { get; set; }
    }

    public class Condition977
    {
        public string dealerId { get; set; }
        public string customerId { get; set; }
        public string title { get; set; }


        public string  couponType { get; set; }

        public int pageNo { get; set; }
        public int pageSize { get; set; }
    }

}
