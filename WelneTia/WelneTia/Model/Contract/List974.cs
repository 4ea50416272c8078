/*
 * Holds one coupon row: product, type, score, count, price, rule and status, plus two config ids.
 * Every property is a string, so numeric fields such as price and number arrive as text.
 */
namespace WelneTia.Model.Contract
{
    public class List974
    {
        public string productName { get; set; }
        public string couponId { get; set; }
        public string couponType { get; set; }
        public string score { get; set; }
        public string created { get; set; }
        public string number { get; set; }
        public string price { get; set; }
        public string ruleCode { get; set; }
        public string status { get; set; }
        public string title { get; set; }
        public string automateConfigId { get; set; }
        public string receiveCouponConfigId { get; set; }
    }
}
