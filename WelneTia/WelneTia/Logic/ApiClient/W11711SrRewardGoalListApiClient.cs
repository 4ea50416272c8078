using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 参与签约返利的经销商获取签约返利目标列表接口
    /// /api/sr/11711/v1/findSRDealerRewardGoalList
    /// </summary>
    public class W11711SrRewardGoalListApiClient : BaseCustomerRestApiClient<S11711SrRewardGoalList, R_List<R11711SrRewardGoal>>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W11711SrRewardGoalListApiClient()
        {
            // The body starts from GetSender(). Platform restricts results to one platform code,
            // and int fields left unset go out as 0.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S11711SrRewardGoalList Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_List<R11711SrRewardGoal>> ExecutePost()
        {
            // PostInfo serialises Sender through its JsonProperty names. The response items use
            // "dealerID" and "srCustomerID" with an uppercase ID, unlike the 11713 response, so
            // the casing here must stay as it is.
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// This is the list endpoint for reward goals. It pairs with 11710, which modifies them.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/sr/11711/v1/findSRDealerRewardGoalList"; }
        }
    }

    /// <summary>
    /// /api/sr/11711/v1/findSRDealerRewardGoalList接口发送数据类
    /// </summary>
    public class S11711SrRewardGoalList : S_Base
    {
        /// <summary>
		/// ID
		/// </summary>
		[JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
		/// ID集合
		/// </summary>
		[JsonProperty("ids")]
        public string[] Ids { get; set; }

        /// <summary>
		/// 月份：格式以 202001 表示
		/// </summary>
		[JsonProperty("month")]
        public string Month { get; set; }

        /// <summary>
		/// 操作者ID
		/// </summary>
		[JsonProperty("operator")]
        public int Operator { get; set; }

        /// <summary>
		/// 权限签名，固定值"HxDealer"
		/// </summary>
		[JsonProperty("operatorAuthorization")]
        public string OperatorAuthorization { get; set; }

        /// <summary>
		/// 操作人名称
		/// </summary>
		[JsonProperty("operatorName")]
        public string OperatorName { get; set; }

        /// <summary>
		/// 页码
		/// </summary>
		[JsonProperty("pageNo")]
        public int PageNo { get; set; }

        /// <summary>
		/// 页大小
		/// </summary>
		[JsonProperty("pageSize")]
        public int PageSize { get; set; }

        /// <summary>
		/// 字典表sr_reward_platform的code，如：JD、AS
		/// </summary>
		[JsonProperty("platform")]
        public string Platform { get; set; }

        /// <summary>
		/// SR客户Id
		/// </summary>
		[JsonProperty("srCustomerId")]
        public int SrCustomerId { get; set; }
    }

    /// <summary>
    /// /api/sr/11711/v1/findSRDealerRewardGoalList接口返回存储体类
    /// </summary>
    public class R11711SrRewardGoal
    {
        /// <summary>
		/// 创建者
		/// </summary>
		[JsonProperty("createBy")]
        public string CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("created")]
        public string Created { get; set; }
		/// <summary>
		/// 经销商ID
		/// </summary>
		[JsonProperty("dealerID")]
        public string DealerID { get; set; }

        /// <summary>
		/// 主键
		/// </summary>
		[JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
		/// 月份：格式以 202001 表示
		/// </summary>
		[JsonProperty("month")]
        public string Month { get; set; }

        /// <summary>
		/// 备注
		/// </summary>
		[JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 返利：保留两位小数
        /// </summary>
        [JsonProperty("reward")]
        public string Reward { get; set; }

        /// <summary>
		/// SR客户Id
		/// </summary>
		[JsonProperty("srCustomerID")]
        public string SrCustomerID { get; set; }

        /// <summary>
		/// 更新者
		/// </summary>
		[JsonProperty("updateBy")]
        public string UpdateBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [JsonProperty("updated")]
        public string Updated { get; set; }
    }
}
