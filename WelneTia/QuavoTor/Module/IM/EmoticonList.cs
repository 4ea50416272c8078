/*
 * Holds emoticon and coupon helper types: a generic wrapper that maps a JSON "list" array onto a
 * typed array, an Emoji entry with an 83 default border width, and the argument bag for sending a
 * coupon or red package, which carries a callback that reports success as a bool.
 */
using Newtonsoft.Json;
using System;
namespace QuavoTor.Module.IM {
    public class EmoticonList<T> where T : class{
        [JsonProperty("list")]
        public T[] list { get; set; }
    }
    public class Emoji {
        public string ID { get; set; }
        public string Tag { get; set; }
        public string File { get; set; }
        public double BorderWidth { get; set; } = 83;
        public EmojiType Type { get; set; }
    }
    public class CouponRedPackageArgs {
        /// <summary>
        /// 团队Id
        /// </summary>
        public string TeamId { get; set; }
        /// <summary>
        /// 会话Id
        /// </summary>
        public string ConversationId { get; set; }
        /// <summary>
        /// 是否是红包
        /// </summary>
        public bool IsTeamRedpackage { get; set; }
        /// <summary>
        /// 红包类型
        /// </summary>
        public string CouponType { get; set; }
        /// <summary>
        /// 备忘录
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 最大额度
        /// </summary>
        public int MaxAmount { get; set; }
        /// <summary>
        /// 红包Id
        /// </summary>
        public string RedPackageId { get; set; }
        /// <summary>
        /// A public field rather than a property, and null until someone assigns it.
        /// </summary>
        public Action<bool> CallbackSendCoupon;
    }
}
