/*
 * Sends request 979 with the public Conditions object as the request conditions and only
 * BaseManager's customer id written in; all other fields come from the caller.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W979GetCouponInfoApiClient : BaseApiClient<S979GetCouponInfo, R979GetCouponInfo>
    {
        public Conditions979 Conditions = new Conditions979();
        protected override short ApiTag
        {
            get { return 979; }
        }

        public override R_InfoResult<R979GetCouponInfo> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            // Replaces any customerId already set on Conditions.
            sender.conditions.customerId = BaseManager.CustomerId;

            return GetInfo(sender);
        }
    }
}
