/*
 * Lists a dealer's seckill activities page by page. The constructor fills Sender from GetSender,
 * the caller sets the filters and paging fields, and ExecutePost posts them and returns one page
 * of R227016SeckillActivityList rows wrapped in R_List.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227016SeckillActivityListApiClient : BaseActivityRestApiClient<S227016SeckillActivityList, R_List< R227016SeckillActivityList>>
    {
        public W227016SeckillActivityListApiClient()
        {
            Sender = GetSender();

        }

        public S227016SeckillActivityList Sender { get; set; }

        protected override string RestApiTag
        {
            get
            {
                return "/api/dealer/227016/v1/findDealerSKActivities";
            }
        }

        
        public override R_Rest_InfoResult<R_List<R227016SeckillActivityList>> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }
    public class S227016SeckillActivityList : S_Base
    {
        /// <summary>
        /// 活动编号
        /// </summary>
        [JsonProperty("activityCode")]
        public string ActivityCode { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 活动状态
        /// </summary>
        [JsonProperty("activityStatus")]
        public string ActivityStatus { get; set; }


        /// <summary>
        /// Time filters are plain strings; no format is checked here.
        /// </summary>
        [JsonProperty("endTime")]
        public string EndTime { get; set; }
        
        /// <summary>
        /// An int, so it is 0 when not set; set PageNo and PageSize explicitly rather than relying
        /// on the default.
        /// </summary>
        [JsonProperty("pageNo")]
        public int PageNo { get; set; }

        [JsonProperty("pageSize")]
        public int PageSize { get; set; }

        [JsonProperty("startTime")]
        public string StartTime { get; set; }
    }

    public class R227016SeckillActivityList
    {
        /// <summary>
        /// Read as int although the request filter sends activityCode as a string, so a non-numeric
        /// code in the JSON makes deserialization throw.
        /// </summary>
        [JsonProperty("activityCode")]
        public int ActivityCode { get; set; }

        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 1：上线；0：下架
        /// </summary>
        [JsonProperty("activityStatus")]
        public string ActivityStatus { get; set; }

        [JsonProperty("channelType")]
        public string ChannelType { get; set; }

        /// <summary>
        /// Audit stamps and names come back as unparsed strings.
        /// </summary>
        [JsonProperty("created")]
        public string Created { get; set; }

        [JsonProperty("createdName")]
        public string CreatedName { get; set; }

        [JsonProperty("dealerCode")]
        public string DealerCode { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// The activity's int id; the detail and close requests take string ids, so pass
        /// Id.ToString(), e.g. 7 as "7".
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        [JsonProperty("updatedName")]
        public string UpdatedName { get; set; }
    }

}
