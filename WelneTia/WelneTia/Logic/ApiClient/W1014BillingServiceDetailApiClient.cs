/*
 * Requests paged billing service detail for one order. Execute copies orderNo and paging from
 * param onto a sender from GetSender and hands it to base.GetInfo.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1014BillingServiceDetailApiClient : BaseApiClient<S1014BillingServiceDetail, R1014BillingServiceDetail>
    {
        protected override short ApiTag
        {
            get { return 1014; }
        }

        public S1014BillingServiceDetail param = new S1014BillingServiceDetail();

        public override R_InfoResult<R1014BillingServiceDetail> Execute()
        {
            var s = GetSender();
            // No date range or summary type is copied, so the order number is the only filter.
            s.orderNo = param.orderNo;
            s.pageSize = param.pageSize;
            s.pageNo = param.pageNo;
            return base.GetInfo(s);
        }
    }
}
