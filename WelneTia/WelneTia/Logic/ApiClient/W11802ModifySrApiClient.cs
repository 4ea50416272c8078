/*
 * Posts an SR customer's edit permissions, whether price and unit quantity may be edited, to the
 * modifySrAuth endpoint through the customer base class and reads the response as an untyped
 * object. The constructor fills Sender from GetSender. Callers then set its fields and call
 * ExecutePost, which passes Sender and an empty string to PostInfo.
 */
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 修改SR客户权限接口
    /// /api/srmanage/11802/v1/modifySrAuth
    /// </summary>
    public class W11802ModifySrApiClient : BaseCustomerRestApiClient<S11802ModifySr, object>
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public W11802ModifySrApiClient()
        {
            // Sender is created here so callers have an object to fill before ExecutePost.
            // ExecutePost posts whatever Sender holds at the time of the call.
            Sender = GetSender();
        }

        /// <summary>
        /// 客户端发送数据
        /// </summary>
        public S11802ModifySr Sender { get; set; }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender, "");
        }

        protected override string RestApiTag
        {
            get { return "/api/srmanage/11802/v1/modifySrAuth"; }
        }
    }

    /// <summary>
    /// /api/srmanage/11802/v1/modifySrAuth接口发送数据类
    /// </summary>
    public class S11802ModifySr : S_Base
    {
        /// <summary>
		/// 是否可编辑售价:Y:是，N:否
		/// </summary>
		[JsonProperty("canEditPrice")]
        public string CanEditPrice { get; set; }

        /// <summary>
		/// 	是否可编辑台量:Y:是，N:否
		/// </summary>
		[JsonProperty("canEditQuantity")]
        public string CanEditQuantity { get; set; }

        /// <summary>
		/// SR客户ID--msa_customer_Id
		/// </summary>
		[JsonProperty("busCustomerId")]
        public string BusCustomerId { get; set; }
    }
}
