/*
 * Saves a coupon receive setup through a REST post. The client derives from
 * BaseActivityRestApiClient, while the transfer and order clients derive from
 * BaseDealerRestApiClient. The constructor creates Sender with GetSender. The caller fills the
 * coupon fields, and ExecutePost posts Sender.
 */
using System;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class W227001SaveRepertoryCouponApiClient : BaseActivityRestApiClient<S227001RepertoryCoupon, Object>
    {
        public W227001SaveRepertoryCouponApiClient()
        {
            Sender = GetSender();
        }

        public S227001RepertoryCoupon Sender { get; set; }

        protected override string RestApiTag => "/api/dealer/227001/v1/saveReceiveCouponConfig";

        public override R_Rest_InfoResult<Object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    /// <summary>
    /// PascalCase properties, each mapped by a JsonProperty attribute to the camelCase key
    /// Newtonsoft.Json writes.
    /// </summary>
    public class S227001RepertoryCoupon : S_Base
    {
        [JsonProperty("couponEndDate")]
        public string CouponEndDate { get; set; }

        [JsonProperty("couponId")]
        public string CouponId { get; set; }

        [JsonProperty("couponStartDate")]
        public string CouponStartDate { get; set; }

        /// <summary>
        /// Counts, valid days and dates are all strings, so the caller must format them; nothing
        /// here parses or checks them.
        /// </summary>
        [JsonProperty("couponTotalNum")]
        public string CouponTotalNum { get; set; }

        [JsonProperty("couponValidDays")]
        public string CouponValidDays { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        [JsonProperty("storeReceiveNum")]
        public string StoreReceiveNum { get; set; }
    }
}
