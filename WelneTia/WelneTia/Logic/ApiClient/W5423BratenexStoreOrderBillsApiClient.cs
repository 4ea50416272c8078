/*
 * Wraps /bratenex/statement/api/pc/security/5423/v1/storeOrderList. Sender comes from GetSender,
 * and the caller sets detailType, verifyDate and paging. ExecutePost stamps dealerCode before
 * calling PostInfo, and the rows arrive as R5423StoreOrderBill inside R_List.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W5423BratenexStoreOrderBillsApiClient : BaseBratenexRestApiClient<S5423StoreOrderBills, R_List<R5423StoreOrderBill>>
    {

        protected override string RestApiTag
        {
            get
            {
                return "/bratenex/statement/api/pc/security/5423/v1/storeOrderList";
            }
        }
        public S5423StoreOrderBills Sender { get; set; }
        public W5423BratenexStoreOrderBillsApiClient()
        {
            Sender = GetSender();
            
        }

        public override R_Rest_InfoResult<R_List<R5423StoreOrderBill>> ExecutePost()
        {
            // dealerCode is reset to BaseManager.DealerId on every call, whatever the caller
            // assigned.
            Sender.dealerCode = BaseManager.DealerId;
         return   PostInfo(Sender);
        }
    }
    #region 发送类
    public class S5423StoreOrderBills : S_Base
    {
        public string dealerCode { get; set; }
        public string detailType { get; set; }
        public string verifyDate { get; set; }
        public string pageNo { get; set; }
        public string pageSize { get; set; }
    }
    #endregion
    #region 获取类
    public class R5423StoreOrderBill
    {        
        public string dealerCode { get; set; }
        public string creatOrderTime { get; set; }
        public string channel { get; set; }
        /// <summary>
        /// A row's orderNo has the same name as the field the 5424 detail request sends.
        /// </summary>
        public string orderNo { get; set; }
        public string storeName { get; set; }
        /// <summary>
        /// verifyAmount stays a string and must be parsed before any arithmetic.
        /// </summary>
        public string verifyAmount { get; set; }
     
    }
    #endregion
}
