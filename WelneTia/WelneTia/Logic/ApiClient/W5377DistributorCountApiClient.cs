/*
 * The constructor fills Sender from GetSender, so dealerCode must be set on it before ExecuteGet,
 * which sends it over GET through GetInfo and types the reply as R_DistributorCount.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Fetches pending order counts; the request adds the dealer code to S_Base.
    /// </summary>
    public class W5377DistributorCountApiClient : BaseBratenexRestApiClient<S_DistributorCount, R_DistributorCount>
    {
        public W5377DistributorCountApiClient()
        {
            Sender = GetSender();
        }

        public S_DistributorCount Sender { get; set; }
     

        protected override string RestApiTag => "/bratenex/sku/order/dealer/security/api/5377/v1/sku/order/count";

        public override R_Rest_InfoResult<R_DistributorCount> ExecuteGet()
        {
           return GetInfo(Sender);
        }
    }

    public class S_DistributorCount : QuavoTor.Model.Contract.S_Base
    {
        public string dealerCode { get; set; }
    }

    public class R_DistributorCount
    {
        /// <summary>
        /// Both counts are int, so a key missing from the response reads as 0 rather than failing.
        /// </summary>
        public int inputOrderCount { get; set; }
        public int outputOrderCount { get; set; }
    }
}
