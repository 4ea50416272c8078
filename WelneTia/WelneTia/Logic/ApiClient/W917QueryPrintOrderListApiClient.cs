/*
 * Sends request 917 using the public Conditions filter, after writing BaseManager's dealer and
 * customer ids into it and attaching it to the sender.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W917QueryPrintOrderListApiClient : BaseApiClient<S917QueryPrintOrderList, R917QueryPrintOrderList>
    {
        protected override short ApiTag
        {
            get { return 917; }
        }

        public Conditions917 Conditions = new Conditions917();

        public override R_InfoResult<R917QueryPrintOrderList> Execute()
        {
            var sender = GetSender();

            // Each Execute refreshes these ids, so a reused client picks up BaseManager's values
            // as they are at call time.
            Conditions.dealerId = BaseManager.DealerId;
            Conditions.customerId = BaseManager.CustomerId;

            sender.conditions = Conditions;

            return GetInfo(sender);
        }


    }
}
