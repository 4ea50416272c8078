/*
 * Sends request 973 through PostInfo, using the public Conditions object with the dealer id,
 * dealer name and customer id from BaseManager written in.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W973NewCouponApiClient : BaseApiClient<S973NewCoupon, object>
    {
        public Conditions973 Conditions = new Conditions973();
        protected override short ApiTag
        {
            get { return 973; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            sender.conditions.dealerId = BaseManager.DealerId;
            // dealerName is taken from BaseManager.CurrentUserStoreName at call time, replacing
            // anything the caller set.
            sender.conditions.dealerName = BaseManager.CurrentUserStoreName;
            sender.conditions.customerId = BaseManager.CustomerId;

            return PostInfo(sender);
        }
    }
}
