/*
 * Posts opIds and opUser to /api/coupons/9902/v1/setInvalid. The reply class adds nothing to
 * R_Base.
 */
using System.Collections.Generic;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W9902setInvalidApiClient : BaseCouponRestApiClient<S9902setInvalid, R9902setInvalid>
    {
        public S9902setInvalid Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9902/v1/setInvalid";
        public W9902setInvalidApiClient()
        {            
            Sender = GetSender();
        }        
        public override R_Rest_InfoResult<R9902setInvalid> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S9902setInvalid : S_Base
    {
        /// <summary>
        /// ExecutePost sends opIds and opUser exactly as set. Neither is filled from BaseManager
        /// here, unlike createdBy in the 9900 client.
        /// </summary>
        public List<string> opIds { get; set; }

        public string opUser { get; set; }
    }


    #endregion
    #region 获取

    public class R9902setInvalid: R_Base
    {
    }
    #endregion
}
