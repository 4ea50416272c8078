/*
 * Queries value added service bills under API tag 983. Execute sets dealerId on the Conditions
 * field from BaseManager, puts Conditions on the request and calls GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W983ChargeOrderDetailApiClient : BaseApiClient<S983ValueAddedServiceBills, R983ValueAddedServiceBills>
    {
        public Conditions983 Conditions = new Conditions983();

        protected override short ApiTag => 983;

        public override R_InfoResult<R983ValueAddedServiceBills> Execute()
        {
            var result = GetSender();
            // Only the dealer id is set here; any customer id is left as the caller gave it.
            Conditions.dealerId = BaseManager.DealerId;

            result.conditions = Conditions;
            return GetInfo(result);
        }
    }
}
