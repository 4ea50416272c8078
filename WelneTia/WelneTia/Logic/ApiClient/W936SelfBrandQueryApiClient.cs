/*
 * Sends request 936 after writing only BaseManager's dealer id into the conditions object that the
 * sender from GetSender already holds; nothing else is set.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W936SelfBrandQueryApiClient : BaseApiClient<S936SelfBrandQuery, object>
    {
        protected override short ApiTag
        {
            get { return 936; }
        }

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();
            sender.conditions.dealerId = BaseManager.DealerId;

            return GetInfo(sender);
        }

    }
}
