/*
 * Sends request 911, stamping BaseManager's dealer and customer ids into the public Conditions
 * filter before attaching it to the sender.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W911QueryOrderApiClient : BaseApiClient<S911QueryOrder, R911QueryOrder>
    {
        protected override short ApiTag
        {
            get { return 911; }
        }

        public Conditions911 Conditions = new Conditions911();

        public override R_InfoResult<R911QueryOrder> Execute()
        {
            var sender = GetSender();

 
            // Written into the field itself, so the ids stay on Conditions after the call.
            Conditions.dealerId = BaseManager.DealerId;
            Conditions.customerId = BaseManager.CustomerId;

            sender.conditions = Conditions;

            return GetInfo(sender);
        }

    }
}
