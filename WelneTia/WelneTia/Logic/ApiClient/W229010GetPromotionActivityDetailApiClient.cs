/*
 * Posts the activity-detail request through the activity base client, whose POST URL always
 * contains api-activity, and returns R229010GetPromotionActivityDetail. Sender.activityId must be
 * set before ExecutePost, because the constructor only creates Sender.
 */
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W229010GetPromotionActivityDetailApiClient : BaseActivityRestApiClient<S229010GetPromotionActivityDetail, R229010GetPromotionActivityDetail>
    {
        public S229010GetPromotionActivityDetail Sender { get; set; }

        protected override string RestApiTag => "/api/dealer/229010/v1/getPromotionActivityDetail";

        public W229010GetPromotionActivityDetailApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R229010GetPromotionActivityDetail> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
