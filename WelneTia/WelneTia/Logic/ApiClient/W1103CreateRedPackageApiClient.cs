/*
 * Creates a red package for API tag 1103. The caller sets the coupon id, time window, team and
 * amount as strings. Execute adds the user id and sends the request with GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1103CreateRedPackageApiClient : BaseApiClient<S1103CreateRedPackage, R1103CreateRedPackage>
    {
        public string CouponId { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string TeamId { get; set; }
        public string Amount { get; set; }

        protected override short ApiTag => 1103;
        public override R_InfoResult<R1103CreateRedPackage> Execute()
        {
            var result = GetSender();
            // The user always comes from BaseManager.CustomerId, so there is no caller property
            // for it.
            result.userId = BaseManager.CustomerId;
            result.couponId = CouponId;
            result.startTime = StartTime;
            result.endTime = EndTime;
            result.teamId = TeamId;
            // Amount and the two times are passed as raw strings and are not parsed or checked
            // here.
            result.amount = Amount;
            return GetInfo(result);
        }

    }
}
