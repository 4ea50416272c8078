/*
 * Sends request 149 with a user mobile number and password, both copied unchanged from the
 * properties, and with the token cleared so none goes with it.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W149VerifyUserApiClient : BaseApiClient<S149VerifyUser, object>
    {
        public string userMobile { get; set; }

        public string pwd { get; set; }

        protected override short ApiTag
        {
            get { return 149; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            sender.token = null;

            sender.userMobile = userMobile;
            sender.pwd = pwd;

            return GetInfo(sender);
        }
    }
}
