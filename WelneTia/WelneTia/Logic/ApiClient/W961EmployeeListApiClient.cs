/*
 * Queries the employee list under tag 961 using the public Conditions object, with the current
 * dealer forced into it and IsEffectiveCod sent alongside.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W961EmployeeListApiClient : BaseApiClient<S961EmployeeList, R961QueryEmployeeList>
    {
        protected override short ApiTag
        {
            get { return 961; }
        }
        //查询参数
        public Conditions961 Conditions = new Conditions961();
        //离职员工
        public string IsEffectiveCod { get; set; }

        public override QuavoTor.Model.Contract.R_InfoResult<R961QueryEmployeeList> Execute()
        {
            S961EmployeeList sender = this.GetSender();
            // Any dealerId the caller set is overwritten here, and the change stays on Conditions
            // after the call.
            this.Conditions.dealerId = BaseManager.DealerId;
            sender.conditions = this.Conditions;
            sender.isEffectiveCod = this.IsEffectiveCod;
            return this.GetInfo(sender);
        }
    }
}
