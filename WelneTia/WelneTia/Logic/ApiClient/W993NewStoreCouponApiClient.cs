/*
 * Requests new-store coupon data through API 993. Sender is created by GetSender on its first read
 * and then reused, so fields set on it before Execute are the ones GetInfo receives.
 */
using System.Windows.Controls;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W993NewStoreCouponApiClient : BaseApiClient<S993NewStoreCoupon, R993NewStoreCoupon>
    {
        private S993NewStoreCoupon _sender;

        protected override short ApiTag => 993;

        public override R_InfoResult<R993NewStoreCoupon> Execute()
        {
            return GetInfo(Sender);
        }

        public S993NewStoreCoupon Sender 
        {
            get { return _sender ?? (_sender = GetSender()); }
        }

    }
}
