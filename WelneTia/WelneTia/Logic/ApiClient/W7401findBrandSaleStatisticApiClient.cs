/*
 * Posts the brand sales-statistic filter through the order base client and returns
 * R7401findBrandSaleStatistic rows in R_List. The constructor only creates Sender, so paging, time
 * range, store and amount bounds come from the caller.
 */
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W7401findBrandSaleStatisticApiClient : BaseOrderRestApiClient<S7401findBrandSaleStatistic, R_List<R7401findBrandSaleStatistic>>
    {
        public S7401findBrandSaleStatistic Sender { get; set; }

        protected override string RestApiTag => "/api/dst/7401/v1/findBrandSaleStatistic";

        public W7401findBrandSaleStatisticApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R7401findBrandSaleStatistic>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
