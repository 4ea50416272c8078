/*
 * Picks a coupon under API tag 1104. The request from GetSender gets only the current
 * BaseManager.CustomerId before it is sent with GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1104PickCouponApiClient : BaseApiClient<S1104PickCoupon, R1104PickCoupon>
    {
        protected override short ApiTag => 1104;
        public override R_InfoResult<R1104PickCoupon> Execute()
        {
            var result = GetSender();
            result.userId = BaseManager.CustomerId;

            return GetInfo(result);
        }
    }
}
