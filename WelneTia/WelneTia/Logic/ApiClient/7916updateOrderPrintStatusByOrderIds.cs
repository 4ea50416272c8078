/*
 * Marks the print status of orders through the order REST base: the constructor fills Sender from
 * GetSender, the caller sets orderIds and the device and location fields, and ExecutePost posts
 * them, returning a result typed with string.
 */
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model;
using QuavoTor.Model.Contract;


namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 根据订单ID修改打印状态
    /// </summary>
    public class W7916updateOrderPrintStatusByOrderIdsApiClient : BaseOrderRestApiClient<S7916updateOrderPrintStatusByOrderIds, string>
    {
        /// <summary>
        /// 发送端
        /// </summary>
        public S7916updateOrderPrintStatusByOrderIds Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/order/7916/v1/updateOrderPrintStatusByOrderIds"; }
        }

        public W7916updateOrderPrintStatusByOrderIdsApiClient()
        {
            Sender = GetSender();

        }

        public override R_Rest_InfoResult<string> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// 根据订单ID修改打印状态
    /// </summary>
    public class S7916updateOrderPrintStatusByOrderIds : S_Base
    {
        public string coordinateType { get; set; }

        public string emulatordid { get; set; }

        /// <summary>
        /// Coordinates are strings, with coordinateType sent alongside them.
        /// </summary>
        public string lat { get; set; }


        public string lon { get; set; }

        /// <summary>
        /// All target ids travel in this one string; how several are joined is left to the caller
        /// and the server.
        /// </summary>
        public string orderIds { get; set; }

        public string smDid { get; set; }


    }
}
