/*
 * Sends request 988 with the public Conditions object as the request conditions and only
 * BaseManager's dealer id written in; other fields come from the caller.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W988MinOrderAmountApiClient : BaseApiClient<S988MinOrderAmount, R988MinOrderAmount>
    {
        public Conditions988 Conditions = new Conditions988();
        protected override short ApiTag
        {
            get { return 988; }
        }

        public override R_InfoResult<R988MinOrderAmount> Execute()
        {
            var sender = GetSender();
            sender.conditions = Conditions;
            // Written after attachment, replacing any dealerId the caller set.
            sender.conditions.dealerId = BaseManager.DealerId;

            return GetInfo(sender);
        }
    }
}
