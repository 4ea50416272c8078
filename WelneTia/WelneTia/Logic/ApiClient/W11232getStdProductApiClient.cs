/*
 * Wraps /api/dealer/11232/v1/getStdProduct. The constructor takes an S11232getStdProduct from
 * GetSender, the caller fills the filters, and ExecutePost passes Sender unchanged to PostInfo.
 * Customer and dealer ids come from property initializers, not from ExecutePost.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
   public class W11232getStdProductApiClient : BaseCustomerRestApiClient<S11232getStdProduct,R11232getStdProduct>
    {
        public S11232getStdProduct Sender { get; set; }
        protected override string RestApiTag => "/api/dealer/11232/v1/getStdProduct";
        public W11232getStdProductApiClient()
        {
            Sender = GetSender();
        }
        
        public override R_Rest_InfoResult<R11232getStdProduct> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S11232getStdProduct : S_Base
    {
        public string isSale { get; set; }

        public string priceType { get; set; }

        public string storeType { get; set; }

        /// <summary>
        /// The initializer reads BaseManager.CustomerId when the object is constructed. An instance
        /// built before the customer changes keeps the old id.
        /// </summary>
        public string userId{ get; set; } = BaseManager.CustomerId;

        public CrmStdProductPcCondition conditions { get; set; }

    }

    public class CrmStdProductPcCondition 
    {
        public string brandCode { get; set; }

        /// <summary>
        /// Like userId, this is filled from BaseManager.DealerId once, when the condition object is
        /// created.
        /// </summary>
        public string dealerId { get; set; } = BaseManager.DealerId;

        public string ids { get; set; }

        public string issale { get; set; }

        public string ownerType { get; set; }

        public string pricetypeId { get; set; }

        public string prodIds { get; set; }
    }
    #endregion
    #region 获取

    public class R11232getStdProduct
    {

        /// <summary>
        /// The reply class declares only this one field.
        /// </summary>
        public string type { get; set; }
    }



    #endregion
}
