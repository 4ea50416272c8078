/*
 * Adds a new combined product. The constructor creates Sender and stamps its Operator with
 * BaseManager.CurrentUserStoreName, the caller fills the product fields and items, and ExecutePost
 * posts it to the add path, reading the reply as an untyped object.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class W67003NewCombinProdApiClient : BaseBradanexProductRestApiClient<S_CombinProd,object>
    {
        public W67003NewCombinProdApiClient()
        {
            Sender = GetSender();
            Sender.Operator = BaseManager.CurrentUserStoreName;
        }
        public S_CombinProd Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/product/67003/v1/combinproduct/add";
            }
        }
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
