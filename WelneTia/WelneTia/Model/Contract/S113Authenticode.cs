/*
 * Verification code request that adds mobile, smsType and verifyType strings to S_Base.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{   
    public class S113Authenticode : S_Base
    {
        /// <summary>
        /// 如果是重置密码需要传入手机号
        /// </summary>
        /// <value>The mobile.</value>
        public string mobile { get; set; }


        public string smsType { get; set; }

        public string verifyType { get; set; }
    }
}
