using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 新增SR合作项目返利接口
    /// /api/sr/11712/v1/modifySRDealerReward
    /// </summary>
    public class W11712ModifySrRewardApiClient : BaseCustomerRestApiClient<S11712ModifySrReward, string>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W11712ModifySrRewardApiClient()
        {
            // The body starts from GetSender() and is filled in by the caller before posting. It
            // has the same fields as the goal-modify request but goes to a different endpoint.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S11712ModifySrReward Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<string> ExecutePost()
        {
            // Reward is sent as a string, so the two-decimal format must be produced by the
            // caller, for example "88.50". Month uses the six-digit form, for example "202001".
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// The reward endpoint differs from 11710's reward-goal endpoint by one path segment, so
        /// the two are easy to swap by mistake.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/sr/11712/v1/modifySRDealerReward"; }
        }
    }

    /// <summary>
    /// /api/sr/11712/v1/modifySRDealerReward接口发送数据类
    /// </summary>
    public class S11712ModifySrReward : S_Base
    {
        /// <summary>
		/// 创建者
		/// </summary>
		[JsonProperty("createBy")]
        public string CreateBy { get; set; }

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
		[JsonProperty("srCustomerId")]
        public int SrCustomerId { get; set; }

        /// <summary>
		/// 更新者
		/// </summary>
		[JsonProperty("updateBy")]
        public string UpdateBy { get; set; }
    }
}
