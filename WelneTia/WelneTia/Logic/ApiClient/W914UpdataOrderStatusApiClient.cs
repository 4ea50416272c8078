/*
 * Sends request 914, building a fresh Conditions914 per call with BaseManager's dealer and
 * customer ids and the entries callers added to list.
 */
using System.Collections.Generic;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W914UpdataOrderStatusApiClient : BaseApiClient<S914UpdataOrderStatus, R914UpdataOrderStatus>
    {
        public List<List914> list = new List<List914>();

        protected override short ApiTag
        {
            get { return 914; }
        }

        public override R_InfoResult<R914UpdataOrderStatus> Execute()
        {
            var sender = GetSender();

            sender.conditions = new Conditions914();
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;

            // Copied to an array at call time; an empty list sends an empty array.
            sender.conditions.list = list.ToArray();

            return GetInfo(sender);
        }

    }
}
