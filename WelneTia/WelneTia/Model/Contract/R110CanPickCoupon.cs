using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 检查红包优惠券是否可领取接口返回
    /// </summary>
    public class R110CanPickCoupon : R_Base
    {
        /// <summary>
        /// 服务器返回类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 返回内容
        /// </summary>
        public Content redPackCouponInfo { get; set; }
    }


    /// <summary>
    /// 返回内容
    /// </summary>
    public class Content
    {
        /// <summary>
        /// 操作结果 giveup V x return
        /// </summary>
        public string result { get; set; }
    }
}
