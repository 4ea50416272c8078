/*
 * Asks whether the current customer can pick a coupon, API tag 1106. Only BaseManager.CustomerId
 * is put on the request before GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1106CanPickCouponApiClient : BaseApiClient<S1106CanPickCoupon, R1106CanPickCoupon>
    {
        protected override short ApiTag => 1106;
        public override R_InfoResult<R1106CanPickCoupon> Execute()
        {
            var result = GetSender();
            result.userId = BaseManager.CustomerId;

            return GetInfo(result);
        }
    }
}
