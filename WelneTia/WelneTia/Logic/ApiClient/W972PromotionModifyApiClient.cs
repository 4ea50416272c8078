/*
 * Sends request 972 using the public conditions object as the request conditions, with only
 * BaseManager's dealer id written in; no customer id is set here.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;


namespace WelneTia.Logic.ApiClient
{
    public class W972PromotionModifyApiClient : BaseApiClient<S972PromotionModify, R972PromotionModify>
    {
        /// <summary>
        /// Reused across calls; fields callers set remain for the next Execute.
        /// </summary>
        public Conditions972 conditions = new Conditions972();
        protected override short ApiTag
        {
            get { return 972; }
        }

        public override R_InfoResult<R972PromotionModify> Execute()
        {
            var sender = GetSender();
            sender.conditions = conditions;
            sender.conditions.dealerId = BaseManager.DealerId;

            return GetInfo(sender);
        }

    }
}
