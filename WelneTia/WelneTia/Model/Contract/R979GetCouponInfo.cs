/*
 * Models a coupon info reply. R979GetCouponInfo wraps one CouponInfo, which holds the coupon's
 * rules, brand, dealer, product scope arrays and audit fields. The types have no behavior.
 */
namespace WelneTia.Model.Contract
{
    public class R979GetCouponInfo
    {
        public CouponInfo couponInfo { get; set; }
        public string type { get; set; }
    }

    public class CouponInfo
    {
        public string giftDesc { get; set; }
        public double maxBonus { get; set; }
        public int bonusConditionType { get; set; }
        public int bonusType { get; set; }
        public string brandCode { get; set; }
        public string brandName { get; set; }
        public string couponConditionType { get; set; }
        public string couponId { get; set; }
        public string couponType { get; set; }
        /// <summary>
        /// A long, unlike the string created fields on other types in this namespace, so mixing
        /// them needs a conversion.
        /// </summary>
        public long created { get; set; }
        public string createdBy { get; set; }
        public string dealerId { get; set; }
        public string detail { get; set; }
        public string memo { get; set; }
        public string poi { get; set; }
        /// <summary>
        /// An int, while maxBonus and score are doubles.
        /// </summary>
        public int price { get; set; }
        public ProductsScope[] productsScope { get; set; }
        public CouponProduct[] products { get; set; }
        public string ruleCode { get; set; }
        public double score { get; set; }
        public string title { get; set; }
        public long updated { get; set; }
        public string updatedBy { get; set; }
    }
}
