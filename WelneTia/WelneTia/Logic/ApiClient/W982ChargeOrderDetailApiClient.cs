/*
 * Queries order service bills under API tag 982. Execute writes BaseManager.DealerId into the
 * Conditions field, then attaches it to the request and calls GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W982ChargeOrderDetailApiClient : BaseApiClient<S982OrderServiceBills, R982OrderServiceBills>
    {
        public Conditions982 Conditions = new Conditions982();

        protected override short ApiTag => 982;

        public override R_InfoResult<R982OrderServiceBills> Execute()
        {
            var result = GetSender();
            // Set on the field before the request is built, so it overwrites any dealerId the
            // caller gave.
            Conditions.dealerId = BaseManager.DealerId;

            result.conditions = Conditions;
            return GetInfo(result);
        }
    }
}
