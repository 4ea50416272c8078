using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 签约返利目标修改接口
    /// /api/sr/11710/v1/modifySRDealerRewardGoal
    /// </summary>
    public class W11710ModifySrRewardGoalApiClient : BaseCustomerRestApiClient<S11710ModifySrRewardGoal, string>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W11710ModifySrRewardGoalApiClient()
        {
            // The request body is taken from GetSender() so that it starts from whatever S_Base
            // setup the base client provides. Callers then fill in the month, reward and SR
            // customer fields before calling ExecutePost.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S11710ModifySrRewardGoal Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<string> ExecutePost()
        {
            // This posts Sender as it stands, so every field has to be set first. Month uses the
            // six-digit year-month form, for example "202001", and Reward is a string with two
            // decimals, for example "1500.00".
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// This path picks the back-end operation. A wrong path reaches a different endpoint even
        /// though the body still serialises.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/sr/11710/v1/modifySRDealerRewardGoal"; }
        }
    }

    /// <summary>
    /// /api/sr/11710/v1/modifySRDealerRewardGoal接口发送数据类
    /// </summary>
    public class S11710ModifySrRewardGoal : S_Base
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
