/*
 * Requests billing cost detail by sending param itself. The constructor fills param from
 * GetSender, and Execute passes that same object to base.GetInfo.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1013BillingCostDetailApiClient : BaseApiClient<S1013BillingSummaryDetail, R1013BillingSummaryDetail>
    {

        public S1013BillingSummaryDetail param;
        public W1013BillingCostDetailApiClient()
        {
            // Callers set fields on this object directly, and it goes out as it stands, with no
            // copying step.
            param = GetSender();
        }
        protected override short ApiTag
        {
            get { return 1013; }
        }

        public override R_InfoResult<R1013BillingSummaryDetail> Execute()
        {
            return base.GetInfo(param);
        }
    }
}
