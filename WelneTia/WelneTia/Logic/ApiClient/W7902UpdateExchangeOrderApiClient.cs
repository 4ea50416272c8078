using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 新增/编辑换货单 保存换货单
    /// /api/returns/7902/v1/saveOrModifyReturns
    /// </summary>
    public class W7902UpdateExchangeOrderApiClient : BaseOrderRestApiClient<S_UpdateExchangeOrder, object>
    {
        /// <summary>
        /// The body starts from GetSender() when this client is constructed.
        /// </summary>
        public S_UpdateExchangeOrder Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W7902UpdateExchangeOrderApiClient()
        {
            // Leaving ReturnsId empty creates a new order, while a value edits that order.
            // SaveType "add" fills in every product of the chosen store and brand, and "save"
            // stores the submitted list.
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/returns/7902/v1/saveOrModifyReturns"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            // Each product is sent as a prodId with a count, and the response is not typed.
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// JsonProperty sets the names that the server reads.
    /// </summary>
    public class S_UpdateExchangeOrder : S_Base
    {
        /// <summary>
        /// 换货产品列表
        /// </summary>
        [JsonProperty("productList")]
        public S7902Product[] ProductList { get; set; }

        /// <summary>
        /// 为空时新增换货单
        /// 存在时为编辑修改换货单
        /// </summary>
        [JsonProperty("returnsId")]
        public string ReturnsId { get; set; }

        /// <summary>
        /// save 直接保存提交的数据
        /// add 此动作将会把按钮点击的门店和经销商品牌下面的产品全部填入换货单中
        /// </summary>
        [JsonProperty("saveType")]
        public string SaveType { get; set; }

        /// <summary>
        /// 门店号
        /// </summary>
        [JsonProperty("storeCode")]
        public string StoreCode { get; set; }
    }
    /// <summary>
    /// 换货产品信息
    /// </summary>
    public class S7902Product
    {
        /// <summary>
        /// 产品数量
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        /// <summary>
        /// 产品Id
        /// </summary>
        [JsonProperty("prodId")]
        public string ProdId { get; set; }
    }
}
