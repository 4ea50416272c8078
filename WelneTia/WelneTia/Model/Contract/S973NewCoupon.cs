/*
 * Coupon creation request: S973NewCoupon wraps a Conditions973. It describes the coupon text, rule
 * and type, price, condition and bonus settings, gift text, brand, and two product arrays.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Contract
{
    public class S973NewCoupon : S_Base
    {
        public Conditions973 conditions { get; set; }
    }
    public class Conditions973
    {
        public string dealerId { get; set; }
        public string dealerName { get; set; }
        public string customerId { get; set; }
        public string title { get; set; }
        public string memo { get; set; }
        public string detail { get; set; }
        public string ruleCode { get; set; }
        public string couponType { get; set; }
        /// <summary>
        /// The nullable numbers let price, bonus and score values be left unset rather than sent as
        /// 0.
        /// </summary>
        public int? price { get; set; }
        public string couponConditionType { get; set; }
        public int? bonusConditionType { get; set; }
        public double? score { get; set; }
        public int? bonusType { get; set; }
        public int? maxBonus { get; set; }
        public string giftDesc { get; set; }
        /// <summary>
        /// Both product arrays stay null until they are assigned.
        /// </summary>
        public CouponProduct[] products { get; set; }
        public string brandCode { get; set; }
        public string brandName { get; set; }
        public ProductsScope[] productsScope { get; set; }
    }
    /// <summary>
    /// One product in scope; type is a plain int and is 0 when not set.
    /// </summary>
    public class ProductsScope
    {
        public string productId { get; set; }
        public int type { get; set; }
        public string prodSku { get; set; }
        public string productName { get; set; }
        public string sku { get; set; }
    }
}
