/*
 * Builds and sends order and exchange-order requests. Most public methods create a new API client
 * object, copy their arguments or filter fields onto its request (Conditions, Sender or fields on
 * the client itself), start an asynchronous call and pass the response to caller callbacks.
 * Clients started with ExecuteAsync are read through JData and Msg; those started with
 * ExecutePostAsync are read through data and subMessage. Callbacks come in two shapes: a
 * success/failure pair chosen by result.GotData(), or a single callback given the GotData() flag,
 * the message and the payload together. JsPrintOrderList makes no network call and opens the print
 * window instead.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// Stateless static facade: nothing is cached between calls, so each method can be called
    /// repeatedly or concurrently, and each call builds its own request object.
    /// </summary>
    public static class OrderManager
    {
        /// <summary>
        /// Marks every order in the list with the same status code in a single batched request,
        /// then passes the prepared client to SubmitOrderStatusChanges, which runs it and picks the
        /// callback.
        /// </summary>
        public static void DeliverConfirm(IList<ShowOrderModel> orderList, Action<R914UpdataOrderStatus> onSuccess, Action<string> onFailed)
        {
            var agent = new W914UpdataOrderStatusApiClient();

            // One entry is added per list item with no de-duplication, so an order that appears
            // twice is sent twice; an empty list still sends a request with an empty list.
            foreach(var item in orderList)
            {
                // Only orderId is read from each item, so OrderItem must be non-null for every
                // element.
                agent.list.Add(new List914() { orderId = item.OrderItem.orderId, orderStatus = "9" });
            }

            SubmitOrderStatusChanges(agent, onSuccess, onFailed);
        }

        /// <summary>
        /// Pages through order line items that match the filter; the page number and size come from
        /// currentPagination, and the R_List payload goes to successAction.
        /// </summary>
        public static void GetOrderChilds(ShowOrderFilterModel filter, PaginationParam currentPagination, Action<R_List<R7913findOrderItemByPage>> successAction, Action<string> onFailed)
        {
            var childAgent = new W7913findOrderItemByPageApiClient();

            // The offline saler and order type fields are set only when the channel key is not
            // "0"; for channel "0" they keep whatever defaults the Sender object has, and the
            // SalerType and OrderType selections are ignored.
            if(filter.OrderChannel.Key != "0")
            {
                childAgent.Sender.offlineSalerType = filter.SalerType.Key;
                childAgent.Sender.offlineOrderType = filter.OrderType.Key;
            }

            childAgent.Sender.offline = filter.OrderChannel.Key;
            childAgent.Sender.pageNo = currentPagination.PageNumber;
            childAgent.Sender.pageSize = currentPagination.PageCount;
            // Optional text filters map an empty string to null, so a blank box and an unset value
            // give the same request field; the key-based fields below are copied as they are.
            childAgent.Sender.beginDate = string.IsNullOrEmpty(filter.BeginDate) ? null : filter.BeginDate;
            childAgent.Sender.endDate = string.IsNullOrEmpty(filter.EndDate) ? null : filter.EndDate;
            childAgent.Sender.brandName = string.IsNullOrEmpty(filter.BrandName) ? null : filter.BrandName;
            childAgent.Sender.orderNo = string.IsNullOrEmpty(filter.OrderNo) ? null : filter.OrderNo;
            childAgent.Sender.orderStatus = filter.OrderStatus.Key;
            childAgent.Sender.orderSource = filter.OrderSource.Key;
            childAgent.Sender.completeBeginDate = string.IsNullOrEmpty(filter.CompleteBeginDate) ? null : filter.CompleteBeginDate;
            childAgent.Sender.completeEndDate = string.IsNullOrEmpty(filter.CompleteEndDate) ? null : filter.CompleteEndDate;
            childAgent.Sender.salerPoiName = string.IsNullOrEmpty(filter.SalerPoiName) ? null : filter.SalerPoiName;
            childAgent.Sender.productName = string.IsNullOrEmpty(filter.ProductName) ? null : filter.ProductName;
            childAgent.Sender.srMobile = string.IsNullOrEmpty(filter.SrMobile) ? null : filter.SrMobile;
            childAgent.Sender.srName = string.IsNullOrEmpty(filter.SrName) ? null : filter.SrName;
            // The deliver-man key goes through the same empty-to-null rule, so a selection with an
            // empty key sends no deliver man.
            childAgent.Sender.deliverManId = string.IsNullOrEmpty(filter.SelectDeliverMan.Key) ? null : filter.SelectDeliverMan.Key;

            // The callback runs when the asynchronous post completes; on failure the caller sees
            // only subMessage, not the payload.
            childAgent.ExecutePostAsync(result =>
            {
                if(result.GotData())
                {
                    successAction?.Invoke(result.data);
                }
                else
                {
                    onFailed?.Invoke(result.subMessage);
                }
            });

        }

        /// <summary>
        /// Fetches the order summary with no parameters; onFailed may be left out, in which case a
        /// failed call is silently dropped.
        /// </summary>
        public static void GetOrderOverview(Action<R731QueryOrder> successAction, Action<string> onFailed = null)
        {
            var agent = new W731OrderOverviewApiClient();

            agent.ExecuteAsync(result =>
            {
                if(result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }

        /// <summary>
        /// Loads the details of one order; unlike the paired-callback methods it always invokes
        /// resultAction, so the caller must check the bool before using the R917 payload.
        /// </summary>
        public static void GetOrderProducts(string orderId, Action<bool, string, R917> resultAction)
        {
            var agent = new W912OrderDetailApiClient();
            // Conditions is created here before orderId is set on it.
            agent.Conditions = new Conditions912();
            agent.Conditions.orderId = orderId;
            agent.ExecuteAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }

        /// <summary>
        /// Shorthand overload that queries by order ids only: with orgId null the dealer fields
        /// below are never set.
        /// </summary>
        public static void GetOrderProductsNew(string orderIds, Action<bool, string, List<R917>> resultAction)
        {
            GetOrderProductsNew(orderIds, null, null, resultAction);
        }

        /// <summary>
        /// Requests print-ready detail for several orders at once; orderIds and orderNos are passed
        /// as single strings, and the result is a list with one R917 per order returned.
        /// </summary>
        public static void GetOrderProductsNew(string orderIds,string orderNos,string orgId, Action<bool, string, List<R917>> resultAction)
        {
            var agent = new W7917getPrintOrderListApiClient();
            agent.Sender.orderIds = orderIds;
            agent.Sender.orderNos = orderNos;

            // One orgId value is written to both dealerCode and dealerId through a chained
            // assignment; null or empty leaves both unset.
            if (!string.IsNullOrEmpty(orgId))
                agent.Sender.dealerCode = agent.Sender.dealerId = orgId;

            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// Queries one page of orders through the ExecuteAsync client; GetOrdersForTypeNew below
        /// builds a similar query for the post-based client with more filter fields.
        /// </summary>
        public static void GetOrdersForType(ShowOrderFilterModel filter, PaginationParam currentPagination, Action<R911QueryOrder> successAction, Action<string> onFailed)
        {
            var agent = new W911QueryOrderApiClient();

            agent.Conditions = new Conditions911();
            // DstCustomerId, DealerName, DeliverMan and SrName are copied as they are, so an empty
            // string is sent as an empty string, unlike the date and name fields mapped to null.
            agent.Conditions.dstCustomerId = filter.DstCustomerId;
            agent.Conditions.dealerName = filter.DealerName;
            agent.Conditions.orderStatus = filter.OrderStatus.Key;
            agent.Conditions.pageNo = currentPagination.PageNumber;
            agent.Conditions.pageSize = currentPagination.PageCount;
            agent.Conditions.beginDate = string.IsNullOrEmpty(filter.BeginDate) ? null : filter.BeginDate;
            agent.Conditions.endDate = string.IsNullOrEmpty(filter.EndDate) ? null : filter.EndDate;
            agent.Conditions.orderNo = string.IsNullOrEmpty(filter.OrderNo) ? null : filter.OrderNo;
            agent.Conditions.orderSource = filter.OrderSource.Key;
            agent.Conditions.payType = filter.PayType.Key;
            agent.Conditions.salerPoiName = string.IsNullOrEmpty(filter.SalerPoiName) ? null : filter.SalerPoiName;
            agent.Conditions.printStatus = filter.PrintStatus.Key;
            agent.Conditions.payStatus = filter.PayStatus.Key;
            agent.Conditions.deliverMan = filter.DeliverMan;
            agent.Conditions.srName = filter.SrName;
            agent.Conditions.completeBeginDate = string.IsNullOrEmpty(filter.CompleteBeginDate) ? null : filter.CompleteBeginDate;
            agent.Conditions.completeEndDate = string.IsNullOrEmpty(filter.CompleteEndDate) ? null : filter.CompleteEndDate;
            // The modification status, user and time range come from the OrderModity* and Modity*
            // filter properties.
            agent.Conditions.updateStatus = filter.OrderModityStatus.Key;
            agent.Conditions.updatedBy = string.IsNullOrEmpty(filter.UpdatedBy) ? null : filter.UpdatedBy;
            agent.Conditions.updatedStartTime = string.IsNullOrEmpty(filter.ModityBeginDate) ? null : filter.ModityBeginDate;
            agent.Conditions.updatedEndTime = string.IsNullOrEmpty(filter.ModityEndDate) ? null : filter.ModityEndDate;
            agent.ExecuteAsync(result =>
            {
                if(result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }

        /// <summary>
        /// Post-based order list query. It uses the same channel rule as GetOrderChilds and adds
        /// pickup-person, acceptance and role fields; the R_List payload goes to successAction.
        /// </summary>
        public static void GetOrdersForTypeNew(ShowOrderFilterModel filter, PaginationParam currentPagination, Action<R_List<R7911findPcOrderList>> successAction, Action<string> onFailed)
        {
            var agent = new W7911findPcOrderListApiClient();

            // Same rule as in GetOrderChilds: offline saler and order types are sent only for
            // channel keys other than "0".
            if (filter.OrderChannel.Key != "0")
            {
                agent.Sender.offlineSalerType = filter.SalerType.Key;
                agent.Sender.offlineOrderType = filter.OrderType.Key;
            }

            agent.Sender.offline = filter.OrderChannel.Key;
            agent.Sender.dstCustomerId = filter.DstCustomerId;
            agent.Sender.dealerName = filter.DealerName;
            agent.Sender.orderStatus = filter.OrderStatus.Key;
            agent.Sender.pageNo = currentPagination.PageNumber;
            agent.Sender.pageSize = currentPagination.PageCount;
            agent.Sender.beginDate = string.IsNullOrEmpty(filter.BeginDate) ? null : filter.BeginDate;
            agent.Sender.endDate = string.IsNullOrEmpty(filter.EndDate) ? null : filter.EndDate;
            agent.Sender.orderNo = string.IsNullOrEmpty(filter.OrderNo) ? null : filter.OrderNo;
            agent.Sender.orderSource = filter.OrderSource.Key;
            agent.Sender.payType = filter.PayType.Key;
            agent.Sender.salerPoiName = string.IsNullOrEmpty(filter.SalerPoiName) ? null : filter.SalerPoiName;
            agent.Sender.printStatus = filter.PrintStatus.Key;
            agent.Sender.payStatus = filter.PayStatus.Key;
            agent.Sender.deliverMan = filter.DeliverMan;
            // PstName, DeliverMan, SrName, DstCustomerId, DealerName and Role are copied without
            // the empty-to-null mapping.
            agent.Sender.pstName = filter.PstName;
            agent.Sender.isPstAccept = filter.PstAccept.Key;
            agent.Sender.srName = filter.SrName;
            agent.Sender.completeBeginDate = string.IsNullOrEmpty(filter.CompleteBeginDate) ? null : filter.CompleteBeginDate;
            agent.Sender.completeEndDate = string.IsNullOrEmpty(filter.CompleteEndDate) ? null : filter.CompleteEndDate;
            agent.Sender.updateStatus = filter.OrderModityStatus.Key;
            agent.Sender.updatedBy = string.IsNullOrEmpty(filter.UpdatedBy) ? null : filter.UpdatedBy;
            agent.Sender.updatedStartTime = string.IsNullOrEmpty(filter.ModityBeginDate) ? null : filter.ModityBeginDate;
            agent.Sender.updatedEndTime = string.IsNullOrEmpty(filter.ModityEndDate) ? null : filter.ModityEndDate;
            agent.Sender.role = filter.Role;
            agent.ExecutePostAsync(result =>
            {
                if(result.GotData())
                {
                    successAction?.Invoke(result.data);
                }
                else
                {
                    onFailed?.Invoke(result.subMessage);
                }
            });
        }

        /// <summary>
        /// Fetches the print order list for a string of order ids; the flag, message and payload
        /// always reach the single callback.
        /// </summary>
        public static void GetPrintOrders(string orderIds, Action<bool, string, R917QueryPrintOrderList> successAction)
        {
            W917QueryPrintOrderListApiClient agent = new W917QueryPrintOrderListApiClient();
            // Conditions is used without being assigned here, unlike GetOrderProducts, which
            // creates its own Conditions912.
            agent.Conditions.orderIds = orderIds;

            agent.ExecuteAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }

        /// <summary>
        /// Turns a JSON payload into a comma-separated string and opens the print window with it.
        /// Example: {"list":[101,102,103]} gives Info "101,102,103".
        /// </summary>
        public static void JsPrintOrderList(string jsonData)
        {
            // The input must be a JSON object whose "list" member is an array; for any other shape
            // the casts yield null and the loop below fails.
            var array = (JsonConvert.DeserializeObject(jsonData) as JObject).GetValue("list") as JArray;
            var sb = new StringBuilder();

            foreach (var item in array)
            {
                // Each element is read as a primitive JValue, so nested objects or arrays in the
                // list are not supported.
                JValue value = item as JValue;
                sb.Append(value.Value);

                // The check compares token instances, not values, so equal values earlier in the
                // list do not stop the loop; it ends the loop on the last token before a separator
                // is added, leaving no trailing comma.
                if (ReferenceEquals(item, array.Last))
                    break;

                sb.Append(",");
            }

            // An empty list gives an empty Info string, and the window is still opened.
            var data = new DeliverModel { Info = sb.ToString(), Header = "文档" };

            // Navigation goes through the current WindowNaviService by view key, passing the
            // DeliverModel as the navigation parameter.
            WindowNaviService.Current.Navigate("PrintWindow", data);
        }

        /// <summary>
        /// Sends the delivery date, deliverer, delivery type and the confirmed order entries in one
        /// post; the callback gets the GotData() flag, subMessage and payload.
        /// </summary>
        public static void OrderConfirm(string deliverDate, string deliverMan, string deliverType, List<DealerConfirmOrderInfo> orderNos, Action<bool, string, R7623dealerConfirmOrder> callbackAction)
        {
            var agent = new W7623dealerConfirmOrderApiClient();
            agent.Sender.deliverDate = deliverDate;
            agent.Sender.deliverMan = deliverMan;
            agent.Sender.orderNos = orderNos;
            agent.Sender.deliverType = deliverType;
            agent.ExecutePostAsync(result =>
            {
                callbackAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// Saves edits to one order: a new address and the full product list.
        /// </summary>
        public static void SubmitOrderChanges(string orderId, string address, IList<List915> productList,Action<object> successAction , Action<string> onFailed)
        {
            var agent = new W915UpdataOrderApiClient();
            agent.orderId = orderId;
            agent.address = address;
            // ToArray copies the list into a new array when the request is built, so later changes
            // to productList do not affect it; productList must not be null.
            agent.list = productList.ToArray();

            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }

        /// <summary>
        /// Updates the print status for the orders in a single id string, using the post client and
        /// the paired success and failure callbacks.
        /// </summary>
        public static void SubmitPrintStatusChanges(string orders, Action<object> successAction, Action<string> onFailed)
        {
            W7916updateOrderPrintStatusByOrderIdsApiClient agent = new W7916updateOrderPrintStatusByOrderIdsApiClient();
            agent.Sender.orderIds = orders;

            agent.ExecutePostAsync(result =>
            {
                if (result.GotData())
                {
                    successAction?.Invoke(result.data);
                }
                else
                {
                    onFailed?.Invoke(result.subMessage);
                }
            });
        }

        /// <summary>
        /// CancelOrder, CloseOrder and ReceiveOrder are identical except for the State code set on
        /// the shared W762 client: "2", "6" and "4".
        /// </summary>
        public static void CancelOrder(string orderNo, Action<bool, string> callbackAction)
        {
            var agent = new W762OrderStateModifyApiClient();
            agent.State = "2";
            agent.OrderNo = orderNo;

            agent.ExecuteAsync(result =>
            {
                callbackAction?.Invoke(result.GotData(), result.Msg);
            });
        }

        public static void CloseOrder(string orderNo, Action<bool, string> callbackAction)
        {
            var agent = new W762OrderStateModifyApiClient();
            agent.State = "6";
            agent.OrderNo = orderNo;

            agent.ExecuteAsync(result =>
            {
                callbackAction?.Invoke(result.GotData(), result.Msg);
            });
        }

        public static void ReceiveOrder(string orderNo, Action<bool, string> callbackAction)
        {
            var agent = new W762OrderStateModifyApiClient();
            agent.State = "4";
            agent.OrderNo = orderNo;

            agent.ExecuteAsync(result =>
            {
                callbackAction?.Invoke(result.GotData(), result.Msg);
            });
        }

        public static void GetCloseOrCancelCauseList(Action<bool, string, List<KeyValuePair<string, string>>> callbackAction)
        {

        }

        #region private

        /// <summary>
        /// Shared tail of DeliverConfirm: it runs an already filled W914 client and calls
        /// successAction with JData or onFailed with Msg.
        /// </summary>
        private static void SubmitOrderStatusChanges(W914UpdataOrderStatusApiClient agent, Action<R914UpdataOrderStatus> successAction, Action<string> onFailed)
        {
            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }


        #endregion

        #region 换货单
        /// <summary>
        /// 获取换货商品单 列表
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="callbackAction"></param>
        public static void GetExchangeGoodsList(ShowExchangeGoodsFilterModel filter, PaginationParam pagination, Action<R_Rest_InfoResult<R_List<List7905>>> callbackAction)
        {
            // Both exchange-goods queries map the same filter fields; the list query also sends
            // the page number and size.
            var agent = new W7905ExchangeGoodsApiClient();
            agent.Sender.closedName = filter.CloseUserName;
            agent.Sender.code = filter.Code;
            agent.Sender.confirmedName = filter.ConfirmUserName;
            agent.Sender.createdAc = filter.CreateUserAc;
            agent.Sender.createdName = filter.CreateUserName;
            // Each optional date bound is sent as null when unset, otherwise as the string from
            // ToTodayString on the date value.
            agent.Sender.geConfirmed = filter.ConfirmStartTime == null ? null : filter.ConfirmStartTime.Value.ToTodayString();
            agent.Sender.leConfirmed = filter.ConfirmEndTime == null ? null : filter.ConfirmEndTime.Value.ToTodayString();
            agent.Sender.geGreated = filter.SubmitStartTime == null ? null : filter.SubmitStartTime.Value.ToTodayString();
            agent.Sender.leGreated = filter.SubmitEndTime == null ? null : filter.SubmitEndTime.Value.ToTodayString();
            agent.Sender.pageNo = pagination.PageNumber;
            agent.Sender.pageSize = pagination.PageCount;
            agent.Sender.storeMobile = filter.SalerAccount;
            agent.Sender.storeName = filter.SalerName;
            agent.Sender.status = filter.SelectedStatus.Key;
            agent.Sender.updatedName = filter.UpdateUserName;
            agent.ExecutePostAsync(result =>
            {
                // Unlike the other methods, the whole result object is handed over, so the caller
                // reads the success state and message from it.
                callbackAction?.Invoke(result);
            });
        }

        /// <summary>
        /// 导出换货发货单
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="callbackAction"></param>
        public static void GetExchangeGoodsExportList(ShowExchangeGoodsFilterModel filter, Action<bool, string, R7906ExportExchangeGoods> callbackAction)
        {
            // Same filter mapping as GetExchangeGoodsList but without paging; the export result
            // arrives as R7906ExportExchangeGoods.
            var agent = new W7906ExportExchangeGoodsApiClient();
            agent.Sender.closedName = filter.CloseUserName;
            agent.Sender.code = filter.Code;
            agent.Sender.confirmedName = filter.ConfirmUserName;
            agent.Sender.createdAc = filter.CreateUserAc;
            agent.Sender.createdName = filter.CreateUserName;
            agent.Sender.geConfirmed = filter.ConfirmStartTime == null ? null : filter.ConfirmStartTime.Value.ToTodayString();
            agent.Sender.leConfirmed = filter.ConfirmEndTime == null ? null : filter.ConfirmEndTime.Value.ToTodayString();
            agent.Sender.geGreated = filter.SubmitStartTime == null ? null : filter.SubmitStartTime.Value.ToTodayString();
            agent.Sender.leGreated = filter.SubmitEndTime == null ? null : filter.SubmitEndTime.Value.ToTodayString();
            agent.Sender.storeMobile = filter.SalerAccount;
            agent.Sender.storeName = filter.SalerName;
            agent.Sender.status = filter.SelectedStatus.Key;
            agent.Sender.updatedName = filter.UpdateUserName;
            agent.ExecutePostAsync(result =>
            {
                callbackAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }


        /// <summary>
        /// 修改换货单状态(保存、作废、发布)
        /// </summary>
        /// <param name="modifyType">确认、保存、取消</param>
        /// <returns></returns>
        public static void ModifyExchangeOrderStatus(string modifyType, List<string> returnsIdList, Action<bool, string, object> resultAction)
        {
            // One modifyType value is applied to every id in returnsIdList in a single request.
            var agent = new W7903ModifyExchangeOrderStatusApiClient();
            agent.Sender.modifyType = modifyType;
            // A null id list gives a null array instead of an exception.
            agent.Sender.returnsIdList = returnsIdList?.ToArray();
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }
        /// <summary>
        /// 新增(提交)或者修改(保存)换货单(包含单头&amp;单身)
        /// </summary>
        /// <param name="prods">提交的商品</param>
        /// <param name="saveType">提交类型 提交/保存</param>
        /// <param name="returnsId"></param>
        /// <param name="resultAction"></param>
        public static void UpdateExchangeOrder(IEnumerable<ShowOrderProductModel> prods, string storeCode, string saveType, string returnsId, Action<bool, string, object,string> resultAction)
        {
            // The callback gets a fourth argument, subCode as a string, in addition to the usual
            // flag, message and payload.
            var agent = new W7902UpdateExchangeOrderApiClient();
            // Select is lazy; the ToArray below reads ReturnCount and Product7904.prodId at that
            // moment, so each product needs a non-null Product7904, and a null prods sends a null
            // ProductList.
            var s7902Prods = prods?.Select(showModel => new S7902Product()
            {
                Count = showModel.ReturnCount,
                ProdId = showModel.Product7904.prodId
            });
            agent.Sender.ProductList = s7902Prods?.ToArray();
            agent.Sender.ReturnsId = returnsId;
            agent.Sender.SaveType = saveType;
            agent.Sender.StoreCode = storeCode;
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data, result.subCode.ToString());
            });
        }

        /// <summary>
        /// 获取换货详情
        /// </summary>
        /// <param name="getType">获取类型0-只获取不锁定,1-获取并锁定</param>
        /// <param name="returnsId">换货单ID</param>
        /// <param name="resultAction"></param>
        public static void GetExchangeOrder(string getType, string returnsId, Action<bool, string, R_ExchangeOrder7904> resultAction)
        {
            // getType is passed through as given; the parameter doc lists 0 for fetch only and 1
            // for fetch and lock, and UnLockExchangeOrder releases the lock.
            var agent = new W7904ExchangeOrderApiClient();
            agent.Sender.getType = getType;
            agent.Sender.returnsId = returnsId;
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// 换货单解锁
        /// </summary>
        /// <param name="returnsId">换货单ID</param>
        /// <param name="resultAction"></param>
        public static void UnLockExchangeOrder(string returnsId, Action<bool, string, R_Base> resultAction)
        {
            // Sends only the exchange order id to release a lock taken through GetExchangeOrder.
            var agent = new W7908ExchangeOrderUnlockApiClient();
            agent.Sender.returnsId = returnsId;
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="salerInfo"></param>
        /// <param name="resultAction"></param>
        public static void GetStoreList(string salerInfo, PaginationParam paginationParam, Action<bool, string, R_List<Store1113>> resultAction)
        {
            // Only the page number comes from paginationParam; the page size is always
            // Consts.MaxPageSize_ListQuery, so PageCount is ignored.
            var agent = new W1113ExchangeStoreListApiClient();
            agent.Sender.salerInfo = salerInfo;
            agent.Sender.pageNo = paginationParam.PageNumber;
            agent.Sender.pageSize = Consts.MaxPageSize_ListQuery;
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// 获取门店相关的商品品牌
        /// </summary>
        /// <param name="storeCode"></param>
        /// <param name="resultAction"></param>
        public static void GetStoreBrands(string storeCode, Action<bool, string, R_ProdBrandList6114> resultAction)
        {
            // Lists brands for one store code; the brand codes feed GetBrandProds.
            var agent = new W6114ExchangeProdBrandListApiClient();
            agent.Sender.storeCode = storeCode;
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// Lists a brand's products for a store, choosing the client by whether a product name is
        /// given.
        /// </summary>
        public static void GetBrandProds(string storeCode, string brandCode, string prodName, Action<bool, string, R_BrandProdList6115> resultAction)
        {
            W6115ExchangeBrandProdListApiClient agent = null;
            // A null or empty prodName uses the W6115 client; otherwise the W6116 client carries
            // the name as an extra filter.
            if (string.IsNullOrEmpty(prodName))
            {
                agent = new W6115ExchangeBrandProdListApiClient();
            }
            else
            {
                // The W6116 client is stored in the W6115-typed variable, and the cast reaches
                // prodName through the Sender as typed on W6116.
                agent = new W6116ExchangeBrandProdListApiClient();
                (agent as W6116ExchangeBrandProdListApiClient).Sender.prodName = prodName;
            }
            // Store and brand codes are set after the choice, so they apply to both clients.
            agent.Sender.storeCode = storeCode;
            agent.Sender.brandCode = brandCode;
            agent.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        ///  创建线下定货单实现(POS系统用)-互动卡短信接口接收订单号
        /// </summary>
        /// <param name="model"></param>
        /// <param name="resultAction"></param>
        public static void CreateOfflineOrder(ShowCreateOfflineOrderModel model, Action<bool, string, R7099offlineOrderCreated> resultAction)
        {
            // Fills two nested condition blocks from one model: order-create data and a
            // shopping-cart block; StoreCustomerId fills customerId in both and the proxied store
            // customer, and OrderType.Key is set in both.
            var agent = new W7099offlineOrderCreatedApiClient();
            agent.Sender.orderCreateCondition.addressId = model.AddressId;
            agent.Sender.orderCreateCondition.apiRemark = model.Remark;
            agent.Sender.orderCreateCondition.apiOrderSource = model.OrderSource;
            agent.Sender.orderCreateCondition.offlineOrderType = model.OrderType.Key;
            agent.Sender.orderCreateCondition.customerId = model.StoreCustomerId;
            agent.Sender.shopCar704Condition.prodInfos = model.ProdInfos;
            agent.Sender.shopCar704Condition.opType = "1";
            agent.Sender.shopCar704Condition.proxiedStoreCustomerId = model.StoreCustomerId;
            // The dealer filter comes from the static BaseManager.DealerId at the time of the
            // call, not from the model.
            agent.Sender.shopCar704Condition.filterDealerId = BaseManager.DealerId;
            agent.Sender.shopCar704Condition.offlineOrderType = model.OrderType.Key;
            agent.Sender.shopCar704Condition.customerId = model.StoreCustomerId;
            agent.ExecutePostAsync(res =>
            {
                resultAction?.Invoke(res.GotData(), res.subMessage, res.data);
            });
        }
        #endregion


    }
}
