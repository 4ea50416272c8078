/*
 * Sends request 916 with the public Conditions filter after writing BaseManager's current dealer
 * and customer ids into it.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W916UpdataPrintStatusApiClient : BaseApiClient<S916UpdataPrintStatus, object>
    {
        public Conditions916 Conditions = new Conditions916();
        protected override short ApiTag
        {
            get { return 916; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();

            // These writes land on the field itself, replacing caller-set ids and persisting after
            // the call.
            Conditions.dealerId = BaseManager.DealerId;
            Conditions.customerId = BaseManager.CustomerId;

            sender.conditions = Conditions;

            return GetInfo(sender);
        }
    }
}
