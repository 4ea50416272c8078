/*
 * Posts a single integer, content, to /api/coupons/9905/v1/copyTemplate and reads an R_Base reply
 * that adds nothing.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W9905copyTemplateApiClient : BaseCouponRestApiClient<S9905copyTemplate,R9905copyTemplate>
    {
        public S9905copyTemplate Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9905/v1/copyTemplate";
        public W9905copyTemplateApiClient()
        {            
            Sender = GetSender();
        }        
        /// <summary>
        /// No field is stamped here. The caller sets content after construction and before this
        /// call.
        /// </summary>
        public override R_Rest_InfoResult<R9905copyTemplate> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S9905copyTemplate : S_Base
    {
        /// <summary>
        /// As a non-nullable int, content is 0 unless set.
        /// </summary>
        public int content { get; set; }
    }


    #endregion
    #region 获取

    public class R9905copyTemplate: R_Base
    {
    }
    #endregion
}
