/*
 * Sends request 950 with BaseManager's dealer and customer ids and the paging values written into
 * the sender's existing conditions object.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W950StoresQueryApiClient : BaseApiClient<S950StoresQuery, R950Store>
    {
        /// <summary>
        /// Paging defaults to the first page at the size Consts.MaxPageSize_ListQuery; callers
        /// change PageNo or PageSize to fetch further pages.
        /// </summary>
        public int PageNo { get; set; } = 1;

        public int PageSize { get; set; } = Consts.MaxPageSize_ListQuery;

        protected override short ApiTag
        {
            get { return 950; }
        }

        public override R_InfoResult<R950Store> Execute()
        {
            var sender = GetSender();
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;

            sender.conditions.pageNo = PageNo;
            sender.conditions.pageSize = PageSize;

            return GetInfo(sender);
        }

    }
}
