/*
 * Changes the status of one or more exchange orders in a single request. It posts an action type
 * and a list of order IDs to modifyReturnsStatus through the order base class and reads the
 * response as an untyped object. Callers set modifyType and returnsIdList on Sender, which the
 * constructor creates, and then call ExecutePost.
 */
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 修改换货单状态
    /// /api/returns/7903/v1/modifyReturnsStatus
    /// </summary>
    public class W7903ModifyExchangeOrderStatusApiClient : BaseOrderRestApiClient<S_ModifyExchangeOrderStatus, object>
    {
        public S_ModifyExchangeOrderStatus Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W7903ModifyExchangeOrderStatusApiClient()
        {
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/returns/7903/v1/modifyReturnsStatus"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// The single modifyType applies to every ID in returnsIdList within one request.
    /// </summary>
    public class S_ModifyExchangeOrderStatus : S_Base
    {
        /// <summary>
        /// 动作类型：删除=DELETE,确认CONFIRM,完成CLOSED,
        /// </summary>
        public string modifyType { get; set; }

        /// <summary>
        /// 换货单Id集合
        /// </summary>
        public string[] returnsIdList { get; set; }
    }
}
