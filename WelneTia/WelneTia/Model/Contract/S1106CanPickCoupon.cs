/*
 * Request asking whether a user can pick a red packet.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Has the same two fields as S1104PickCoupon.
    /// </summary>
    public class S1106CanPickCoupon : S_Base
    {
        /// <summary>
        /// 当前用户ID
        /// </summary>
        public string userId { get; set; }

        /// <summary>
        /// 红包ID
        /// </summary>
        public string redPackageId { get; set; }
    }
}
