/*
 * Reads the receive configuration of one coupon. The constructor fills Sender from GetSender, the
 * caller sets CouponId, and ExecutePost posts Sender and returns a result typed with
 * R227003GetRepertoryCoupon, whose JsonProperty attributes name the JSON key behind each property.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227003GetRepertoryCouponApiClient : BaseActivityRestApiClient<S227003GetRepertoryCoupon, R227003GetRepertoryCoupon>
    {
        public W227003GetRepertoryCouponApiClient()
        {
            Sender = GetSender();

        }
        public S227003GetRepertoryCoupon Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/dealer/227006/v1/getReceiveCouponConfig";
            }
        }

        /// <summary>
        /// Sends Sender as it is at call time, so CouponId has to be set before this call.
        /// </summary>
        public override R_Rest_InfoResult<R227003GetRepertoryCoupon> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    public class S227003GetRepertoryCoupon : S_Base
    {
        /// <summary>
        /// 领取优惠券ID
        /// </summary>
        [JsonProperty("couponId")]
        public string CouponId { get; set; }
    }

    /// <summary>
    /// Response payload. Counts, dates and the type and status codes all arrive as strings and must
    /// be parsed before arithmetic or comparison; only CouponId and Id are read as int.
    /// </summary>
    public class R227003GetRepertoryCoupon
    {
        /// <summary>
        /// 优惠券有效期结束时间，固定期限型（非必填）
        /// </summary>
        [JsonProperty("couponEndDate")]
        public string CouponEndDate { get; set; }

        /// <summary>
        /// The request carries the coupon id as a string but the response reads it as an int, so
        /// "42" in the request comes back as 42, and a non-numeric value in the JSON makes
        /// Newtonsoft.Json throw.
        /// </summary>
        [JsonProperty("couponId")]
        public int CouponId { get; set; }

        /// <summary>
        /// 优惠券剩余库存数
        /// </summary>
        [JsonProperty("couponRemnantInventoryNum")]
        public string CouponRemnantInventoryNum { get; set; }

        /// <summary>
        /// 优惠券有效期开始时间固定期限型（非必填）
        /// </summary>
        [JsonProperty("couponStartDate")]
        public string CouponStartDate { get; set; }

        /// <summary>
        /// 优惠券总量
        /// </summary>
        [JsonProperty("couponTotalNum")]
        public string CouponTotalNum { get; set; }

        /// <summary>
        /// 优惠券有效期类型 （0：固定期限型; 1：领到券生效）
        /// </summary>
        [JsonProperty("couponValidDateType")]
        public string CouponValidDateType { get; set; }

        /// <summary>
        /// 优惠券有效天数，按领用日期型(非必填)
        /// </summary>
        [JsonProperty("couponValidDays")]
        public string CouponValidDays { get; set; }

        /// <summary>
        /// 优惠券领取结束时间
        /// </summary>
        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// A separate key from couponId, also read as int; it is 0 when the JSON lacks it.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 优惠券领取开始时间
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// 优惠券领取配置状态（1：生效中 2：已失效 3：已终止。此状态为领取配置状态，和SFA和微商城优惠卷的状态不在公用，融合中只是公用了领取基础优惠券的配置设置）
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// 优惠券单门店领取数(会重复领取同样的优惠卷，原则上一个门店只能领取一个优惠卷)
        /// </summary>
        [JsonProperty("storeReceiveNum")]
        public string StoreReceiveNum { get; set; }
    }
}
