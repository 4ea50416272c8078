/*
 * Fetches a product list under tag 701 for the current BaseManager.CustomerId, always asking for
 * the first page of 10 items with sort "1" and type "0"; the caller can't change paging.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W701ProdListApiClient : BaseApiClient<S701ProdList, R701ProdList>
    {
        protected override short ApiTag
        {
            get { return 701; }
        }

        public override QuavoTor.Model.Contract.R_InfoResult<R701ProdList> Execute()
        {
            S701ProdList sender = this.GetSender();

            sender.pageNo = "1";
            sender.pageSize = "10";
            sender.sort = "1";
            sender.userid = QuavoTor.Logic.Manager.BaseManager.CustomerId;
            sender.type = "0";
            return this.GetInfo(sender);
        }
    }
}
