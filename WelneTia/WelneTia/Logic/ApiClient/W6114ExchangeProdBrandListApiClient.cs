using System.Collections.Generic;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 获取 门店对应的 品牌切换列表
    /// /api/returnsProduct/6114/v1/findCustomerProdBrandList
    /// </summary>
    public class W6114ExchangeProdBrandListApiClient : BaseBradanexProductRestApiClient<S_ProdBrandList6114, R_ProdBrandList6114>
    {
        /// <summary>
        /// This client uses BaseBradanexProductRestApiClient, the product base class, rather than the
        /// customer base class.
        /// </summary>
        public S_ProdBrandList6114 Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W6114ExchangeProdBrandListApiClient()
        {
            // The body starts from GetSender(). Only storeCode is sent.
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/returnsProduct/6114/v1/findCustomerProdBrandList"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_ProdBrandList6114> ExecutePost()
        {
            // The response types storeCode as an int, while the request sends it as a string. A
            // code that is not numeric would fail to deserialise into the int.
            return PostInfo(Sender, "");
        }
    }

    public class S_ProdBrandList6114 : S_Base
    {
        /// <summary>
        /// 	门店编码
        /// </summary>
        public string storeCode { get;set;}
    }

    /// <summary>
    /// brandList reuses Brand7904, the same type used in the 7904 order detail, so a change to it
    /// affects both.
    /// </summary>
    public class R_ProdBrandList6114 : R_Base
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public int storeCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// 门店联系人电话
        /// </summary>
        public string storeMobile { get; set; }

        /// <summary>
        /// 大客户负责人名称
        /// </summary>
        public string salerName { get; set; }

        /// <summary>
        /// 门店关联的所负责的经销商
        /// </summary>
        public string salerId { get; set; }

        /// <summary>
        /// 门店关联的经销商品牌列表
        /// </summary>
        public IList<Brand7904> brandList { get; set;}
    }
}
