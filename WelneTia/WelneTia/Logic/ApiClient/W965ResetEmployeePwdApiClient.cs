/*
 * Sends a tag-965 employee password reset from Conditions, filling in the current customer id as a
 * number.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W965ResetEmployeePwdApiClient : BaseApiClient<S965ResetEmployeePwd, R965ResetEmployeePwd>
    {
        protected override short ApiTag
        {
            get { return 965; }
        }
        //查询参数
        public Conditions965 Conditions = new Conditions965();

        public override QuavoTor.Model.Contract.R_InfoResult<R965ResetEmployeePwd> Execute()
        {
            S965ResetEmployeePwd sender = this.GetSender();
            // int.Parse throws if BaseManager.CustomerId is null or not a whole number, for
            // example "12a".
            this.Conditions.customerId = int.Parse(BaseManager.CustomerId);
            sender.conditions = this.Conditions;
            return this.GetInfo(sender);
        }
    }
}
