/*
 * Carries one order row with its delivery and coupon details and no logic. shouldAmount is a
 * double, while every other field, dates included, is a string.
 */
namespace WelneTia.Model.Contract
{
    public class List903
    {
        public string couponTitle { get; set; }
        public string deliverContact { get; set; }
        public string deliverMan { get; set; }
        public string deliverTel { get; set; }
        public string endDate { get; set; }
        public string orderDate { get; set; }
        public string orderId { get; set; }
        public string orderNo { get; set; }
        public string period { get; set; }
        public string salerPoiName { get; set; }
        public double shouldAmount { get; set; }
        public string srName { get; set; }
    }
}
