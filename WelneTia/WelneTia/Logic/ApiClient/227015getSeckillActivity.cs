/*
 * Loads one seckill activity with its product lines. The constructor fills Sender from GetSender,
 * the caller sets id, and ExecutePost posts it; the response becomes an R227015GetSeckillActivity
 * whose List holds one SeckillActivityDetail per product. Every response property takes its key
 * from JsonProperty, so the C# names can differ from the JSON, as SkActivityId does for id.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227015GetSeckillActivityApiClient : BaseActivityRestApiClient<S227015SeckillDeatil, R227015GetSeckillActivity>
    {
        public W227015GetSeckillActivityApiClient()
        {
            Sender = GetSender();

        }

        public S227015SeckillDeatil Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                // string.Format with no arguments returns the text unchanged, so this is a fixed
                // path.
                return string.Format("/api/dealer/227015/v1/lookCrmDealerSkActivity");
            }
        }
        public override R_Rest_InfoResult<R227015GetSeckillActivity> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// Has no JsonProperty, so the key is the property name id as written.
    /// </summary>
    public class S227015SeckillDeatil : S_Base
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }

    }

    /// <summary>
    /// Top-level times, status and channel come back as strings; List is null when the JSON has no
    /// list key, so check it before looping.
    /// </summary>
    public class R227015GetSeckillActivity
    {
        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 1：上线；0：下架
        /// </summary>
        [JsonProperty("activityStatus")]
        public string ActivityStatus { get; set; }

        /// <summary>
        /// 推送渠道 1：门店轻喧嚣
        /// </summary>
        [JsonProperty("channelType")]
        public string ChannelType { get; set; }

        [JsonProperty("dealerName")]
        public string DealerName { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// 详情列表
        /// </summary>
        [JsonProperty("list")]
        public SeckillActivityDetail[] List { get; set; }

        /// <summary>
        /// Kept as the raw string; no date format is enforced here.
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 抢购活动ID
        /// </summary>
        [JsonProperty("id")]
        public string SkActivityId { get; set; }
    }

    /// <summary>
    /// Stock, limit, activity id and store count are ints, while prices and dates stay strings.
    /// </summary>
    public class SeckillActivityDetail
    {
        /// <summary>
        /// 截止日期
        /// </summary>
        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        [JsonProperty("prodId")]
        public string ProdId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("prodName")]
        public string ProdName { get; set; }

        /// <summary>
        /// 商品库存
        /// </summary>
        [JsonProperty("prodSkNum")]
        public int ProdSkNum { get; set; }

        /// <summary>
        /// 活动商品门市价
        /// </summary>
        [JsonProperty("prodSkOriginalPrice")]
        public string ProdSkOriginalPrice { get; set; }

        /// <summary>
        /// Sale price, a string like the original price; parse both before comparing, since as text
        /// "9.9" sorts after "12".
        /// </summary>
        [JsonProperty("prodSkPrice")]
        public string ProdSkPrice { get; set; }

        /// <summary>
        /// 商品限购
        /// </summary>
        [JsonProperty("prodSkTotal")]
        public int ProdSkTotal { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        [JsonProperty("prodSku")]
        public string ProdSku { get; set; }

        /// <summary>
        /// 抢购活动ID
        /// </summary>
        [JsonProperty("skActivityId")]
        public int SkActivityId { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// Read as int and 0 when missing; the save request's product row has a storeNum under the
        /// same key.
        /// </summary>
        [JsonProperty("storeNum")]
        public int StoreNum { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }
    }
}
