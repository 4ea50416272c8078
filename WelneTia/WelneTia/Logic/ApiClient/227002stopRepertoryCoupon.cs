/*
 * Stops the receive configuration of one coupon by posting its coupon id to a dealer REST
 * endpoint. The constructor fills Sender from GetSender, the caller sets CouponId, and ExecutePost
 * posts Sender as it stands; the result is typed as object, so there is no typed payload to read
 * beyond the base result.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227002StopRepertoryCouponApiClient : BaseActivityRestApiClient<S227002StopRepertoryCoupon, object>
    {
        public W227002StopRepertoryCouponApiClient()
        {
            Sender = GetSender();

        }
        public S227002StopRepertoryCoupon Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/dealer/227002/v1/stopReceiveCouponConfig";
            }
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    public class S227002StopRepertoryCoupon : S_Base
    {
        /// <summary>
        /// 领取优惠券ID
        /// </summary>
        [JsonProperty("couponId")]
        public string CouponId { get; set; }
    }
}
