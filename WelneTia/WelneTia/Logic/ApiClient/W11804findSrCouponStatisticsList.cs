/*
 * Wraps /api/srmanage/11804/v1/findSrCouponStatisticsList. It filters by mobile and busName and
 * gets back a list of R11804SrCouponUse rows. ExecutePost forwards Sender as the caller left it
 * and stamps no dealer or customer id.
 */
using System.Collections.Generic;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
   public class W11804findSrCouponStatisticsList : BaseCustomerRestApiClient<S11804SrCouponUse,List<R11804SrCouponUse>>
    {
        public S11804SrCouponUse Sender { get; set; }
        protected override string RestApiTag => "/api/srmanage/11804/v1/findSrCouponStatisticsList";
        public W11804findSrCouponStatisticsList()
        {
            Sender = GetSender();
        }
       
        public override R_Rest_InfoResult<List<R11804SrCouponUse>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    #region 发送
    public class S11804SrCouponUse : S_Base
    {        
        /// <summary>
        /// These two are public fields, not auto-properties like the other request members in this
        /// folder.
        /// </summary>
        public string mobile;//客户编号（账户编号）
        public string busName;//代表姓名
    }


    #endregion
    #region 获取

    public class R11804SrCouponUse
    {

        public string busCustomerId { get; set; }
        public string busId{ get; set; }
        public string busName { get; set; }
        /// <summary>
        /// invalid, receiveCount and surplusCount are integers, unlike the string ids and names
        /// around them.
        /// </summary>
        public int invalid { get; set; }
         public string mobile { get; set; }
         public int receiveCount { get; set; }
        public int surplusCount { get; set; }
    }




    #endregion
}
