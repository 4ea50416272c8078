/*
 * Checks products against a seckill channel: the constructor fills Sender from GetSender, the
 * caller sets channelId and prodIds, and ExecutePost posts them, getting back only an untyped
 * object result.
 */
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W227014CheckSeckillProdApiClient : BaseActivityRestApiClient<S227014CheckSeckillProd, object>
    {
       public W227014CheckSeckillProdApiClient()
        {
            Sender = GetSender();

        }
        public S227014CheckSeckillProd Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/dealer/227014/v1/checkSkProd";
            }
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// The lower-case properties carry no JsonProperty mapping, so their names as written have to
    /// match the wire keys.
    /// </summary>
    public class S227014CheckSeckillProd:S_Base
    {
        public string channelId { get; set; }

        public string[] prodIds { get; set; }
    }
}
