/*
 * Uses the same tag-731 request and result types as W731QueryOrderApiClient, but sends only the
 * current customer and isTotal "1", with no status or paging, and returns GetInfo's result as is.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 获取订单统计最小信息
    /// </summary>
    public class W731OrderOverviewApiClient : BaseApiClient<S731QueryOrder, R731QueryOrder>
    {
        protected override short ApiTag
        {
            get { return 731; }
        }

        public override R_InfoResult<R731QueryOrder> Execute()
        {
            S731QueryOrder sender = GetSender();
            sender.customer = QuavoTor.Logic.Manager.BaseManager.CustomerId;
            sender.isTotal = "1";

            return GetInfo(sender);
        }
    }
}
