/*
 * Posts a tag-932 request built from the caller's Condition and StoreType, stamping the current
 * BaseManager.DealerId into the conditions first.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W932OnSaleApiClient : BaseApiClient<S932OnSale,object>
    {
        public Condition932 Condition { get; set; }
        public string StoreType { get; set; }

        protected override short ApiTag
        {
            get { return 932; }
        }

        public override R_InfoResult<object> Execute()
        {
            S932OnSale sender = this.GetSender();
            sender.conditions = Condition;
            // Condition must be set before Execute or this line throws; the dealer id is written
            // into the caller's own Condition object.
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.storeType = StoreType;
            return this.PostInfo(sender);
        }
    }
}
