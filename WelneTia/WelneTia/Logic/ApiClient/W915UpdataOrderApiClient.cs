/*
 * Sends request 915 to change an order: Execute builds a new Conditions915 holding BaseManager's
 * dealer and customer ids, orderId, the address and the list array.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W915UpdataOrderApiClient : BaseApiClient<S915UpdataOrder, object>
    {
        protected override short ApiTag
        {
            get { return 915; }
        }

        public string orderId;

        public string changedCause;

        public string address;

        public string ChangedDescription;

        public List915[] list;

        public override R_InfoResult<object> Execute()
        {
            var sender = GetSender();

            sender.conditions = new Conditions915();
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;

            sender.conditions.orderId = orderId;
            // The address field is sent under the name dealerSalerAddress.
            sender.conditions.dealerSalerAddress = address;

            // The array is attached as is, so a list left unset goes out as null.
            sender.conditions.list = list;

            return GetInfo(sender);
        }

    }
}
