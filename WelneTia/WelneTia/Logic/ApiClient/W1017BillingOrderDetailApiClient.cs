/*
 * Requests billing order detail by sending the param object that the constructor obtains from
 * GetSender, without copying any fields.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1017BillingOrderDetailApiClient : BaseApiClient<S1017BillingOrderDetail, R1017BillingOrderDetail>
    {
        protected override short ApiTag
        {
            get { return 1017; }
        }

        public W1017BillingOrderDetailApiClient()
        {
            param = GetSender();
        }

        /// <summary>
        /// Declared after the constructor but assigned in it. Execute reads it at call time, so a
        /// caller that replaces it sends the replacement.
        /// </summary>
        public S1017BillingOrderDetail param;

        public override R_InfoResult<R1017BillingOrderDetail> Execute()
        {
            return base.GetInfo(param);
        }
    }
}
