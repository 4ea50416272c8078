/*
 * Asks /api/coupons/9901/v1/getTemplateVo for coupon templates by id and reads them back as a List
 * of BradanexCouponTemplate, the same model the 9900 client saves.
 */
using System.Collections.Generic;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W9901getTemplateApiClient : BaseCouponRestApiClient<S9901getTemplate, List<BradanexCouponTemplate>>
    {
        public S9901getTemplate Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9901/v1/getTemplateVo";
        public W9901getTemplateApiClient()
        {            
            Sender = GetSender();
        }    
        public override R_Rest_InfoResult<List<BradanexCouponTemplate>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S9901getTemplate : S_Base
    {
        /// <summary>
        /// The caller fills templateIds before ExecutePost. Nothing else is added to the request.
        /// </summary>
        public List<string> templateIds { get; set; }
    }


    #endregion
}
