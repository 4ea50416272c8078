/*
 * Defines the JSON shapes of custom IM message payloads: a base object carrying a "type" string,
 * and one subclass per kind that adds a "data" object. Each subclass creates its data object on
 * construction, so a newly built message has a non-null Data until it is reassigned. The type
 * string is not set here and stays null unless a caller fills it in.
 */
using Newtonsoft.Json;
using System;
using QuavoTor.Model;

namespace QuavoTor.Module.IM {
    public class CustomMessae {
        [JsonProperty("type")]
        /// order:订单
        /// emoji:表情
        /// prod:商品
        /// coupon:卡券
        public string Type { get; set; }
    }
    public class CustomOrder : CustomMessae{
        [JsonProperty("data")]
        public OrderData Data { get; set; } = new OrderData();
    }
    public class CustomEmoji : CustomMessae{
        [JsonProperty("data")]
        public EmojiData Data { get; set; } = new EmojiData();
    }
    public class CustomProd : CustomMessae{
        [JsonProperty("data")]
        public ProdData Data { get; set; } = new ProdData();
    }
    public class CustomCoupon : CustomMessae{
        [JsonProperty("data")]
        public CouponData Data { get; set; } = new CouponData();
    }

    public class CouponData{
        [JsonProperty("memo")]
        public string Memo { get; set; }
        [JsonProperty("redPackageId")]
        public string RedPackageId { get; set; }
    }
    /// <summary>
    /// All order figures, including the goods count and the total price, are carried as strings, so
    /// a caller has to parse them before doing any arithmetic.
    /// </summary>
    public class OrderData{
        /// <summary>
        /// 商品数量
        /// </summary>
        [JsonProperty("goodsCount")]
        public string GoodsCount { get; set; }
        /// <summary>
        /// 商品种类
        /// </summary>
        [JsonProperty("goodsTypes")]
        public string GoodsTypes { get; set; }
        /// <summary>
        /// 订单总价
        /// </summary>
        [JsonProperty("totalPrice")]
        public string TotalPrice { get; set; }
        /// <summary>
        /// 订单Id
        /// </summary>
        [JsonProperty("orderId")]
        public string OrderId { get; set; }
        /// <summary>
        /// 商品图片
        /// </summary>
        [JsonProperty("imageArr")]
        public string[] ImageArr { get; set; }
    }
    public class EmojiData{
        [JsonProperty("catalog")]
        public string Catalog { get; set; }
        [JsonProperty("chartlet")]
        public string Chartlet { get; set; }
    }
    /// <summary>
    /// Price is a string, like the order figures, so it is carried exactly as received and not
    /// formatted here.
    /// </summary>
    public class ProdData{
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("price")]
        public string Price { get; set; }
        [JsonProperty("imageURL")]
        public string ImageURL { get; set; }
    }
}
