/*
 * REST client for the prize-voucher call. The constructor fills store from GetSender, and store is
 * public so its activityId, storeCode and type can be set before ExecutePost posts it to the path
 * in RestApiTag. Receipt7015 has no members, so no typed fields are filled from the response.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 订货会门店兑奖凭证
    /// </summary>
    public class W7015ApiClient : BaseOrderRestApiClient<S7015PayVoucher, Receipt7015>
    {
        public W7015ApiClient()
        {
            store = GetSender();
        }

        public S7015PayVoucher store { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/order/7015/v1/getPayVoucher"; }
        }

        public override R_Rest_InfoResult<Receipt7015> ExecutePost()
        {
            return PostInfo(store);
        }
    }

    public class S7015PayVoucher : S_Base
    {
        //活动id
        public string activityId { get; set; }

        //门店编码
        public string storeCode { get; set; }

        //凭证类型
        public int type { get; set; }
    }

    /// <summary>
    /// 兑奖凭证
    /// </summary>
    public class Receipt7015
    {
    }
}
