using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Creates a red envelope from a coupon. The amount and dates are sent as text, with dates in
    /// the yyyy-MM-dd form shown on the fields. No check here ensures that startTime is not after
    /// endTime or that amount is numeric.
    /// </summary>
    public class S1103CreateRedPackage : S_Base
    {
        /// <summary>
        /// 用户id
        /// </summary>
        public string userId { get; set; }

        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string couponId { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public string amount { get; set; }

        /// <summary>
        /// 开始时间 "2013-12-11"
        /// </summary>
        public string startTime { get; set; }

        /// <summary>
        /// 结束时间 "2013-12-11"
        /// </summary>
        public string endTime { get; set; }
    
        /// <summary>
        /// 店铺ID
        /// </summary>
        public string teamId { get; set; }
    }
}
