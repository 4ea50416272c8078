/*
 * Sends request 113 with a verify type, mobile number and SMS type; callers set the three
 * properties first, and Execute copies them into the sender from GetSender.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W113GetAuthentiCodeApiClient : BaseApiClient<S113Authenticode, object>
    {
        public string VerifyType { get; set; }

        public string PhoneNum { get; set; }

        public string SmsType { get; set; }

        protected override short ApiTag
        {
            get { return 113; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            // Token is cleared so the request goes out without one, whatever GetSender put there.
            sender.token = null;
            sender.verifyType = VerifyType;
            sender.mobile = PhoneNum;
            sender.smsType = SmsType;

            return GetInfo(sender);
        }

    }
}
