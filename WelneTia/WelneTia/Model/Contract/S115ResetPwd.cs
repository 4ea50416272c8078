/*
 * Password reset request that pairs a mobile number, a new password, an SMS code and a time value.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S115ResetPwd : S_Base
    {
        public string mobile { get; set; }

        public string newPwd { get; set; }

        public string smsCode { get; set; }

        public string time { get; set; }
    }
}
