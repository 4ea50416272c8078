/*
 * Sends request 912 and reads the reply as R917; Execute writes BaseManager's dealer and customer
 * ids into Conditions, then attaches it.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W912OrderDetailApiClient : BaseApiClient<S912OrderDetail, R917>
    {
        protected override short ApiTag
        {
            get { return 912; }
        }

        public Conditions912 Conditions = new Conditions912();

        public override R_InfoResult<R917> Execute()
        {
            var sender = GetSender();

            // These ids replace any the caller put on Conditions, and stay there after the call.
            Conditions.dealerId = BaseManager.DealerId;
            Conditions.customerId = BaseManager.CustomerId;

            sender.conditions = Conditions;

            return GetInfo(sender);
        }

    }
}
