/*
 * Fetches billing info for API tag 1003. It takes the request from GetSender, puts
 * BaseManager.DealerId into poiCode and passes it to GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1003BillingInfoApiClient : BaseApiClient<S1003BillingInfo, R1003BillingInfo>
    {
        protected override short ApiTag => 1003;
        public override R_InfoResult<R1003BillingInfo> Execute()
        {
            var result = GetSender();
            result.poiCode = BaseManager.DealerId;
            return GetInfo(result);
        }
    }
}
