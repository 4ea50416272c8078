/*
 * Sends request 977 using the public Conditions object, of type Condition977, with BaseManager's
 * dealer and customer ids written into the request conditions.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W977GetCouponOverviewApiClient : BaseApiClient<S977GetCouponOverview, R977GetCouponOverview>
    {
        public Condition977 Conditions = new Condition977();
        protected override short ApiTag
        {
            get { return 977; }
        }

        public override R_InfoResult<R977GetCouponOverview> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            // Written after attachment, these ids replace any set by the caller.
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;
            return GetInfo(sender);
        }
    }
}
