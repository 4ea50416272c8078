using System.Collections.Generic;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 查看换货单详情（已保存或已提交）
    /// /api/returns/7904/v1/getReturnsInfo
    /// </summary>
    public class W7904ExchangeOrderApiClient : BaseOrderRestApiClient<S_ExchangeOrder7904, R_ExchangeOrder7904>
    {
        /// <summary>
        /// The body starts from GetSender().
        /// </summary>
        public S_ExchangeOrder7904 Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W7904ExchangeOrderApiClient()
        {
            // getType chooses the detail view: UPDATE, EXCHANGE_UPDATE, DETAIL or EXCHANGE_DETAIL.
            // The caller sets it together with returnsId.
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/returns/7904/v1/getReturnsInfo"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_ExchangeOrder7904> ExecutePost()
        {
            // The result holds both brandList, the modified brands, and returnBrandList, the
            // original brands. In the result, serviceType 1 means exchange and 2 means return.
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// These property names are the JSON names, because nothing here has a JsonProperty attribute.
    /// </summary>
    public class S_ExchangeOrder7904 : S_Base
    {
        /// <summary>
        /// 操作类型：
        /// UPDATE=用于表单编辑详情
        /// EXCHANGE_UPDATE=用于表单申请详情
        /// DETAIL=用于详情查看修改
        /// EXCHANGE_DETAIL=用于提交细节查看
        /// </summary>
        public string getType { get; set; }

        /// <summary>
        /// 换货单Id
        /// </summary>
        public string returnsId { get; set; }
    }

    /// <summary>
    /// /api/returns/7904/v1/getReturnsInfo接口返回存储体类
    /// </summary>
    public class R_ExchangeOrder7904 : R_Base
    {
        /// <summary>
        /// 退换单稿类型1换货，2退货
        /// </summary>
        public int serviceType { get; set; }

        /// <summary>
        /// 换货单号
        /// </summary>
        public string returnsCode { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeCode { get; set; }

        /// <summary>
		/// 门店名称
		/// </summary>
        public string storeName { get; set; }

        /// <summary>
		/// 门店负责人名称
		/// </summary>
        public string salerName { get; set; }

        /// <summary>
		/// 门店联系人电话
		/// </summary>
        public string storeMobile { get; set; }

        /// <summary>
		/// 换货单修改品牌列表
		/// </summary>
        public List<Brand7904> brandList { get; set; }

        /// <summary>
		/// 换货单原品牌产品信息
		/// </summary>
        public List<ReturnBrandList7904> returnBrandList { get; set; }

        /// <summary>
		/// 提交人名字
		/// </summary>
        public string createdName { get; set; }

        /// <summary>
		/// 提交时间
		/// </summary>
        public string created { get; set; }

        /// <summary>
		/// 修改人名字
		/// </summary>
        public string updatedName { get; set; }

        /// <summary>
		/// 更新时间
		/// </summary>
        public string updated { get; set; }

        /// <summary>
		/// 关闭人名
		/// </summary>
        public string closedName { get; set; }

        /// <summary>
        /// 项目关闭时间
        /// </summary>
        public string closed { get; set; }


        /// <summary>
		/// 确认人名字
		/// </summary>
        public string confirmedName { get; set; }

        /// <summary>
		/// 确认时间
		/// </summary>
        public string confirmed { get; set; }
    }

    /// <summary>
    /// 退单品牌信息
    /// /api/returns/7904/v1/getReturnsInfo接口返回存储体
    /// </summary>
    public class ReturnBrandList7904
    {
        /// <summary>
        /// 经销商品牌编码
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 经销商品牌名称
        /// (非停产状态）
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 经销商品牌产品数量
        /// </summary>
        public int prodCount { get; set; }

        /// <summary>
        /// 退换数量
        /// </summary>
        public int returnsCount { get; set; }

        /// <summary>
        /// 经销商产品列表
        /// （非停产状态）
        /// </summary>
        public List<Product7904> productList { get; set; }
    }
}
