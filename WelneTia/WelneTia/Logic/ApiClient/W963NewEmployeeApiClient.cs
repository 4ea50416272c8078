/*
 * Submits a new employee under tag 963 from the public Conditions object, stamping the current
 * dealer and customer ids onto it before GetInfo sends it.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{ 
    public class W963NewEmployeeApiClient : BaseApiClient<S963NewEmployee, R963NewEmployee>
    {
        protected override short ApiTag
        {
            get { return 963; }
        }
        //查询参数
        public Conditions963 Conditions = new Conditions963();

        public override QuavoTor.Model.Contract.R_InfoResult<R963NewEmployee> Execute()
        {
            S963NewEmployee sender = this.GetSender();
            // These overwrite any ids the caller set, and they stay on Conditions after the call.
            this.Conditions.dealerId = BaseManager.DealerId;
            this.Conditions.customerId = BaseManager.CustomerId;
            sender.conditions = this.Conditions;
            return this.GetInfo(sender);
        }
    }
}
