/*
 * Sends a billing application for API tag 1004. The caller fills BillingInfo, and Execute copies
 * those fields one by one onto the request from GetSender before calling GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class W1004BillingApplyApiClient : BaseApiClient<S1004BillingApply, R1004BillingApply>
    {
        protected override short ApiTag => 1004;

        public S1004BillingApply BillingInfo { get; set; }

        public override R_InfoResult<R1004BillingApply> Execute()
        {
            var result = GetSender();
            // poiCode always comes from BaseManager.DealerId, so any poiCode the caller puts on
            // BillingInfo is not sent.
            result.poiCode = BaseManager.DealerId;
            // BillingInfo must be set before Execute; if it is null this first read throws.
            result.billingAmount = BillingInfo.billingAmount;
            result.addresser = BillingInfo.addresser;
            result.addresserPhone = BillingInfo.addresserPhone;
            result.mailingArea = BillingInfo.mailingArea;
            result.mailingAddress = BillingInfo.mailingAddress;
            result.regionCode = BillingInfo.regionCode;
            result.billingItem = BillingInfo.billingItem;
            result.billingType = BillingInfo.billingType;
            result.auditId = BillingInfo.auditId;
            result.ids = BillingInfo.ids;

            return GetInfo(result);
        }
    }
}
