/*
 * Removes a combined product. The constructor creates an S67005DelCombinProd and fills its
 * Operator from BaseManager.CurrentUserStoreName, the caller sets prodId, and ExecutePost posts it
 * to the remove path with an untyped object reply.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class W67005DelCombinProdApiClient : BaseBradanexProductRestApiClient<S67005DelCombinProd, object>
    {
        public W67005DelCombinProdApiClient()
        {
            Sender = GetSender();
            Sender.Operator = BaseManager.CurrentUserStoreName;
        }
        public S67005DelCombinProd Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/product/67005/v1/combinproduct/remove";
            }
        }
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return base.PostInfo(Sender);
        }

    }
    /// <summary>
    /// prodId has no JsonProperty attribute, so its key is its own name; Operator is mapped to
    /// "operator" explicitly.
    /// </summary>
    public class S67005DelCombinProd : S_Base
    {
        public string prodId { get; set; }
        [JsonProperty("operator")]
        public string Operator { get; set; }
    }
}
