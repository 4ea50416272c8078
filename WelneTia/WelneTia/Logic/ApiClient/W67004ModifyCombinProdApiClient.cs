/*
 * Modifies a combined product. The constructor creates an S_CombinProd with Operator set to
 * BaseManager.CurrentUserStoreName, the caller fills the changed fields and items, and ExecutePost
 * posts it to the modify path with an untyped object reply.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class W67004ModifyCombinProdApiClient : BaseBradanexProductRestApiClient<S_CombinProd, object>
    {
        public W67004ModifyCombinProdApiClient()
        {
            Sender = GetSender();
            Sender.Operator = BaseManager.CurrentUserStoreName;
        }
        public S_CombinProd Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/product/67004/v1/combinproduct/modify";
            }
        }
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
