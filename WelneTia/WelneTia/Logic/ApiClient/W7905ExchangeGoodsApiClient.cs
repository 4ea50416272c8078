using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 获取换货列表
    /// /api/returns/7905/v1/findPCReturnsList
    /// </summary>
    public class W7905ExchangeGoodsApiClient : BaseOrderRestApiClient<S7905ExchangeGoods, R_List<List7905>>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W7905ExchangeGoodsApiClient()
        {
            // The body starts from GetSender(). The filter properties are all lowercase because
            // they have no JsonProperty attribute, so their spellings, including geGreated and
            // leGreated, are the exact JSON names and must not be renamed.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S7905ExchangeGoods Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_List<List7905>> ExecutePost()
        {
            // The result is paged through R_List. pageNo and pageSize default to 0 unless they are
            // set.
            return PostInfo(Sender, "");
        }

        /// <summary>
        /// This endpoint feeds the desktop exchange order list.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/returns/7905/v1/findPCReturnsList"; }
        }
    }

    /// <summary>
    /// The ge and le prefixes pair a lower bound and an upper bound on the confirmed dates and on
    /// the created dates. Each value is sent as a string, in whatever format the caller provides.
    /// </summary>
    public class S7905ExchangeGoods : S_Base
    {
        /// <summary>
        /// 关闭人名
        /// </summary>
        public string closedName { get; set; }
        /// <summary>
        /// 	→项目编号
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 确认人名字
        /// </summary>
        public string confirmedName { get; set; }
        /// <summary>
        /// 	→业务类型
        /// </summary>
        public string createdAc { get; set;}
        /// <summary>
        /// 提交人名字
        /// </summary>
        public string createdName { get; set; }
        /// <summary>
        /// 设备id
        /// </summary>
        public string emulatordid { get; set; }
        /// <summary>
        /// 结束之后的日期
        /// </summary>
        public string geConfirmed { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public string geGreated { get; set; }
        /// <summary>
        /// 纬度
        /// </summary>
        public string lat { get; set; }
        /// <summary>
        /// 开始之前的日期
        /// </summary>
        public string leConfirmed { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public string leGreated { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        public string lon { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int pageNo { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 采集器Id
        /// </summary>
        public string smDid { get; set; }
        /// <summary>
        /// 换货单状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 门店联系人电话
        /// </summary>
        public string storeMobile { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }
        /// <summary>
        /// 修改人名字
        /// </summary>
        public string updatedName { get; set; }
    }

    /// <summary>
    /// /api/returns/7905/v1/findPCReturnsList接口返回存储体类
    /// </summary>
    public class List7905
    {
        /// <summary>
		/// 品牌数量
		/// </summary>
        public string brandCount { get; set; }

        /// <summary>
		/// 关闭时间
		/// </summary>
        public string closed { get; set; }

        /// <summary>
		/// 关闭人ID
		/// </summary>
        public string closedBy { get; set; }

        /// <summary>
		/// 关闭人名
		/// </summary>
        public string closedName { get; set; }

        /// <summary>
		/// 项目编号
		/// </summary>
        public string code { get; set; }

        /// <summary>
		/// 确认时间
		/// </summary>
        public string confirmed { get; set; }

        /// <summary>
		/// 确认人ID
		/// </summary>
        public string confirmedBy { get; set; }

        /// <summary>
		/// 确认人名字
		/// </summary>
        public string confirmedName { get; set; }

        /// <summary>
		/// 提交时间
		/// </summary>
        public string created { get; set; }

        /// <summary>
		/// 业务类型
		/// </summary>
        public string createdAc { get; set; }

        /// <summary>
		/// 提交人ID
		/// </summary>
        public string createdBy { get; set; }

        /// <summary>
		/// 提交人名字
		/// </summary>
        public string createdName { get; set; }

        /// <summary>
		/// 经销商联系人电话
		/// </summary>
        public string dealerMobile { get; set; }

        /// <summary>
		/// 经销商名称
		/// </summary>
        public string dealerName { get; set; }


        /// <summary>
        /// 直线距离
        /// </summary>
        public string distance { get; set; }

        /// <summary>
		/// 主键
		/// </summary>
        public string id { get; set; }

        /// <summary>
		/// 纬度
		/// </summary>
        public string latitude { get; set; }

        /// <summary>
		/// 经度
		/// </summary>
        public string longitude { get; set; }

        /// <summary>
		/// 产品数量
		/// </summary>
        public string productCount { get; set; }

        /// <summary>
		/// 产品价格
		/// </summary>
        public string productPrice { get; set; }

        /// <summary>
		/// 退货数量
		/// </summary>
        public string returnCount { get; set; }

        /// <summary>
		/// 门店负责人名称
		/// </summary>
        public string salerName { get; set; }

        /// <summary>
		/// 枚举单据状态
		/// </summary>
        public string status { get; set; }

        /// <summary>
		/// 门店编号
		/// </summary>
        public string storeCode { get; set; }

        /// <summary>
		/// 门店联系人电话
		/// </summary>
        public string storeMobile { get; set; }

        /// <summary>
		/// 门店名称
		/// </summary>
        public string storeName { get; set; }

        /// <summary>
		/// 退货类型
		/// </summary>
        public string type { get; set; }

        /// <summary>
		/// 更新时间
		/// </summary>
        public string updated { get; set; }

        /// <summary>
		/// 修改人ID
		/// </summary>
        public string updatedBy { get; set; }

        /// <summary>
		/// 修改人名字
		/// </summary>
        public string updatedName { get; set; }
    }
}
