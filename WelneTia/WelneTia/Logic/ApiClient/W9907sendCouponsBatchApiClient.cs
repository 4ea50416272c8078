/*
 * Posts a batch send to /api/coupons/9907/v1/sendCouponsBatch. The request names templates,
 * recipients by customer id and by phone, a time window and a count. The reply is typed as object,
 * so callers get no typed fields back.
 */
using System.Collections.Generic;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W9907sendCouponsBatchApiClient : BaseCouponRestApiClient<S9907sendCouponsBatch, object>
    {
        public S9907sendCouponsBatch Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9907/v1/sendCouponsBatch";
        public W9907sendCouponsBatchApiClient()
        {            
            Sender = GetSender();
        }        
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S9907sendCouponsBatch : S_Base
    {
        public int count { get; set; }

        public List<string> customerIds { get; set; }

        public string endTime { get; set; }

        public string opUser { get; set; }

        public List<string> phone { get; set; }

        /// <summary>
        /// Defaults to 3 on construction. Because it is nullable, a caller can still clear it to
        /// null.
        /// </summary>
        public int? source { get; set; } = 3;

        /// <summary>
        /// count and sendRole are plain ints and stay 0 unless set.
        /// </summary>
        public int sendRole { get; set; }

        public string startTime { get; set; }

        public List<string> templateIds { get; set; }
    }


    #endregion
    #region 获取

    public class R9907sendCouponsBatch: R_Base
    {
    }
    #endregion
}
