/*
 * Posts opIds and opUser to /api/coupons/9904/v1/undoCouponsBySendIds and gets back an R_Base
 * subclass that adds nothing.
 */
using System.Collections.Generic;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W9904undoCouponsBySendIdsApiClient : BaseCouponRestApiClient<S9904undoCouponsBySendIds, R9904undoCouponsBySendIds>
    {
        public S9904undoCouponsBySendIds Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9904/v1/undoCouponsBySendIds";
        public W9904undoCouponsBySendIdsApiClient()
        {            
            Sender = GetSender();
        }        
        /// <summary>
        /// Sender goes to PostInfo untouched, so opUser stays null unless the caller or GetSender
        /// sets it.
        /// </summary>
        public override R_Rest_InfoResult<R9904undoCouponsBySendIds> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S9904undoCouponsBySendIds : S_Base
    {
        /// <summary>
        /// The client does not check this list for emptiness or duplicates before sending it.
        /// </summary>
        public List<string> opIds { get; set; }

        public string opUser { get; set; }
    }


    #endregion
    #region 获取

    public class R9904undoCouponsBySendIds: R_Base
    {
    }
    #endregion
}
