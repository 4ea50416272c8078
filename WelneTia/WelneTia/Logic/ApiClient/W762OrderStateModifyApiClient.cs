/*
 * Changes an order's state through API tag 762. The caller sets OrderNo and a State code, and
 * Execute adds the current customer id before GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W762OrderStateModifyApiClient : BaseApiClient<S762OrderStateModify, object>
    {
        /// <summary>
        /// The state codes are strings; State is not checked against them, so any string is sent.
        /// </summary>
        public const string Order_Cancel = "2";
        public const string Order_Close = "6";
        public const string Order_Receive = "4";
        public string State { get; set; }
        public string OrderNo { get; set; }
        protected override short ApiTag => 762;

        public override R_InfoResult<object> Execute()
        {
            var result = GetSender();
            result.opertype = State;
            result.orderno = OrderNo;
            // The customer always comes from BaseManager, never from the caller.
            result.customerid = BaseManager.CustomerId;
            return GetInfo(result);
        }
    }
}
