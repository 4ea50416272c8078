/*
 * Requests a paged billing summary. Execute takes a new sender from GetSender, copies six filter
 * and paging fields onto it from the public param, and passes that sender to base.GetInfo.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1011BillingSummaryApiClient : BaseApiClient<S1011BillingSummary, R1011BillingSummary>
    {
        protected override short ApiTag
        {
            get { return 1011; }
        }


        public S1011BillingSummary param = new S1011BillingSummary();
        public override R_InfoResult<R1011BillingSummary> Execute()
        {
            var s = GetSender();
            // Only the fields copied here reach the request. Anything else set on param is
            // dropped, because the object sent is the new sender, not param.
            s.periodType = param.periodType;
            s.summaryType = param.summaryType;
            s.startDate = param.startDate;
            s.endDate = param.endDate;
            s.pageNo = param.pageNo;
            s.pageSize = param.pageSize;
            return base.GetInfo(s);
        }
    }
}
