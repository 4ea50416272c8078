using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 获取SR客户列表接口
    /// /api/srmanage/11801/v1/findSrList
    /// </summary>
    public class W11801SrListApiClient : BaseCustomerRestApiClient<S11801SrList, R11801Sr[]>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W11801SrListApiClient()
        {
            // The body starts from GetSender(). relatedDealer and relationStatus have no
            // JsonProperty, so they serialise under their own lowercase names.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S11801SrList Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R11801Sr[]> ExecutePost()
        {
            // The result is a plain array rather than R_List, so this list has no paging wrapper.
            // BusCustomerId from each item is the value that 11802 expects.
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// This list is the source for the permission editing done through 11802. Its canEditPrice
        /// and canEditQuantity flags use "Y" or "N".
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/srmanage/11801/v1/findSrList"; }
        }
    }

    /// <summary>
    /// /api/srmanage/11801/v1/findSrList接口发送数据类
    /// </summary>
    public class S11801SrList : S_Base
    {
        /// <summary>
		/// 商家名称
		/// </summary>
		[JsonProperty("busName")]
        public string BusName { get; set; }

        /// <summary>
		/// 是否可编辑售价:Y:是，N:否
		/// </summary>
		[JsonProperty("canEditPrice")]
        public string CanEditPrice { get; set; }

        /// <summary>
		/// 	是否可编辑台量:Y:是，N:否
		/// </summary>
		[JsonProperty("canEditQuantity")]
        public string CanEditQuantity { get; set; }

        /// <summary>
		/// 手机号
		/// </summary>
		[JsonProperty("mobile")]
        public string Mobile { get; set; }

        /// <summary>
		/// 关联的经销商：空是未选中，非空是选中
		/// </summary>
		public string relatedDealer { get; set; }

        /// <summary>
		/// Y:启用
		/// </summary>
		public string relationStatus { get; set; }
    }

    /// <summary>
    /// /api/srmanage/11801/v1/findSrList接口返回存储体类
    /// </summary>
    public class R11801Sr
    {
        /// <summary>
		/// msa_customer_id
		/// </summary>
        public string busId { get; set; }
		/// <summary>
		/// 商家名称
		/// </summary>
		[JsonProperty("busName")]
        public string BusName { get; set; }

        /// <summary>
		/// 状态：10产品目标商家 20 SR申请中 30 HX审核通过 40 HX审核拒绝 99 其他状态
		/// </summary>
		[JsonProperty("busStatus")]
        public string BusStatus { get; set; }

        /// <summary>
		/// 是否可编辑售价:Y:是，N:否
		/// </summary>
		[JsonProperty("canEditPrice")]
        public string CanEditPrice { get; set; }

        /// <summary>
		/// 	是否可编辑台量:Y:是，N:否
		/// </summary>
		[JsonProperty("canEditQuantity")]
        public string CanEditQuantity { get; set; }

        /// <summary>
        /// 客户最近的登录时间
        /// </summary>
        [JsonProperty("custLastLoginTime")]
        public string CustLastLoginTime { get; set; }

        /// <summary>
        /// SR客户ID
        /// </summary>
        [JsonProperty("busCustomerId")]
        public string BusCustomerId { get; set; }

        /// <summary>
		/// 客户失效原因
		/// </summary>
		[JsonProperty("invalidReason")]
        public string InvalidReason { get; set; }

        /// <summary>
		/// 手机号
		/// </summary>
		[JsonProperty("mobile")]
        public string Mobile { get; set; }

        /// <summary>
		/// SR目标备注
		/// </summary>
		[JsonProperty("remarkGoal")]
        public string RemarkGoal { get; set; }

        /// <summary>
		/// SR进度备注
		/// </summary>
		[JsonProperty("remarkSchedule")]
        public string RemarkSchedule { get; set; }

        /// <summary>
		/// 返利（元）
		/// </summary>
		[JsonProperty("reward")]
        public string Reward { get; set; }

        /// <summary>
		/// 目标返利（元）
		/// </summary>
		[JsonProperty("rewardGoal")]
        public string RewardGoal { get; set; }

        /// <summary>
		/// 比例
		/// </summary>
		[JsonProperty("sharePercent")]
        public string SharePercent { get; set; }

        /// <summary>
		/// 比例/金额共享 状态:PERCENT_ING-比例审核中，PERCENT-已设置比例，AMOUNT_ING-金额审核中，AMOUNT-已设置金额
		/// </summary>
		[JsonProperty("shareStatus")]
        public string ShareStatus { get; set; }

        /// <summary>
		/// 共享方式 ：PERCENT-比例，AMOUNT-金额
		/// </summary>
		[JsonProperty("shareType")]
        public string ShareType { get; set; }

        /// <summary>
		/// 签约时与biz_dealer关联的poi_code
		/// </summary>
		[JsonProperty("busPoiCode")]
        public string BusPoiCode { get; set; }

        /// <summary>
		/// Y:启用
		/// </summary>
		[JsonProperty("relationStatus")]
        public string RelationStatus { get; set; }
    }
}
