/*
 * Fetches a list of orders from the order service. The constructor creates an S7911findPcOrderList
 * and the caller sets its filters; ExecutePost then posts it to the findPcOrderList path and reads
 * the reply as an R_List of R7911findPcOrderList.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class W7911findPcOrderListApiClient : BaseOrderRestApiClient<S7911findPcOrderList, R_List<R7911findPcOrderList>>
    {              
        public S7911findPcOrderList Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/api/order/7911/v1/findPcOrderList"; }
        }
        public W7911findPcOrderListApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R_List<R7911findPcOrderList>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }    
}
