/*
 * Sends request 951 using the caller's conditions object as the request conditions, with
 * BaseManager's dealer and customer ids written in afterward.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W951StoreDetailApiClient : BaseApiClient<S951StoreDetail, object>
    {
        public StoreDetail conditions { get; set; }

        protected override short ApiTag
        {
            get { return 951; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            // The conditions property must be set before Execute; ids already on it are replaced.
            sender.conditions = conditions;
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;

            return GetInfo(sender);
        }
    }
}
