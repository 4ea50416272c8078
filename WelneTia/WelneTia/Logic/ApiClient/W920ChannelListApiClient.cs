/*
 * Sends request 920 with the dealer id and the ChannelName property written into the conditions
 * object the sender already holds.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W920ChannelListApiClient : BaseApiClient<S920ChannelQuery, object>
    {
        public string ChannelName { get; set; }

        protected override short ApiTag
        {
            get { return 920; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            // No conditions object is created here, so GetSender must supply one before these
            // writes.
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.pricetypeName = ChannelName;

            return GetInfo(sender);
        }

    }
}
