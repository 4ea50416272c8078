/*
 * Sends request 913 with the public Conditions filter after Execute overwrites its dealerId and
 * customerId with BaseManager's current values.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W913QueryOrderChildApiClient : BaseApiClient<S913QueryOrderChild, R913QueryOrderChild>
    {
        protected override short ApiTag
        {
            get { return 913; }
        }

        public Conditions913 Conditions = new Conditions913();

        public override R_InfoResult<R913QueryOrderChild> Execute()
        {
            var sender = GetSender();

            Conditions.dealerId = BaseManager.DealerId;
            Conditions.customerId = BaseManager.CustomerId;

            // Attached after the ids are written, so the filter the sender carries already holds
            // them.
            sender.conditions = Conditions;

            return GetInfo(sender);
        }

    }
}
