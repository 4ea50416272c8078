/*
 * Queries charge order bills under API tag 981. Execute writes BaseManager.DealerId into the
 * Conditions field itself and attaches it to the request, without setting a customer id.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W981ChargeOrderApiClient : BaseApiClient<S981ChargeOrderBills, R981ChargeOrderBills>
    {
        public Conditions981 Conditions = new Conditions981();

        protected override short ApiTag => 981;

        public override R_InfoResult<R981ChargeOrderBills> Execute()
        {
            var result = GetSender();
            // This writes to the Conditions field, so the dealer id stays on it for later calls.
            Conditions.dealerId = BaseManager.DealerId;
            result.conditions = Conditions;

            return GetInfo(result);
        }
    }
}
