/*
 * Sends request 954 using the caller's conditions object, with BaseManager's dealer and customer
 * ids written in after it is attached to the sender.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W954StoreChannelModifyApiClient : BaseApiClient<S954StoreChannelModify, object>
    {
        public StoreChannelModify conditions { get; set; }

        protected override short ApiTag
        {
            get { return 954; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            // conditions must be set before Execute; ids already on it are replaced.
            sender.conditions = conditions;
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;

            return GetInfo(sender);
        }
    }
}
