/*
 * Posts the platform distributor price-type query and returns Channel rows in R_List. pageNo and
 * pageSize are copied into Sender only in the constructor, so later assignments to them do not
 * reach the request. Sender.flag stays 0 unless the caller sets it.
 */
using WelneTia.Model.Contract;
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class W1125findPaltformDistributorPriceTypePageForPcApiClient : BaseCustomerRestApiClient<S1125findPaltformDistributorPriceTypePageForPc, R_List<Channel>>
    {
        public S1125findPaltformDistributorPriceTypePageForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/dealer/1125/v1/findPaltformDistributorPriceTypePageForPc";


        public int pageNo { get; set; } = 1;

        public int pageSize { get; set; } = QuavoTor.Consts.MaxPageSize_ListQuery;

        public W1125findPaltformDistributorPriceTypePageForPcApiClient()
        {
            Sender = GetSender();
            Sender.pageNo = pageNo;
            Sender.pageSize =pageSize;
        }

        public override R_Rest_InfoResult<R_List<Channel>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
