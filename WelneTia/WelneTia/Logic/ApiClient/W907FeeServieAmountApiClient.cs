/*
 * Queries service fee amounts under API tag 907. Conditions from the caller go on the request, and
 * customerId and dealerId are then set from BaseManager before GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W907FeeServieAmountApiClient : BaseApiClient<S907FeeServieAmount, R907FeeServieAmount>
    {
        public Conditions907 Conditions = new Conditions907();

        protected override short ApiTag => 907;
        public override R_InfoResult<R907FeeServieAmount> Execute()
        {
            var result = GetSender();
            result.conditions = Conditions;

            // These ids replace any customerId or dealerId the caller placed in Conditions.
            result.conditions.customerId = BaseManager.CustomerId;
            result.conditions.dealerId = BaseManager.DealerId;
            return GetInfo(result);
        }
    }
}
