/*
 * Sends request 922 with BaseManager's dealer id and the Ids string written into the sender's
 * existing conditions object.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W922ChannelDeleteApiClient : BaseApiClient<S922ChannelDelete, object>
    {
        public string Ids { get; set; }

        protected override short ApiTag
        {
            get { return 922; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            sender.conditions.dealerId = BaseManager.DealerId;
            // Ids is passed through as a single string; no splitting or checking happens here.
            sender.conditions.ids = Ids;

            return GetInfo(sender);
        }

    }
}
