/*
 * Sends a whole BradanexCouponTemplate to /api/coupons/9900/v1/savePcCoupons. Two constructors
 * exist. The parameterless one takes Sender from GetSender. The other adopts a caller-built
 * template and fills its common request fields itself before ExecutePost forwards it to PostInfo.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 保存优惠券模板
    /// </summary>
    public class W9900savePcCouponsApiClient : BaseCouponRestApiClient<BradanexCouponTemplate, R9900savePcCoupons>
    {
        public BradanexCouponTemplate Sender { get; set; }
        protected override string RestApiTag => "/api/coupons/9900/v1/savePcCoupons";
        public W9900savePcCouponsApiClient()
        {            
            Sender = GetSender();
        }       
        public W9900savePcCouponsApiClient(BradanexCouponTemplate sendData)
        {
            // The passed object itself becomes Sender and is modified in place. A null argument
            // throws NullReferenceException on the next line.
            Sender = sendData;
            Sender.createdBy = BaseManager.CustomerId;
            Sender.grp = Config.AppGrp;
            Sender.lang = DeviceHelper.OSLanguage;
            Sender.platform = Config.AppPlatform;
            Sender.ver = Config.AppVersion;
            // src is fixed to the literal "default".
            Sender.src = "default";

            Sender.token = BaseManager.Token;
            Sender.did = DeviceHelper.DeviceId;
            Sender.mac = DeviceHelper.MacAddr;
            Sender.imei = DeviceHelper.MacAddr;
        }
        public override R_Rest_InfoResult<R9900savePcCoupons> ExecutePost()
        {          
            return PostInfo(Sender);
        }
    }

    #region 获取

    public class R9900savePcCoupons : R_Base
    {
    }
    #endregion
}
