/*
 * Queries coupon detail by the numeric tag 1101 through GetInfo rather than a REST path. Execute
 * builds a fresh sender on each call and stamps it with BaseManager.CustomerId, so callers set no
 * fields themselves.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1101QueryCouponsDetailApiClient : BaseApiClient<S1101QueryCouponsDetail, R1101QueryCouponsDetail>
    {
        protected override short ApiTag
        {
            get { return 1101; }
        }

        public override R_InfoResult<R1101QueryCouponsDetail> Execute()
        {
            var sender = GetSender();
            sender.userId = BaseManager.CustomerId;
            return GetInfo(sender);
        }
    }
}
