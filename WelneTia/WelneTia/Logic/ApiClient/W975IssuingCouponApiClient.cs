/*
 * Sends request 975 through PostInfo, using the public Conditions object with only BaseManager's
 * customer id written in; no dealer id is set here.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W975IssuingCouponApiClient : BaseApiClient<S975IssuingCoupon, object>
    {
        public Conditions975 Conditions = new Conditions975();
        protected override short ApiTag
        {
            get { return 975; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            // Any customerId the caller set is replaced.
            sender.conditions.customerId = BaseManager.CustomerId;

            return PostInfo(sender);
        }
    }
}
