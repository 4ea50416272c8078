using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// Sales and purchase orders through OrderManager (the order screens' view models need WPF), against the
    /// stand-in backend holding three orders of a store.
    /// </summary>
    public class OrdersTests : IDisposable
    {
        private const string Orders = @"[
 {""orderId"":""1"",""orderNo"":""D001"",""orderStatus"":""1"",""printStatus"":""0"",""payStatus"":""0"",""payType"":""1"",""salerPoiName"":""海边便利店"",""otherTotal"":10,""totalMoney"":12,
  ""orderItems"":[{""orderItemId"":""11"",""productId"":""p1"",""productName"":""矿泉水"",""price"":""2.5"",""quantity"":4,""isGift"":""0""},{""orderItemId"":""12"",""productName"":""纸巾"",""price"":""0"",""quantity"":1,""isGift"":""1""}]},
 {""orderId"":""2"",""orderNo"":""D002"",""orderStatus"":""6"",""printStatus"":""1"",""payStatus"":""1"",""payType"":""1"",""otherTotal"":20,""totalMoney"":20},
 {""orderId"":""3"",""orderNo"":""D003"",""orderStatus"":""9"",""printStatus"":""1"",""payStatus"":""1"",""payType"":""1"",""otherTotal"":30,""totalMoney"":30}]";

        private readonly DataStandIn _backend;
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> _dicts = BaseManager.CommonDicts;

        public OrdersTests()
        {
            // The order list (7911), its lines (7913) and the order details (7917) are one group of the stand-in.
            _backend = new DataStandIn(("order_791", Orders));
            BaseManager.CommonDicts = new Dictionary<string, List<KeyValuePair<string, string>>>
            {
                ["orderStatus"] = new List<KeyValuePair<string, string>> { Pair("0", "全部"), Pair("1", "待确认"), Pair("6", "待发货"), Pair("9", "已发货") },
                ["payType"] = new List<KeyValuePair<string, string>> { Pair("1", "货到付款") },
            };
        }

        public void Dispose()
        {
            _backend.Dispose();
            BaseManager.CommonDicts = _dicts;
        }

        private static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        // B1 (and B6's purchase-order list): the list of a status, page by page, as rows with their labels.
        [Fact]
        public void OrdersOfAStatusComeBackInPages()
        {
            var filter = new ShowOrderFilterModel { OrderStatus = Pair("1", "待确认") };
            var page = DataStandIn.Wait<QuavoTor.Model.Contract.R_List<R7911findPcOrderList>>(done =>
                OrderManager.GetOrdersForTypeNew(filter, new PaginationParam { PageNumber = 2, PageCount = 2 }, done, Assert.Fail));

            Assert.Equal(3, page.totalRows);
            Assert.Equal(2, page.totalPages);
            var row = new ShowOrderModel(page.data.Single());
            Assert.Equal("D003", row.OrderItem.orderNo);
            Assert.Equal("已发货", row.OrderStatus.Value);
            Assert.Equal("货到付款", row.PayType.Value);
        }

        // B2: an order opens with its products; a changed quantity marks the row for the change (B4).
        [Fact]
        public void OrderOpensWithItsProducts()
        {
            var orders = DataStandIn.Wait<List<R917>>(done => OrderManager.GetOrderProductsNew("1", (ok, msg, result) => { Assert.True(ok, msg); done(result); }));

            var detail = orders.First(o => o.orderId == "1");
            var rows = detail.orderItems.Select((p, i) => new ShowOrderProductModel(p, i + 1, true, false, false)).ToList();
            Assert.Equal(new[] { 4, 1 }, rows.Select(r => r.Quantity));
            Assert.Equal("是", rows[1].IsGift);
            Assert.True(rows[1].RowReadyOnly);
            Assert.False(rows[0].DataChanged);
            rows[0].Quantity = 3;
            Assert.True(rows[0].DataChanged);
        }

        // B3: confirming with the delivery date and driver (7623), shipping orders awaiting it (914).
        [Fact]
        public void OrdersAreConfirmedAndShipped()
        {
            var confirmed = DataStandIn.Wait<bool>(done => OrderManager.OrderConfirm("2026-12-15", "7", "1",
                new List<DealerConfirmOrderInfo> { new DealerConfirmOrderInfo { orderNo = "D001", confirmDate = "2026-12-14 10:00:00" } },
                (ok, msg, result) => done(ok)));
            Assert.True(confirmed);

            var shipped = DataStandIn.Wait<R914UpdataOrderStatus>(done => OrderManager.DeliverConfirm(
                new List<ShowOrderModel> { new ShowOrderModel(new R7911findPcOrderList { orderId = "2", orderStatus = "6", printStatus = "1", payStatus = "1" }) },
                done, Assert.Fail));
            Assert.NotNull(shipped);
        }

        // B4: the edited address and lines go out with the reason.
        [Fact]
        public void EditedOrderIsSubmitted()
        {
            var changes = new List<List915> { new List915 { orderItemId = "11", productId = "p1", price = 2.5, quantity = 3, reasonCode = "1", reasonRemark = "缺货" } };

            var result = DataStandIn.Wait<object>(done => OrderManager.SubmitOrderChanges("1", "海边路1号", changes, done, Assert.Fail));

            Assert.NotNull(result);
        }

        // B5 and B6: close, cancel and receive change the order's state (762).
        [Fact]
        public void OrdersAreClosedCancelledAndReceived()
        {
            Assert.True(DataStandIn.Wait<bool>(done => OrderManager.CloseOrder("D003", (ok, msg) => done(ok))));
            Assert.True(DataStandIn.Wait<bool>(done => OrderManager.CancelOrder("D001", (ok, msg) => done(ok))));
            Assert.True(DataStandIn.Wait<bool>(done => OrderManager.ReceiveOrder("D003", (ok, msg) => done(ok))));
        }

        // F1: a store row's 订单 button lists that store's orders, of every status.
        [Fact]
        public void StoreRowIsReadAsItsOrdersFilter()
        {
            var filter = ShowOrderFilterModel.OfStore(new ShowStoreModel(new Store1113 { storeName = "海边便利店" }));

            Assert.Equal("海边便利店", filter.SalerPoiName);
            Assert.Equal("0", filter.OrderStatus.Key);
        }

        // The rows' actions follow the status: confirm while awaiting confirmation, reconfirm while awaiting
        // shipment, receive once shipped and paid; the totals row sums the page.
        [Fact]
        public void RowActionsFollowTheOrderStatus()
        {
            var waiting = new ShowOrderModel(new R7911findPcOrderList { orderStatus = "1", printStatus = "0", payStatus = "0" });
            var sending = new ShowOrderModel(new R7911findPcOrderList { orderStatus = "6", printStatus = "0", payStatus = "0" });
            var shipped = new ShowOrderModel(new R7911findPcOrderList { orderStatus = "9", printStatus = "0", payStatus = "1" }) { PayStatus = Pair("1", "已支付") };
            shipped.UpDataConfirmContent();

            Assert.Equal("确认订单", waiting.ConfirmContent);
            Assert.True(waiting.WaitConfirm);
            Assert.Equal("重新确认", sending.ConfirmContent);
            Assert.False(sending.WaitConfirm);
            Assert.True(shipped.WaitReceive);
            Assert.False(shipped.OperationIsEnabled);
            var total = new ShowOrderModel(30, 1, 2, 33);
            Assert.True(total.IsSummary);
            Assert.Equal(33, total.OrderItem.totalMoney);
            Assert.Equal(0, total.OrderItem.voucher);
        }
    }
}
