/*
 * Posts the single sale-statistic filter through the order base client and returns one
 * R7403findSingleSaleStatistic with rows and totals. The constructor only creates Sender, so
 * paging and filters come from the caller.
 */
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W7403findSingleSaleStatisticApiClient : BaseOrderRestApiClient<S7403findSingleSaleStatistic, R7403findSingleSaleStatistic>
    {
        public S7403findSingleSaleStatistic Sender { get; set; }

        protected override string RestApiTag => "/api/dst/7403/v1/findSingleSaleStatistic";

        public W7403findSingleSaleStatisticApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R7403findSingleSaleStatistic> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
