/*
 * Sends request 923 with BaseManager's dealer and customer ids and the ChannelName property
 * written into the conditions object GetSender provides.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W923ChannelNewAddApiClient : BaseApiClient<S923ChannelNewAdd, object>
    {
        public string ChannelName { get; set; }

        protected override short ApiTag
        {
            get { return 923; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;
            // ChannelName is sent as pricetypeName; if it was never set the value sent is null.
            sender.conditions.pricetypeName = ChannelName;

            return GetInfo(sender);
        }

    }
}
