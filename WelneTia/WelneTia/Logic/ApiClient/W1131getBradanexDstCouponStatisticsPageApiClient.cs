/*
 * Posts the paged distributor coupon-statistics query and returns R1131DstStatisticsInfo rows in
 * R_List. Unlike W1124 and W13004, this client sets no paging in its constructor, so pageNo,
 * pageSize, flag and the filters on Sender all come from the caller.
 */
using WelneTia.Logic;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.ApiClient.RestApi;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;


namespace WelneTia.Logic.ApiClient
{
    public class W1131getBradanexDstCouponStatisticsPageApiClient : BaseCustomerRestApiClient<S1131getBradanexDstCouponStatisticsPage, R_List<R1131DstStatisticsInfo>>
    {

        public S1131getBradanexDstCouponStatisticsPage Sender { get; set; }

        protected override string RestApiTag => "/api/dealer/1131/v1/getBradanexDstCouponStatisticsPage";

        public W1131getBradanexDstCouponStatisticsPageApiClient()

        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R1131DstStatisticsInfo>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
