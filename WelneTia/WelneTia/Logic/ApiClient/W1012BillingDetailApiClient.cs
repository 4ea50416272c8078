/*
 * Requests paged billing detail. Execute copies the summary type, date range and paging from param
 * onto a new sender from GetSender, then calls base.GetInfo with it.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1012BillingDetailApiClient : BaseApiClient<S1012BillingDetail, R1012BillingDetail>
    {
        protected override short ApiTag
        {
            get { return 1012; }
        }

        public S1012BillingDetail param = new S1012BillingDetail();
        public override R_InfoResult<R1012BillingDetail> Execute()
        {
            var s = GetSender();
            // Unlike the summary client, no periodType is copied, so this request carries only
            // these five values.
            s.summaryType = param.summaryType;
            s.startDate = param.startDate;
            s.endDate = param.endDate;
            s.pageSize = param.pageSize;
            s.pageNo = param.pageNo;
            return base.GetInfo(s);
        }
    }
}
