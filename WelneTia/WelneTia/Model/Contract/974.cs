/*
 * Pairs S_Base with a Conditions974 block that holds dealer, customer, coupon name and type
 * filters, plus pageNo and pageSize for paging.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S974GetCoupons :S_Base
    {
        public Conditions974 conditions { get; set; }
    }

    public class Conditions974
    {
        public string dealerId { get; set; }
        public string customerId { get; set; }
        public int pageNo { get; set; }
        public string type { get; set; }


        public string couponName { get; set; }
        public int pageSize { get; set; }
    }


}
