/*
 * Sends an employee update under tag 964 from the public Conditions object after writing the
 * current dealer and customer ids into it.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W964UpdataEmployeeApiClient : BaseApiClient<S964UpdataEmployee, R964UpdataEmployee>
    {
        protected override short ApiTag
        {
            get { return 964; }
        }
        //查询参数
        public Conditions964 Conditions = new Conditions964();

        public override QuavoTor.Model.Contract.R_InfoResult<R964UpdataEmployee> Execute()
        {
            S964UpdataEmployee sender = this.GetSender();
            // Caller-set ids are replaced, and reusing the same client keeps these values on
            // Conditions.
            this.Conditions.dealerId = BaseManager.DealerId;
            this.Conditions.customerId = BaseManager.CustomerId;
            sender.conditions = this.Conditions;
            return this.GetInfo(sender);
        }
    }
}
