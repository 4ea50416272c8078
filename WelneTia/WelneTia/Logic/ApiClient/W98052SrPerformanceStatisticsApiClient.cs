using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 签约客户获取SR业绩统计接口
    /// /hxrcp/api/sfasr/98052/v1/findSrPerformanceStatistics
    /// </summary>
    public class W98052SrPerformanceStatisticsApiClient : BaseSFARestApiClient<S98052PerformanceStatistics, R98052PerformanceStatistics>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W98052SrPerformanceStatisticsApiClient()
        {
            // This client derives from BaseSFARestApiClient rather than the customer client, so
            // the request goes through the SFA base class. The body starts from GetSender().
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S98052PerformanceStatistics Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R98052PerformanceStatistics> ExecutePost()
        {
            // OrderSource picks the detail list: "1" means appointment orders and "2" means direct
            // orders. Month uses the form "202001". Paging fields left at 0 are sent as 0.
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// The tag does not carry the /hxrcp prefix that appears in the summary path, so the full
        /// address depends on how BaseSFARestApiClient builds it. The response holds the
        /// appointment totals and the non-direct totals side by side, and all counts and amounts
        /// are strings. Callers must parse them before doing any arithmetic.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/sfasr/98052/v1/findSrPerformanceStatistics"; }
        }
    }

    /// <summary>
    /// /hxrcp/api/sfasr/98052/v1/findSrPerformanceStatistics接口发送数据类
    /// </summary>
    public class S98052PerformanceStatistics : S_Base
    {
        /// <summary>
		/// 月份：格式以 202001 表示
		/// </summary>
		[JsonProperty("month")]
        public string Month { get; set; }

        /// <summary>
		/// 详情订单来源. 1.预约单 2.直营订单
		/// </summary>
		[JsonProperty("orderSource")]
        public string OrderSource { get; set; }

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
    /// /hxrcp/api/sfasr/98052/v1/findSrPerformanceStatistics接口返回存储体类
    /// </summary>
    public class R98052PerformanceStatistics
    {
        /// <summary>
		/// 直营（否）订单金额
		/// </summary>
		[JsonProperty("commonOrderAmount")]
        public string CommonOrderAmount { get; set; }

        /// <summary>
		/// 直营（否）订单数量
		/// </summary>
		[JsonProperty("commonOrderCount")]
        public string CommonOrderCount { get; set; }

        /// <summary>
		/// 直营（否）订单台量
		/// </summary>
		[JsonProperty("commonOrderQuantity")]
        public string CommonOrderQuantity { get; set; }

        /// <summary>
		/// 已完成订单列表
		/// </summary>
		[JsonProperty("finishOrderDetailVOList")]
        public R_List<R98052SrOrder> FinishOrderDetailVOList { get; set; }

        /// <summary>
		/// 月份：格式以 202001 表示
		/// </summary>
		[JsonProperty("month")]
        public string Month { get; set; }

        /// <summary>
		/// 预约订单金额
		/// </summary>
		[JsonProperty("preOrderAmount")]
        public string PreOrderAmount { get; set; }

        /// <summary>
		/// 预约订单数量
		/// </summary>
		[JsonProperty("preOrderCount")]
        public string PreOrderCount { get; set; }

        /// <summary>
		/// 预约订单台量
		/// </summary>
		[JsonProperty("preOrderQuantity")]
        public string PreOrderQuantity { get; set; }
    }

    /// <summary>
    /// /hxrcp/api/sfasr/98052/v1/findSrPerformanceStatistics接口返回存储体类
    /// </summary>
    public class R98052SrOrder
    {
        /// <summary>
		/// 预约地址
		/// </summary>
		[JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
		/// 优惠券
		/// </summary>
		[JsonProperty("couponTitle")]
        public string CouponTitle { get; set; }

        /// <summary>
		/// 经销商名称
		/// </summary>
		[JsonProperty("dealerName")]
        public string DealerName { get; set; }

        /// <summary>
		/// 配送员
		/// </summary>
		[JsonProperty("deliveryMan")]
        public string DeliveryMan { get; set; }

        /// <summary>
		/// 毛利
		/// </summary>
		[JsonProperty("discount")]
        public string Discount { get; set; }

        /// <summary>
		/// 预约时间
		/// </summary>
		[JsonProperty("orderDate")]
        public string OrderDate { get; set; }

        /// <summary>
		/// 订单完成时间
		/// </summary>
		[JsonProperty("orderEndDate")]
        public string OrderEndDate { get; set; }

        /// <summary>
		/// 订单号
		/// </summary>
		[JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
		/// 详情订单来源
		/// </summary>
		[JsonProperty("orderSource")]
        public string OrderSource { get; set; }

        /// <summary>
		/// 其他费用
		/// </summary>
		[JsonProperty("otherTotal")]
        public string OtherTotal { get; set; }

        /// <summary>
		/// 订单补款
		/// </summary>
		[JsonProperty("payDiscount")]
        public string PayDiscount { get; set; }

        /// <summary>
		/// 支付方式
		/// </summary>
		[JsonProperty("payType")]
        public string PayType { get; set; }

        /// <summary>
		/// 小店名称
		/// </summary>
		[JsonProperty("pstName")]
        public string PstName { get; set; }

        /// <summary>
		/// 配送时间
		/// </summary>
		[JsonProperty("realDeliveryTime")]
        public string RealDeliveryTime { get; set; }

        /// <summary>
		/// 客户手机号
		/// </summary>
		[JsonProperty("shopkeeperMobile")]
        public string ShopkeeperMobile { get; set; }

        /// <summary>
		/// 客户姓名
		/// </summary>
		[JsonProperty("shopkeeperName")]
        public string ShopkeeperName { get; set; }

        /// <summary>
		/// 门店
		/// </summary>
		[JsonProperty("storeCode")]
        public string StoreCode { get; set; }

        /// <summary>
		/// 门店名称
		/// </summary>
		[JsonProperty("storeName")]
        public string StoreName { get; set; }

        /// <summary>
		/// 订金
		/// </summary>
		[JsonProperty("totalMoney")]
        public string TotalMoney { get; set; }

        /// <summary>
		/// SC销售价
		/// </summary>
		[JsonProperty("winSalerPrice")]
        public string WinSalerPrice { get; set; }
    }
}
