/*
 * Sends request 978 through GetInfo with the public Conditions object, after BaseManager's dealer
 * and customer ids are written into the request conditions.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W978InvalidateCouponApiClient : BaseApiClient<S978InvalidateCoupon, object>
    {
        public Conditions978 Conditions = new Conditions978();
        protected override short ApiTag
        {
            get { return 978; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            // Callers fill the remaining fields before Execute; the two ids are always
            // overwritten.
            sender.conditions = Conditions;
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;
            return GetInfo(sender);
        }
    }
}
