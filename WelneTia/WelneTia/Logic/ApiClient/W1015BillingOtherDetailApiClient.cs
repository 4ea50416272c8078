/*
 * Requests paged detail for other billing items. Execute copies the summary type, dates and paging
 * from param onto a new sender before calling base.GetInfo.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1015BillingOtherDetailApiClient : BaseApiClient<S1015BillingOtherDetail, R1015BillingOtherDetail>
    {
        protected override short ApiTag
        {
            get { return 1015; }
        }

        public S1015BillingOtherDetail param = new S1015BillingOtherDetail();

        public override R_InfoResult<R1015BillingOtherDetail> Execute()
        {
         
            var s = GetSender();
            // Fields set on param beyond these five are not passed on, because the new sender
            // object is what gets sent.
            s.summaryType = param.summaryType;
            s.startDate = param.startDate;
            s.endDate = param.endDate;
            s.pageNo = param.pageNo;
            s.pageSize = param.pageSize;
            return base.GetInfo(s);
        }
    }
}
