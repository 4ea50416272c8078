/*
 * Static helpers that each build one API client, copy the caller's arguments plus the current user
 * or dealer id from BaseManager into its Sender, and run the request asynchronously. Results reach
 * the caller only through the callback, as the GotData flag, the subMessage text and the data
 * payload. When the callback is null the response is dropped. The two confirm methods and the
 * count use GET, and the two order queries use POST with paging and filter fields. No state is
 * kept between calls.
 */
using System;
using WelneTia.Logic.ApiClient;
using QuavoTor.Service.Pagination;
using QuavoTor.Model.Contract;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.Manager
{
    public static class DistributorManager
    {
        /// <summary>
        /// 确认分销商补货
        /// </summary>
        public static void ConfirmRestock(string orderNo, string endDateAnticipated, string timeBucket, Action<bool, string, Object> getDataAction=null)
        {
            // A fresh client is built on every call, so Sender values set here never carry over
            // into another request.
            var api = new W5375ConfirmRestockApiClient();

            api.Sender.orderNo = orderNo;
            api.Sender.endDateAnticipated = endDateAnticipated;
            api.Sender.timeBucket = timeBucket;
            // The operator is taken from BaseManager.UserPeople at call time rather than from a
            // parameter.
            api.Sender.operatorName = BaseManager.UserPeople;

            // The callback runs only once the request completes; if no callback was passed, the
            // caller gets no sign of success or failure.
            api.ExecuteGetAsync(result => {
                if (getDataAction != null)
                {
                    getDataAction(result.GotData(), result.subMessage, result.data);
                }
            }, true);
        }

        /// <summary>
        /// 确认分销商退货
        /// </summary>
        public static void ConfirmReturn(string orderNo, Action<bool, string, Object> getDataAction = null)
        {
            var api = new W5376ConfirmReturnApiClient();

            api.Sender.orderNo = orderNo;
            api.Sender.operatorName = BaseManager.UserPeople;

            api.ExecuteGetAsync(result =>
            {
                if (getDataAction != null)
                {
                    getDataAction(result.GotData(), result.subMessage, result.data);
                }
            }, true);
        }

        /// <summary>
        /// 分销商统计
        /// </summary>
        public static void GetDistributorCount(Action<bool, string, R_DistributorCount> getDataAction)
        {
            var api = new W5377DistributorCountApiClient();
            // The count is always scoped to BaseManager.DealerId; the caller cannot choose a
            // dealer.
            api.Sender.dealerCode = BaseManager.DealerId;

            api.ExecuteGetAsync(result =>
            {
                if (getDataAction != null)
                {
                    getDataAction(result.GotData(), result.subMessage, result.data);
                }
            }, true);
        }

        /// <summary>
        /// 查询补货订单
        /// </summary>
        public static void GetRestockOrders(ShowDistributorFilterModel filter, PaginationParam currentPagination, Action<bool, string, R_List<R_DistributorRestock>> resultAction)
        {
            var api = new W5370DistributorRestockApiClient();
            // PageCount is sent as the page size, so PageNumber 2 with PageCount 20 asks for the
            // second page of 20 rows; a null currentPagination throws here before any request.
            api.Sender.PageNo = currentPagination.PageNumber;
            api.Sender.PageSize = currentPagination.PageCount;

            // OrderStatus.Key is read without a null check, so a null filter or OrderStatus throws
            // before the request is sent.
            api.Sender.Status = filter.OrderStatus.Key;
            api.Sender.DistributorName = filter.DistributorName;
            api.Sender.OrderNo = filter.OrderNo;
            api.Sender.OrderStartDate = filter.BeginDate;
            api.Sender.OrderEndDate = filter.EndDate;
            api.Sender.ProdName = filter.SkuName;
            api.Sender.DealerCode = BaseManager.DealerId;

            // Unlike the confirm and count calls, the order queries go out as POST.
            api.ExecutePostAsync(result =>
            {
                if (resultAction != null) resultAction(result.GotData(), result.subMessage, result.data);
            }, true);
        }

        /// <summary>
        /// 查询退货订单
        /// </summary>
        public static void GetReturnOrders(ShowDistributorFilterModel filter, PaginationParam currentPagination, Action<bool, string, R_List<R_DistributorReturn>> resultAction)
        {
            var api = new W5371DistributorReturnApiClient();
            api.Sender.PageNo = currentPagination.PageNumber;
            api.Sender.PageSize = currentPagination.PageCount;

            // The filter mapping is identical to GetRestockOrders; only the client and result type
            // differ.
            api.Sender.Status = filter.OrderStatus.Key;
            api.Sender.DistributorName = filter.DistributorName;
            api.Sender.OrderNo = filter.OrderNo;
            api.Sender.OrderStartDate = filter.BeginDate;
            api.Sender.OrderEndDate = filter.EndDate;
            api.Sender.ProdName = filter.SkuName;
            api.Sender.DealerCode = BaseManager.DealerId;

            api.ExecutePostAsync(result =>
            {
                if (resultAction != null) resultAction(result.GotData(), result.subMessage, result.data);
            }, true);
        }
    }
}
