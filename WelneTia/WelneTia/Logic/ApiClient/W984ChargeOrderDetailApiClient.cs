/*
 * Queries charge order check bills under API tag 984. Execute writes BaseManager.DealerId into the
 * Conditions field, attaches it to the request and calls GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W984ChargeOrderDetailApiClient : BaseApiClient<S984ChargeOrderCheckBills, R984ChargeOrderCheckBills>
    {
        public Conditions984 Conditions = new Conditions984();

        protected override short ApiTag => 984;

        public override R_InfoResult<R984ChargeOrderCheckBills> Execute()
        {
            var result = GetSender();
            // This overwrites any dealerId the caller put in Conditions.
            Conditions.dealerId = BaseManager.DealerId;

            result.conditions = Conditions;
            return GetInfo(result);
        }
    }
}
