/*
 * Fetches employee detail under tag 962 by sending the caller's Conditions object unchanged;
 * unlike the other employee clients, no dealer or customer id is added here.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W962EmployeeDetailApiClient : BaseApiClient<S962EmployeeDetail, object>
    {
        protected override short ApiTag
        {
            get { return 962; }
        }
        //查询参数
        public Conditions962 Conditions = new Conditions962();

        public override QuavoTor.Model.Contract.R_InfoResult<object> Execute()
        {
            S962EmployeeDetail sender = this.GetSender();
            sender.conditions = this.Conditions;
            return this.GetInfo(sender);
        }
    }
}
