/*
 * Sends request 904 with the caller's Conditions filter plus the dealer and customer ids read from
 * BaseManager when Execute runs.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W904QueryOnlinePayCheckSheetApiClient : BaseApiClient<S904QueryOnlineCheckSheet, R904QueryOnlineCheckSheet>
    {
        protected override short ApiTag
        {
            get { return 904; }
        }

        /// <summary>
        /// Callers set the filter fields here before Execute; dealerId and customerId given here
        /// are overwritten by BaseManager's values.
        /// </summary>
        public Conditions904 Conditions = new Conditions904();

        public override R_InfoResult<R904QueryOnlineCheckSheet> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            sender.conditions.customerId = QuavoTor.Logic.Manager.BaseManager.CustomerId;
            sender.conditions.dealerId = QuavoTor.Logic.Manager.BaseManager.DealerId;

            return GetInfo(sender);
        }

    }
}
