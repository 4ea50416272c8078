/*
 * Puts a combined product on the shelf by posting prodId and operator to the shelf path. Unlike
 * the add, modify and remove clients, this constructor does not set Operator, so the caller fills
 * it along with prodId before ExecutePost.
 */
using Newtonsoft.Json;
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class W67006JoinShelvesApiClient:BaseBradanexProductRestApiClient<S67006JoinShelves, object>
    {
        public W67006JoinShelvesApiClient()
        {
            Sender = GetSender();
        }
        public S67006JoinShelves Sender { get; set; }
        protected override string RestApiTag
        {
            get
            {
                return "/api/product/67006/v1/combinproduct/shelf";
            }
        }
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return base.PostInfo(Sender);
        }
    }
    public class S67006JoinShelves : S_Base
    {        
        public string prodId { get; set; }
        [JsonProperty("operator")]
        public string Operator { get; set; }
    }
}
