/*
 * Fetches distribution orders through API 991 with a caller-chosen result type T. Execute asks
 * GetSender for a request on each call, copies OpType, OrderId, PageNo and PageSize onto it and
 * passes it to GetInfo, so set those four properties before Execute.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W991DistributionOrderApiClient<T> : BaseApiClient<S991DistributionOrder, R991DistributionOrder<T>>
    {

        protected override short ApiTag => 991;

        public override R_InfoResult<R991DistributionOrder<T>> Execute()
        {
            var sender = GetSender();
            sender.opType = OpType;
            sender.orderId = OrderId;
            sender.pageNo = PageNo;
            sender.pageSize = PageSize;
            return GetInfo(sender);
        }

        public string OpType { get; set; }

        public string OrderId { get; set; }

        public string PageNo { get; set; }

        public string PageSize { get; set; }
    }
}
