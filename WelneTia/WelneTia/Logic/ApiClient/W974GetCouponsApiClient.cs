/*
 * Sends request 974 with the public Conditions filter as the request conditions and BaseManager's
 * dealer and customer ids written into them.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W974GetCouponsApiClient : BaseApiClient<S974GetCoupons, R974GetCoupons>
    {
        public Conditions974 Conditions = new Conditions974();
        protected override short ApiTag
        {
            get { return 974; }
        }

        public override R_InfoResult<R974GetCoupons> Execute()
        {
            var sender = GetSender();
            // Ids are written after the filter is attached, so caller-set ids never reach the
            // request.
            sender.conditions = Conditions;
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;

            return GetInfo(sender);
        }
    }
}
