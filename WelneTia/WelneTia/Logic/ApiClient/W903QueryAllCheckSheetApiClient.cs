/*
 * Sends request 903 with the caller's Conditions filter plus the dealer and customer ids read from
 * BaseManager at call time.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W903QueryAllCheckSheetApiClient : BaseApiClient<S903QueryAllCheckSheet, R903QueryAllCheckSheet>
    {
        protected override short ApiTag
        {
            get { return 903; }
        }

        /// <summary>
        /// Filled by callers before Execute; any dealerId or customerId set here is replaced by
        /// BaseManager's values.
        /// </summary>
        public Conditions903 Conditions = new Conditions903();

        public override R_InfoResult<R903QueryAllCheckSheet> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            sender.conditions.customerId = QuavoTor.Logic.Manager.BaseManager.CustomerId;
            sender.conditions.dealerId = QuavoTor.Logic.Manager.BaseManager.DealerId;

            return GetInfo(sender);
        }
    }
}
