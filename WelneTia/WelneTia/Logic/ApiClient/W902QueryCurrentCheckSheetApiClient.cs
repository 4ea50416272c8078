/*
 * Queries the current check sheet under API tag 902. Callers fill Conditions, and Execute puts it
 * on the request, then sets customerId and dealerId from BaseManager before GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W902QueryCurrentCheckSheetApiClient : BaseApiClient<S902QueryCurrentCheckSheet, R902QueryCurrentCheckSheet>
    {
        protected override short ApiTag => 902;

        public Conditions902 Conditions = new Conditions902();

        public override R_InfoResult<R902QueryCurrentCheckSheet> Execute()
        {
            var result = GetSender();
            result.conditions = Conditions;

            // These run after the caller's values, so any customerId or dealerId set on Conditions
            // is replaced.
            result.conditions.customerId = BaseManager.CustomerId;
            result.conditions.dealerId = BaseManager.DealerId;
            return GetInfo(result);
        }
    }
}
