/*
 * Posts opIds and opUser to /api/coupons/9903/v1/undoCouponsByTemplateIds. Request and reply have
 * the same shape as in the 9902 and 9904 clients, so only the path tells them apart.
 */
using System.Collections.Generic;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W9903undoCouponsByTemplateIdsApiClient : BaseCouponRestApiClient<S9903undoCouponsByTemplateIds,R9903undoCouponsByTemplateIds>
    {
        public S9903undoCouponsByTemplateIds Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9903/v1/undoCouponsByTemplateIds";
        public W9903undoCouponsByTemplateIdsApiClient()
        {            
            Sender = GetSender();
        }        
        public override R_Rest_InfoResult<R9903undoCouponsByTemplateIds> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S9903undoCouponsByTemplateIds : S_Base
    {
        /// <summary>
        /// This path names template ids, while the 9904 path names send ids for the same field.
        /// </summary>
        public List<string> opIds { get; set; }

        public string opUser { get; set; }
    }


    #endregion
    #region 获取

    public class R9903undoCouponsByTemplateIds: R_Base
    {
    }
    #endregion
}
