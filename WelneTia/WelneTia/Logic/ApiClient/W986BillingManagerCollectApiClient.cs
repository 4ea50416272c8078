/*
 * Sends request 986 after writing BaseManager's dealer id into the public Conditions field and
 * attaching it to the sender; no customer id is set.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W986BillingManagerCollectApiClient : BaseApiClient<S986BillingManagerCollect, R986BillingManagerCollect>
    {
        protected override short ApiTag
        {
            get { return 986; }
        }

        public Conditions986 Conditions = new Conditions986();

        public override R_InfoResult<R986BillingManagerCollect> Execute()
        {
            var sender = GetSender();

            // Written into the field itself, so the id remains on Conditions after the call.
            Conditions.dealerId = BaseManager.DealerId;

            sender.conditions = Conditions;

            return GetInfo(sender);
        }


    }
}
