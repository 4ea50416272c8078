/*
 * Sends request 968 with the base sender type S_Base_With_CustomerInfo exactly as GetSender
 * returns it, and reads the reply as R968RoleMark.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W968RoleMarkQueryApiClient : BaseApiClient<S_Base_With_CustomerInfo, R968RoleMark>
    {
        protected override short ApiTag
        {
            get { return 968; }
        }

        public override R_InfoResult<R968RoleMark> Execute()
        {
            var sender = GetSender();

            return GetInfo(sender);
        }
    }
}
