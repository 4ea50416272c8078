/*
 * Sends request 976 through GetInfo with the public Conditions filter, writing only BaseManager's
 * customer id into it; other fields come from the caller.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W976QueryIssuingCoupon : BaseApiClient<S976QueryIssuingCoupon, R976QueryIssuingCoupon>
    {
        /// <summary>
        /// Callers set the filter here before Execute; its fields persist between calls on one
        /// instance.
        /// </summary>
        public Conditions976 Conditions = new Conditions976();
        protected override short ApiTag
        {
            get { return 976; }
        }

        public override R_InfoResult<R976QueryIssuingCoupon> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            sender.conditions.customerId = BaseManager.CustomerId;

            return GetInfo(sender);
        }
    }
}
