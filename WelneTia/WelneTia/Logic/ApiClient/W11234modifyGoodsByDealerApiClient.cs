/*
 * Wraps /api/dealer/11234/v1/modifyGoodsByDealer, which sends a list of ProdModify entries
 * together with a price type id and a store type. The constructor takes Sender from GetSender, and
 * ExecutePost passes it to PostInfo without adding anything. The caller must set every field
 * first.
 */
using System.Collections.Generic;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W11234modifyGoodsByDealerApiClient : BaseCustomerRestApiClient<S11234modifyGoodsByDealer, R11234modifyGoodsByDealer>
    {
        public S11234modifyGoodsByDealer Sender { get; set; }
        protected override string RestApiTag => "/api/dealer/11234/v1/modifyGoodsByDealer";
        public W11234modifyGoodsByDealerApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R11234modifyGoodsByDealer> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S11234modifyGoodsByDealer : S_Base
    {
        public List<ProdModify> list { get; set; }

        public string pricetypeId { get; set; }

        public string storeType { get; set; }
    }


    #endregion
    #region 获取

    public class R11234modifyGoodsByDealer
    {

        /// <summary>
        /// The reply class declares only this one field.
        /// </summary>
        public string type { get; set; }
    }




    #endregion
}
