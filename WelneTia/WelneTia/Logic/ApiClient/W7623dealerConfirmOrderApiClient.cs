/*
 * Confirms orders as a dealer through the order service. The constructor creates an
 * S7623dealerConfirmOrder, and the caller sets the delivery date, delivery person, delivery type,
 * order source and the list of orders, each with its own confirmation date. ExecutePost posts it
 * to the dealerConfirmOrder path, and the reply is read into R7623dealerConfirmOrder, which holds
 * only a code, a message and a type, all as strings.
 */
using System.Collections.Generic;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class W7623dealerConfirmOrderApiClient : BaseOrderRestApiClient<S7623dealerConfirmOrder, R7623dealerConfirmOrder>
    {
        public S7623dealerConfirmOrder Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/api/order/7623/v1/dealerConfirmOrder"; }
        }
        public W7623dealerConfirmOrderApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R7623dealerConfirmOrder> ExecutePost()
        {
            return PostInfo(Sender);
        }        
    }    
    public class S7623dealerConfirmOrder : S_Base
    {
        public string deliverDate { get; set; }
        public string deliverMan { get; set; }
        /// <summary>
        /// A list of objects, each pairing an order number with its confirmation date, not a list
        /// of plain strings; it stays null until the caller assigns it.
        /// </summary>
        public List<DealerConfirmOrderInfo> orderNos { get; set; }
        public string orderSource { get; set; }
        public string deliverType { get; set; }
    }
    public class DealerConfirmOrderInfo
    {
        public string confirmDate { get; set; }
        public string orderNo { get; set; }
    }
    public class R7623dealerConfirmOrder
    {
        public string code { get; set; }
        public string retMsg { get; set; }
        public string type { get; set; }
    }
}
