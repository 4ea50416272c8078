/*
 * Reads the coupon pick record of one red package under API tag 1105. The caller sets
 * RedPackageId, and Execute copies it onto the request for GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1105GetCouponPickRecordApiClient : BaseApiClient<S1105GetCouponPickRecord, R1105GetCouponPickRecord>
    {
        protected override short ApiTag => 1105;
        public override R_InfoResult<R1105GetCouponPickRecord> Execute()
        {
            var result = GetSender();
            result.redPackageId = RedPackageId;
            return GetInfo(result);
        }

        /// <summary>
        /// This must be set before Execute; a null value is sent as it is.
        /// </summary>
        public string RedPackageId { get; set; }
    }
}
