/*
 * Request to pick a red packet for a user.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// userId and redPackageId are both strings, with no validation here.
    /// </summary>
    public class S1104PickCoupon : S_Base
    { 
        /// <summary>
        /// 用户id
        /// </summary>
        public string userId { get; set; }

        /// <summary>
        /// 红包ID
        /// </summary>
        public string redPackageId { get; set; }
    }
}
