/*
 * Posts the single price-type filter through the order base client and returns
 * R7402findSinglePriceType rows in R_List. The constructor only creates Sender, so paging and
 * every filter must be set by the caller.
 */
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W7402findSinglePriceTypeApiClient : BaseOrderRestApiClient<S7402findSinglePriceType, R_List<R7402findSinglePriceType>>
    {
        public S7402findSinglePriceType Sender { get; set; }

        protected override string RestApiTag => "/api/dst/7402/v1/findSinglePriceType";

        public W7402findSinglePriceTypeApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R7402findSinglePriceType>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
