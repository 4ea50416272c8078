/*
 * Sends request 115 to reset a password by mobile and SMS code, stamping a time value and hashing
 * the new password before GetInfo.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W115ResetPwdApiClient : BaseApiClient<S115ResetPwd, R115ResetPwd>
    {
        public string smsCode { get; set; }

        public string newPwd { get; set; }

        public string mobile { get; set; }

        protected override short ApiTag
        {
            get { return 115; }
        }

        public override R_InfoResult<R115ResetPwd> Execute()
        {
            var sender = GetSender();
            sender.token = null;

            // Keeps the first ten characters of the number's text: 1234567890123 gives 1234567890.
            sender.time = QuavoTor.Global.Extension.DateTimeEx.ToUtcTimeLong(System.DateTime.Now).ToString().Substring(0, 10);
            sender.mobile = mobile;
            sender.smsCode = smsCode;
            // Sends the MD5 helper's output, not newPwd itself.
            sender.newPwd = QuavoTor.Common.Utility.MD5.GetMd5String(newPwd);

            return GetInfo(sender);
        }

    }
}
