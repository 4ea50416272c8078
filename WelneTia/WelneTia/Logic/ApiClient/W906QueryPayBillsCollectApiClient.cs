/*
 * Queries the summary of pay bills under API tag 906. Callers fill Conditions, which is attached
 * to the request, and Execute then sets customerId and dealerId from BaseManager.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W906QueryPayBillsCollectApiClient : BaseApiClient<S906QueryPayBillsCollect, R906QueryPayBillsCollect>
    {
        public Conditions906 Conditions = new Conditions906();

        protected override short ApiTag => 906;
        public override R_InfoResult<R906QueryPayBillsCollect> Execute()
        {
            var result = GetSender();
            result.conditions = Conditions;

            // Set after the assignment, so these ids replace anything the caller put in
            // Conditions.
            result.conditions.customerId = BaseManager.CustomerId;
            result.conditions.dealerId = BaseManager.DealerId;

            return GetInfo(result);
        }
    }
}
