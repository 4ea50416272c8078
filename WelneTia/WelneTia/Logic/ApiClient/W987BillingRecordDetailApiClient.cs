/*
 * Sends request 987 with the public Conditions filter, whose dealerId Execute overwrites with
 * BaseManager's value before attaching it to the sender.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W987BillingRecordDetailApiClient : BaseApiClient<S987BillingRecordDetail, R987BillingRecordDetail>
    {
        protected override short ApiTag
        {
            get { return 987; }
        }

        public Conditions987 Conditions = new Conditions987();

        public override R_InfoResult<R987BillingRecordDetail> Execute()
        {
            var sender = GetSender();

            // Set before attachment, so the sender's conditions carry the current id on every
            // call.
            Conditions.dealerId = BaseManager.DealerId;

            sender.conditions = Conditions;

            return GetInfo(sender);
        }


    }
}
