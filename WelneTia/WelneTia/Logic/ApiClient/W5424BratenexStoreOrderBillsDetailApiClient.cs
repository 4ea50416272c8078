/*
 * Wraps /bratenex/statement/api/pc/security/5424/v1/storeOrderSkuDetail, which takes one orderNo
 * plus paging and returns line rows. The reply type is a bare R5424StoreOrderBillsDetail array,
 * unlike the R_List replies of the 5421 to 5423 clients.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W5424BratenexStoreOrderBillsDetailApiClient : BaseBratenexRestApiClient<S5424StoreOrderBillsDetail, R5424StoreOrderBillsDetail[]>
    {
        protected override string RestApiTag
        {
            get
            {
                return "/bratenex/statement/api/pc/security/5424/v1/storeOrderSkuDetail";
            }
        }
        public S5424StoreOrderBillsDetail Sender { get; set; }
        public W5424BratenexStoreOrderBillsDetailApiClient()
        {
            Sender = GetSender();
           
        }

        public override R_Rest_InfoResult<R5424StoreOrderBillsDetail[]> ExecutePost()
        {
            // dealerCode is overwritten from BaseManager.DealerId. orderNo and the paging fields
            // must already be set.
            Sender.dealerCode = BaseManager.DealerId;
          return  PostInfo(Sender);
        }
    }
    #region 发送类
    public class S5424StoreOrderBillsDetail : S_Base
    {
        public string dealerCode { get; set; }
        public string orderNo { get; set; }
        public string pageNo { get; set; }
        public string pageSize { get; set; }
    }
    #endregion
    #region 获取类
    public class R5424StoreOrderBillsDetail
    {        
        /// <summary>
        /// amount, price, skuCount and detailType are all strings.
        /// </summary>
        public string amount { get; set; }
        public string detailType { get; set; }
        public string price { get; set; }
        public string prodName { get; set; }
        public string skuCount { get; set; }
      
    }
    #endregion
}
