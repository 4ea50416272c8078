using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 领取优惠券返回结果集
    /// </summary>
    public class R1104PickCoupon : R_Base
    {
        /// <summary>
        /// 领取结果
        /// </summary>
        public string[] result { get; set; }

        /// <summary>
        /// 服务器返回类型 领取红包返回"1104"
        /// </summary>
        public string type { get; set; }
    }
}
