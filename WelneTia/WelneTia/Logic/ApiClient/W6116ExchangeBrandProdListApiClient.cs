/*
 * Two clients fetch the exchange products for a store's dealer brand. W6115 posts the store, brand
 * and product name to findCustomerBrandProdList through the product base class and reads a brand
 * with its product list. W6116 inherits all of that and overrides only RestApiTag, so the same
 * request and result types go to findProdInfoByProdName.
 */
using System.Collections.Generic;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 按产品名称获取门店经销商品牌对应的换货产品
    /// /api/returnsProduct/6116/v1/findProdInfoByProdName
    /// </summary>
    public class W6116ExchangeBrandProdListApiClient : W6115ExchangeBrandProdListApiClient
    {
        /// <summary>
        /// Only the path differs here. A W6116 instance still gets its Sender from the inherited
        /// W6115 constructor and posts through the inherited ExecutePost.
        /// </summary>
        protected override string RestApiTag
        {
            get { return "/api/returnsProduct/6116/v1/findProdInfoByProdName"; }
        }

    }
    /// <summary>
    /// 获取门店经销商品牌对应的换货产品
    /// /api/returnsProduct/6115/v1/findCustomerBrandProdList
    /// </summary>
    public class W6115ExchangeBrandProdListApiClient : BaseBradanexProductRestApiClient<S_BrandProdList6115, R_BrandProdList6115>
    {
        public S_BrandProdList6115 Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W6115ExchangeBrandProdListApiClient()
        {
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/returnsProduct/6115/v1/findCustomerBrandProdList"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_BrandProdList6115> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    public class S_BrandProdList6115 : S_Base
    {
        /// <summary>
        /// 	门店编码
        /// </summary>
        public string storeCode { get; set; }

        public string brandCode { get; set; }
        public string brandName { get; set; }

        /// <summary>
        /// Both endpoints receive this same request class, so prodName is sent whichever client is
        /// used.
        /// </summary>
        public string prodName { get; set; }

    }

    public class R_BrandProdList6115 : R_Base
    {
        public string brandCode { get; set; }
        public string brandName { get; set; }
        /// <summary>
        /// 品牌下的产品列表
        /// </summary>
        public IList<Product7904> prodList { get; set; }
    }
}
