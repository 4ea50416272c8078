/*
 * Builds the request for API tag 1001 and returns the typed result of GetInfo. The dealer id kept
 * by BaseManager is copied into poiCode before the request is sent.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1001BillingManagerApiClient : BaseApiClient<S1001BillingManger, R1001BillingManager>
    {
        protected override short ApiTag => 1001;
        public override R_InfoResult<R1001BillingManager> Execute()
        {
            var result = GetSender();

            result.poiCode = BaseManager.DealerId;

            return GetInfo(result);
        }
    }
}
