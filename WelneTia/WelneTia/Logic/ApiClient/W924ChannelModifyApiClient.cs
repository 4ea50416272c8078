/*
 * Sends request 924 using the caller's ChannelChanged object as the conditions, with the dealer id
 * from BaseManager written in afterward.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W924ChannelModifyApiClient : BaseApiClient<S924ChannelModify, object>
    {
        public ChannelModify ChannelChanged { get; set; }

        protected override short ApiTag
        {
            get { return 924; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            // ChannelChanged must be set before Execute; any dealerId it carries is replaced.
            sender.conditions = ChannelChanged;
            sender.conditions.dealerId = BaseManager.DealerId;

            return GetInfo(sender);
        }

    }
}
