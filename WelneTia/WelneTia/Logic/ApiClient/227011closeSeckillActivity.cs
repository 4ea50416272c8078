/*
 * Closes a seckill activity: the constructor fills Sender from GetSender, the caller sets
 * ActivityId, and ExecutePost posts it to the close endpoint with an untyped object result.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227011CloseSeckillActivityApiClient : BaseActivityRestApiClient<S227011CloseSeckillActivity, object>
    {
        public W227011CloseSeckillActivityApiClient()
        {
            Sender = GetSender();

        }
        public S227011CloseSeckillActivity Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/api/dealer/227011/v1/closeCrmDealerSkActivity"; }
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    public class S227011CloseSeckillActivity : S_Base
    {
        /// <summary>
        /// Sent as a string, so an int Id from the activity list response has to be converted
        /// first, e.g. 15 becomes "15".
        /// </summary>
        [JsonProperty("activityId")]
        public string ActivityId { get; set; }
    }
}
