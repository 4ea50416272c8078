/*
 * Creates or updates a seckill activity together with its products in one post. The constructor
 * fills Sender from GetSender, the caller fills the activity fields and the SkProds array, and
 * ExecutePost posts the whole body, getting back an untyped object result. The nested
 * SeckillActivityProd rows are serialized as part of that same body.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227017SaveOrEditSeckillActivityApiClient : BaseActivityRestApiClient<S227017SaveOrEditSeckillActivity, object>
    {
        public W227017SaveOrEditSeckillActivityApiClient()
        {
            Sender = GetSender();

        }
        public S227017SaveOrEditSeckillActivity Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/dealer/227017/v1/saveOrEditActivity";
            }
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    public class S227017SaveOrEditSeckillActivity : S_Base
    {
        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 是否上线
        /// </summary>
        [JsonProperty("activityStatus")]
        public string ActivityStatus { get; set; }

        /// <summary>
        /// 推送渠道，设置门店轻喧嚣
        /// </summary>
        [JsonProperty("channelId")]
        public string ChannelId { get; set; }

        /// <summary>
        /// 活动ID，空为新增，否则为编辑
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("channelType")]
        public string ChannelType { get; set; }

        [JsonProperty("created")]
        public string Created { get; set; }

        /// <summary>
        /// CreatedBy and UpdatedBy are ints and stay 0 when unset, while their matching times are
        /// strings.
        /// </summary>
        [JsonProperty("createdBy")]
        public int CreatedBy { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// Holds the products of the activity; left null if not assigned.
        /// </summary>
        [JsonProperty("skProds")]
        public SeckillActivityProd[] SkProds { get; set; }


        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        [JsonProperty("updatedBy")]
        public int UpdatedBy { get; set; }
    }

    /// <summary>
    /// One product line of the activity. Its original price is a double, unlike the string in
    /// SeckillActivityDetail, so copying a loaded line needs parsing, e.g. "12.50" to 12.5, while
    /// the sale price copies over as text.
    /// </summary>
    public class SeckillActivityProd
    {
        [JsonProperty("created")]
        public string Created { get; set; }

        [JsonProperty("createdBy")]
        public int CreatedBy { get; set; }

        [JsonProperty("createdName")]
        public string CreatedName { get; set; }

        [JsonProperty("prodId")]
        public string ProdId { get; set; }

        [JsonProperty("prodName")]
        public string ProdName { get; set; }

        /// <summary>
        /// 抢完状态 0抢完 1有库存 不知如何操作次状态，传1
        /// </summary>
        [JsonProperty("prodSkNum")]
        public int ProdSkNum { get; set; }

        [JsonProperty("prodSkOriginalPrice")]
        public double ProdSkOriginalPrice { get; set; }

        [JsonProperty("prodSkPrice")]
        public string ProdSkPrice { get; set; }

        /// <summary>
        /// 商品限购
        /// </summary>
        [JsonProperty("prodSkTotal")]
        public int ProdSkTotal { get; set; }

        [JsonProperty("prodSku")]
        public string ProdSku { get; set; }

        /// <summary>
        /// An int here while the activity's Id in the outer body is a string, so the same id is
        /// carried in two types.
        /// </summary>
        [JsonProperty("skActivityId")]
        public int SkActivityId { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        [JsonProperty("updatedBy")]
        public int UpdatedBy { get; set; }

        [JsonProperty("updatedName")]
        public string UpdatedName { get; set; }

        /// <summary>
        /// Has no JsonProperty, so its key is the name storeNum as written, the same key the detail
        /// response uses.
        /// </summary>
        public int storeNum { get; set; }

    }
}
