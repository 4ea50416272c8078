/*
 * Posts the recycle-status change for one activity through the activity base client and returns
 * R229011ModifyPromotionActivityRecycleStatus. The constructor only creates Sender, so the caller
 * sets activityId, isDelete, Operator and operatorName before ExecutePost.
 */
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W229011ModifyPromotionActivityRecycleStatusApiClient : BaseActivityRestApiClient<S229011ModifyPromotionActivityRecycleStatus, R229011ModifyPromotionActivityRecycleStatus>
    {
        public S229011ModifyPromotionActivityRecycleStatus Sender { get; set; }

        protected override string RestApiTag => "/api/dealer/229011/v1/modifyPromotionActivityRecycleStatus";

        public W229011ModifyPromotionActivityRecycleStatusApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R229011ModifyPromotionActivityRecycleStatus> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
