/*
 * Wraps each order-meeting and distribution-order backend call in a static method. Each method
 * builds the matching API client, copies the caller's arguments into its request parameters and
 * starts the call. On completion the response is flattened for the caller into three values: the
 * success flag from GotData, a message and the payload. Most methods use ExecuteAsync and read Msg
 * and JData from an R_InfoResult envelope. GetPayVoucher instead uses ExecutePostAsync and reads
 * subMessage and data from an R_Rest_InfoResult envelope. The class keeps no fields, so the calls
 * do not depend on one another's order.
 */
using System;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient.RestApi;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
    public static class OrderMeetingManager
    {
        /// <summary>
        /// No request parameters are set, so the client is sent as constructed. getData is invoked
        /// from the completion callback passed to ExecuteAsync, not directly by this method.
        /// </summary>
        public static void GetOrderMeetingList(Action<bool, string, R990OrderMeeting<List990>> getData)
        {
            var api = new W990OrderMeetingApiClient();
            api.ExecuteAsync<R_InfoResult<R990OrderMeeting<List990>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }

        /// <summary>
        /// Paging is sent as text: PageNumber becomes pageNo and PageCount becomes pageSize. For
        /// example, page 2 with 20 rows is sent as pageNo "2" and pageSize "20", together with the
        /// activity id.
        /// </summary>
        public static void GetStoreFromList(PaginationParam currentPagination, string activityId, Action<bool, string, R990OrderMeeting<Store990>> getData)
        {
            var api = new W990StoreFromListApiClient()
            {
                parms =
                {
                    pageNo = currentPagination.PageNumber.ToString(),
                    pageSize = currentPagination.PageCount.ToString(),
                    activityId = activityId
                }
            };
            api.ExecuteAsync<R_InfoResult<R990OrderMeeting<Store990>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }

        /// <summary>
        /// Looks up stores by activity and SKU with no paging, so the reply is not limited by page
        /// size.
        /// </summary>
        public static void GetStoreFromProduct(string activityId, string sku, Action<bool, string, R990OrderMeeting<Store990>> getData)
        {
            var api = new W990StoreFromProductApiClient()
            {
                parms =
                {
                    activityId = activityId,
                    sku = sku
                }
            };
            api.ExecuteAsync<R_InfoResult<R990OrderMeeting<Store990>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }

        /// <summary>
        /// Mirrors GetStoreFromList but is typed to product rows, with the same string conversion
        /// of the paging values.
        /// </summary>
        public static void GetProductFromList(PaginationParam currentPagination, string activityId, Action<bool, string, R990OrderMeeting<Product990>> getData)
        {
            var api = new W990ProductFromListStoreApiClient()
            {
                parms =
                {
                    pageNo = currentPagination.PageNumber.ToString(),
                    pageSize = currentPagination.PageCount.ToString(),
                    activityId = activityId
                }
            };
            api.ExecuteAsync<R_InfoResult<R990OrderMeeting<Product990>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }

        /// <summary>
        /// Takes a store id instead of paging; the activity id and store id pass through unchanged.
        /// </summary>
        public static void GetProductFromStore(string activityId, string storeId, Action<bool, string, R990OrderMeeting<Product990>> getData)
        {
            var api = new W990ProductFromStoreApiClient()
            {
                parms =
                {
                    activityId =  activityId,
                    storeId = storeId
                }
            };
            api.ExecuteAsync<R_InfoResult<R990OrderMeeting<Product990>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }

        /// <summary>
        /// All three distribution-order calls share W991DistributionOrderApiClient, which is typed
        /// by the row model it returns. The OpType value chosen here, with paging, selects this
        /// listing. Paging values are set directly on the client rather than on a parms object.
        /// </summary>
        public static void GetDistributionOrder(PaginationParam currentPagination, Action<bool, string, R991DistributionOrder<Distribution991>> getData)
        {
            var api = new W991DistributionOrderApiClient<Distribution991>()
            {
                OpType = "1",
                PageNo = currentPagination.PageNumber.ToString(),
                PageSize = currentPagination.PageCount.ToString()
            };
            api.ExecuteAsync<R_InfoResult<R991DistributionOrder<Distribution991>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }
        /// <summary>
        /// Same client as GetDistributionOrder, with OpType "2" and an order id in place of paging,
        /// and typed to product rows.
        /// </summary>
        public static void GetProductFromDistribution(string orderId, Action<bool, string, R991DistributionOrder<Product991>> getData)
        {
            var api = new W991DistributionOrderApiClient<Product991>()
            {
                OpType = "2",
                OrderId = orderId
            };
            api.ExecuteAsync<R_InfoResult<R991DistributionOrder<Product991>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }
        public static void GetPayVoucher(string activityId, string storeCode, int type, Action<bool, string, Receipt7015> getData)
        {
            var api = new W7015ApiClient()
            {
                store =
                {
                    activityId = activityId,
                    storeCode = storeCode,
                    type = type
                }
            };
            // Unlike the other calls, the message is taken from subMessage and the payload from
            // data of the REST envelope.
            api.ExecutePostAsync<R_Rest_InfoResult<Receipt7015>>(result => getData(result.GotData(), result?.subMessage,
                                                                          result?.data));
        }
        /// <summary>
        /// Reuses the product-typed distribution client with OpType "3" for the given order. The
        /// caller receives the same three-value callback shape as GetProductFromDistribution.
        /// </summary>
        public static void UpdatePrintStatusForDistribution(string orderId, Action<bool, string, R991DistributionOrder<Product991>> getData)
        {
            var api = new W991DistributionOrderApiClient<Product991>()
            {
                OrderId = orderId,
                OpType = "3"
            };
            api.ExecuteAsync<R_InfoResult<R991DistributionOrder<Product991>>>(result =>
                                                              getData(result.GotData(), result?.Msg, result?.JData));
        }
    }
}
