using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 经销商获取签约返利明细列表接口
    /// /api/sr/11713/v1/findSRDealerRewardList
    /// </summary>
    public class W11713SrRewardListApiClient : BaseCustomerRestApiClient<S11713SrRewardList, R_List<R11713SrReward>>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W11713SrRewardListApiClient()
        {
            // The query body starts from GetSender(). PageNo and PageSize default to 0, so set
            // them before posting or the paging the server applies is undefined here.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S11713SrRewardList Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_List<R11713SrReward>> ExecutePost()
        {
            // This returns the paged list inside the shared result wrapper, so callers have to
            // check that wrapper before reading the items. Id and SrCustomerId are sent as ints
            // even though the response carries them as strings.
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// Only the path differs from the sibling SR clients. The request and response types below
        /// must keep matching this endpoint's JSON names.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/sr/11713/v1/findSRDealerRewardList"; }
        }
    }

    /// <summary>
    /// /api/sr/11713/v1/findSRDealerRewardList接口发送数据类
    /// </summary>
    public class S11713SrRewardList : S_Base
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
		/// SR客户Id
		/// </summary>
		[JsonProperty("srCustomerId")]
        public int SrCustomerId { get; set; }
    }

    /// <summary>
    /// /api/sr/11713/v1/findSRDealerRewardList接口返回存储体类
    /// </summary>
    public class R11713SrReward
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
		[JsonProperty("dealerId")]
        public string DealerId { get; set; }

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
		[JsonProperty("srCustomerId")]
        public string SrCustomerId { get; set; }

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
