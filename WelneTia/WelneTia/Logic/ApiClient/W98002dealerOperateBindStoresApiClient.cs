/*
 * Posts a store-binding operation over REST. The constructor fills Sender from GetSender, callers
 * set the codes and operation type on it, and ExecutePost posts it to the RestApiTag path,
 * returning a reply that holds only content text.
 */
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98002dealerOperateBindStoresApiClient : BaseSFARestApiClient<S98002dealerOperateBindStores, R98002dealerOperateBindStores>
    {

        public S98002dealerOperateBindStores Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98002/v1/dealerOperateBindStores"; }
        }

        public W98002dealerOperateBindStoresApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R98002dealerOperateBindStores> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    public class S98002dealerOperateBindStores : S_Base
    {
        public string fromSrCode { get; set; }

        /// <summary>
        /// An int, so leaving it unset gives 0. This code gives no meaning to particular values.
        /// </summary>
        public int operateType { get; set; }

        public string[] srCodeList { get; set; }

        public string[] storeCodeList { get; set; }

        /// <summary>
        /// fromSrCode and toSrCode sit beside the srCodeList and storeCodeList arrays. All are
        /// plain strings or string arrays with no checks here, and the arrays stay null unless set.
        /// </summary>
        public string toSrCode { get; set; }
    }
    public class R98002dealerOperateBindStores
    {
        public string content { get; set; }
    }
}
