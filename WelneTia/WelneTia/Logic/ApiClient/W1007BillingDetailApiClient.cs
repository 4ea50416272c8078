/*
 * Asks for one billing detail record under API tag 1007. The caller sets ApplyCode, and Execute
 * puts it on the request and returns GetInfo's result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1007BillingDetailApiClient : BaseApiClient<S1007BillingDetail, R1007BillingDetail>
    {
        protected override short ApiTag => 1007;

        public string ApplyCode { get; set; }
        public override R_InfoResult<R1007BillingDetail> Execute()
        {
            var result = GetSender();
            // ApplyCode is copied as it is; a null or empty code is not checked here.
            result.applyCode = ApplyCode;
            return GetInfo(result);
        }
    }
}
