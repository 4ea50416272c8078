/*
 * Fetches the store list for the current BaseManager.CustomerId through API tag 399 as a GET, with
 * data source CRM_STORE_BRAND_DEALER and op 1. Only the first page is requested, with a page size
 * of 1000.
 */
using WelneTia.Model.Contract;
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;
using WelneTia.Model;
using WelneTia.Logic.Manager;


namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 柜组列表
    /// </summary>
    public class W399StoreListApiClient : BaseApiClient<S399Config, R399Config<Store399>>
    {
        protected override short ApiTag
        {
            get
            {
                return 399;
            }
        }

        public override R_InfoResult<R399Config<Store399>> Execute()
        {
            var sender = GetSender();
            sender.customer_id = BaseManager.CustomerId;
            sender.datasrc = "CRM_STORE_BRAND_DEALER";
            sender.op = "1";
            // Page and page size are sent as text. Rows past the first 1000 would need another
            // request with a higher page.
            sender.page = "1";
            sender.pagesize = "1000";
            return GetInfo(sender);
        }

    }
}
