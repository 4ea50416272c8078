/*
 * Posts the paged contract-driver query and returns R13004ContractDriverInfo rows in R_List.
 * PageNo and PageSize seed Sender once in the constructor, so later paging changes must go to
 * Sender.pageNo and Sender.pageSize. nickName, pricetypeId and userRole are left to the caller.
 */
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class W13004findCodDriverListPageForPcApiClient : BaseCustomerRestApiClient<S13004findCodDriverListPageForPc, R_List<R13004ContractDriverInfo>>
    {

        public S13004findCodDriverListPageForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/driver/13004/v1/findCodDriverListPageForPc";


        public int PageNo { get; set; } = 1;

        public int PageSize { get; set; } = QuavoTor.Consts.MaxPageSize_ListQuery;

        public W13004findCodDriverListPageForPcApiClient()
        {
            Sender = GetSender();
            Sender.pageNo= PageNo;
            Sender.pageSize = PageSize;
        }

        public override R_Rest_InfoResult<R_List<R13004ContractDriverInfo>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
