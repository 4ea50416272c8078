/*
 * Queries one page of orders under tag 731 for the current BaseManager.CustomerId, copying Status,
 * PageNo and PageSize onto the request and marking it with isNew "1".
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W731QueryOrderApiClient : BaseApiClient<S731QueryOrder, R731QueryOrder>
    {
        protected override short ApiTag
        {
            get { return 731; }
        }
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        /// <summary>
        /// Defaults to 0 when never set, and 0 is then sent as the status filter.
        /// </summary>
        public int Status { get; set; }

        public override R_InfoResult<R731QueryOrder> Execute()
        {
            S731QueryOrder sender = GetSender();
            sender.customer = QuavoTor.Logic.Manager.BaseManager.CustomerId;
            sender.status = Status;
            sender.currentPageNo = PageNo;
            sender.pageSize = PageSize;
            sender.isNew = "1";

            return GetInfo(sender);
        }
    }
}
