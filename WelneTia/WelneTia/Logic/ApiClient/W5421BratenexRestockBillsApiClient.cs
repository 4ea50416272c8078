/*
 * Wraps /bratenex/statement/api/pc/security/5421/v1/inOrderList and defines S_InOutOrderBills and
 * R_InOutOrderBill, which the 5422 client reuses. The caller sets verifyDate and paging on Sender.
 * ExecutePost stamps the dealer and calls PostInfo, and the reply rows come wrapped in R_List.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W5421BratenexRestockBillsApiClient : BaseBratenexRestApiClient<S_InOutOrderBills, R_List<R_InOutOrderBill>>
    {

        protected override string RestApiTag
        {
            get
            {
                return "/bratenex/statement/api/pc/security/5421/v1/inOrderList";
            }
        }
        public S_InOutOrderBills Sender { get; set; }
        public W5421BratenexRestockBillsApiClient()
        {
            Sender = GetSender();
            
        }

        public override R_Rest_InfoResult<R_List<R_InOutOrderBill>> ExecutePost()
        {
            // Both dealerId and dealerCode are overwritten with BaseManager.DealerId on every
            // call.
            Sender.dealerId= Sender.dealerCode = BaseManager.DealerId;
         return   PostInfo(Sender);
        }
    }

    public class S_InOutOrderBills : S_Base
    {        
        public string dealerId { get; set; }
        public string dealerCode { get; set; }
        /// <summary>
        /// verifyDate, pageNo and pageSize are strings, so the caller must format them.
        /// </summary>
        public string verifyDate { get; set; }
        public string pageNo { get; set; }
        public string pageSize { get; set; }
    }

    public class R_InOutOrderBill
    {
        /// <summary>
        /// Every money and count value in a row, such as singlePrice and skuCount, is a string.
        /// </summary>
        public string address { get; set; }
        public string creatOrderTime { get; set; }
        public string orderNo { get; set; }
        public string singlePrice { get; set; }
        public string skuCount { get; set; }
        public string skuName { get; set; }
        public string totalAmount { get; set; }
        public string verifyAmount { get; set; }
    }
}
