/*
 * Drives exchange orders, third-party restock and return orders, offline orders, orders placed for
 * a store, and order-meeting lists through OrderManager, DistributorManager, WarehouseManager and
 * OrderMeetingManager. Each test opens its own DataStandIn in a using block, so no records carry
 * over from one test to the next. Wait and FirstPage come from the static import of DataStandIn.
 * The display models built around the replies decide editability from status alone: an exchange
 * with status "0" can be edited, a restock with "1" is unsent, and a return with "8" waits to be
 * received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;
using static WelneTia.Tests.DataStandIn;

namespace WelneTia.Tests
{
    /// <summary>
    /// 退换货、第三方补货退货、线下订单、代门店下单、订货会：各页面视图模型最终调用的 Manager 方法，对着替身后端
    /// </summary>
    public class ReturnsTests
    {
        /// <summary>
        /// Only r1 has brand and product lines, and it has status "0"; r2 has status "1".
        /// </summary>
        private const string Exchanges = @"[
 {""id"":""r1"",""returnsId"":""r1"",""code"":""HH001"",""status"":""0"",""storeCode"":""S1"",""storeName"":""海边便利店"",
  ""returnBrandList"":[{""brandCode"":""B1"",""brandName"":""清泉"",""productList"":[{""prodId"":""p1"",""prodName"":""矿泉水"",""returnCount"":2}]}]},
 {""id"":""r2"",""returnsId"":""r2"",""code"":""HH002"",""status"":""1"",""storeCode"":""S2"",""storeName"":""山脚小卖部""}]";

        // C1：换货单列表（查询）与确认、关闭；只有状态 0 的单子可编辑
        [Fact]
        public void ExchangeOrdersAreListedThenConfirmed()
        {
            using (new DataStandIn(("returns_790", Exchanges)))
            {
                var filter = new ShowExchangeGoodsFilterModel();
                // An empty filter with the first page returns both seeded exchanges in stored
                // order.
                var page = Wait<R_Rest_InfoResult<R_List<List7905>>>(done => OrderManager.GetExchangeGoodsList(filter, FirstPage, done));

                Assert.Equal(new[] { "HH001", "HH002" }, page.data.data.Select(e => e.code));
                // IsEnableEdit follows the status only: HH001 has status "0" and gives true, HH002
                // has "1" and gives false; the status label is left empty because it plays no
                // part.
                Assert.Equal(new[] { true, false }, page.data.data.Select((e, i) => new ShowExchangeGoodsModel(e, i + 1, new KeyValuePair<string, string>(e.status, "")).IsEnableEdit));
                // The backend accepts both status changes; the test checks only the ok flag, not
                // the stored status.
                Assert.True(Wait<bool>(done => OrderManager.ModifyExchangeOrderStatus("1", new List<string> { "r1" }, (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => OrderManager.ModifyExchangeOrderStatus("0", new List<string> { "r2" }, (ok, msg, r) => done(ok))));
            }
        }

        // C2：编辑换货单：读取并锁定，换门店取品牌与商品，数量 0-999，保存，解锁
        [Fact]
        public void AnExchangeOrderIsReadForEditingSavedAndUnlocked()
        {
            // The second record type holds, for store code 2, the brand list and the products of
            // brand B2 that the edit page asks for.
            using (new DataStandIn(("returns_790", Exchanges),
                ("returnsProduct_611", @"[{""storeCode"":2,""brandList"":[{""brandCode"":""B2"",""brandName"":""山泉""}],""brandCode"":""B2"",""prodList"":[{""prodId"":""p2"",""prodName"":""苏打水""}]}]")))
            {
                var order = Wait<R_ExchangeOrder7904>(done => OrderManager.GetExchangeOrder("1", "r1", (ok, msg, r) => done(r)));
                Assert.Equal("海边便利店", order.storeName);
                // Wrapping r1's single product gives a row whose ReturnCount starts at the stored
                // returnCount of 2.
                var row = new ShowOrderProductModel(order.returnBrandList.Single().productList.Single(), 1);
                Assert.Equal(2, row.ReturnCount);

                var brands = Wait<R_ProdBrandList6114>(done => OrderManager.GetStoreBrands("2", (ok, msg, r) => done(r)));
                Assert.Equal("山泉", brands.brandList.Single().brandName);
                // The search text "苏打" must match the seeded product "苏打水".
                var prods = Wait<R_BrandProdList6115>(done => OrderManager.GetBrandProds("2", "B2", "苏打", (ok, msg, r) => done(r)));
                Assert.Equal("苏打水", prods.prodList.Single().prodName);

                // The edited row is saved back under r1's store code S1 with the "save" action.
                Assert.True(Wait<bool>(done => OrderManager.UpdateExchangeOrder(new[] { row }, "S1", "save", "r1", (ok, msg, r, code) => done(ok))));
                // Unlocking comes after the save, releasing the order that was read for editing.
                Assert.True(Wait<bool>(done => OrderManager.UnLockExchangeOrder("r1", (ok, msg, r) => done(ok))));
            }
        }

        // C2 的数量规则：换货数量 0-999，超出的输入不改数量；选择页加的数量叠在已有数量上，最多 999
        [Fact]
        public void ExchangeCountsStayWithin0To999()
        {
            var row = new ShowOrderProductModel(new Product7904 { prodId = "p1", returnCount = 950 }, 1);
            // 1000 and -1 both fall outside 0–999, so neither changes the count, which stays at
            // 950.
            row.ReturnCount = 1000;
            row.ReturnCount = -1;
            Assert.Equal(950, row.ReturnCount);

            // ProdListReturnCount adds to the existing count: 950 + 30 = 980, and then 980 + 80 =
            // 1060, which is capped at 999.
            row.ProdListReturnCount = 30;
            Assert.Equal(980, row.ReturnCount);
            row.ProdListReturnCount = 80;
            Assert.Equal(999, row.ReturnCount);
        }

        // C3：第三方补货单、退货单列表与确认；只有状态 1 的补货单待送、状态 8 的退货单待收
        [Fact]
        public void ThirdPartyRestockAndReturnOrdersAreListedAndConfirmed()
        {
            // Both the restock list and the return list read these two records: BH001 with status
            // "1" and TH001 with status "8".
            using (new DataStandIn(("api_537", @"[{""orderNo"":""BH001"",""status"":""1"",""prodName"":""矿泉水""},{""orderNo"":""TH001"",""status"":""8"",""prodName"":""苏打水""}]")))
            {
                var restock = Wait<R_List<R_DistributorRestock>>(done => DistributorManager.GetRestockOrders(new ShowDistributorFilterModel(), FirstPage, (ok, msg, r) => done(r)));
                // UnSend is true only for status "1": BH001 gives true, TH001 gives false.
                Assert.Equal(new[] { true, false }, restock.data.Select(o => new ShowDistributorOrderModel(o, new KeyValuePair<string, string>(o.Status, ""), default).UnSend));
                // The delivery date and time window are passed on as plain strings.
                Assert.True(Wait<bool>(done => DistributorManager.ConfirmRestock("BH001", "2024-05-01", "7:00-10:00", (ok, msg, r) => done(ok))));

                var returns = Wait<R_List<R_DistributorReturn>>(done => DistributorManager.GetReturnOrders(new ShowDistributorFilterModel(), FirstPage, (ok, msg, r) => done(r)));
                // UnReturn is true only for status "8", so the flags run the other way: false,
                // true.
                Assert.Equal(new[] { false, true }, returns.data.Select(o => new ShowDistributorOrderModel(o, new KeyValuePair<string, string>(o.Status, "")).UnReturn));
                Assert.True(Wait<bool>(done => DistributorManager.ConfirmReturn("TH001", (ok, msg, r) => done(ok))));
            }
        }

        // C5：线下订单列表、明细、确认订单、确认收款
        [Fact]
        public void OfflineOrdersAreListedViewedAndConfirmed()
        {
            // totalAmount 36 matches 12 units at 3 each, but it is stored in the record, not
            // computed by the code under test.
            using (new DataStandIn(("offlineOrder_153", @"[{""id"":""o1"",""orderId"":""o1"",""orderNo"":""XX001"",""payType"":""1"",""totalAmount"":36,
 ""list"":[{""prodName"":""矿泉水"",""prodNum"":""12"",""prodPrice"":3}]}]")))
            {
                var page = Wait<R_Rest_InfoResult<R_List<R1532getOfflineOrderList>>>(done => WarehouseManager.FetchOfflineOrder(new ShowOfflineOrderFilterModel(), FirstPage, done));
                var order = page.data.data.Single();
                Assert.Equal(36, order.totalAmount);

                var detail = Wait<R_Rest_InfoResult<R1533getOfflineOrderDetail>>(done => WarehouseManager.GetOfflineOrderDetail(order.id, done));
                // The detail model exposes the reply through Info, and the single product line
                // comes through unchanged.
                Assert.Equal("矿泉水", new ShowOfflineOrderDetailModel(detail.data).Info.list.Single().prodName);

                // Confirming the order and confirming the payment use the same id; only each
                // reply's Ok flag is checked.
                Assert.True(Wait<R_Rest_InfoResult<object>>(done => WarehouseManager.ConfirmOrder(order.id, done)).Ok);
                Assert.True(Wait<R_Rest_InfoResult<object>>(done => WarehouseManager.ConfirmReceiveOrderMoney(order.id, done)).Ok);
            }
        }

        // C7：代门店下单
        [Fact]
        public void AnOrderPlacedForAStoreIsAccepted()
        {
            // No records are seeded; placing an order needs none.
            using (new DataStandIn())
            {
                // One product with 3 units, marked as chosen with "1".
                var model = new ShowCreateOfflineOrderModel
                {
                    StoreCustomerId = "c1",
                    OrderType = new KeyValuePair<string, string>("1", "普通"),
                    ProdInfos = new List<ProdInfo704Condition> { new ProdInfo704Condition { prodId = "p1", prodNum = 3, isChoose = "1" } }
                };
                Assert.True(Wait<bool>(done => OrderManager.CreateOfflineOrder(model, (ok, msg, r) => done(ok))));
            }
        }

        // C8：订货会活动、门店订货与其商品、商品订货与其门店、配送单与其商品、兑奖凭证
        [Fact]
        public void OrderMeetingListsItsStoresProductsAndDistributionOrders()
        {
            // One "990" record serves the activity, store and product lists; one "991" record
            // serves the distribution orders and their products.
            using (new DataStandIn(("990", @"[{""activityId"":7,""name"":""春季订货会"",""storeId"":5,""storeName"":""海边便利店"",""prodName"":""矿泉水"",""sku"":""S1""}]"),
                ("991", @"[{""orderId"":""d1"",""storeName"":""海边便利店"",""prodName"":""矿泉水"",""prodQty"":""3""}]")))
            {
                var activity = Wait<R990OrderMeeting<List990>>(done => OrderMeetingManager.GetOrderMeetingList((ok, msg, r) => done(r))).list.Single();
                Assert.Equal("春季订货会", activity.name);

                // storeId is numeric and is turned into a string for the calls that take a store
                // id.
                var store = Wait<R990OrderMeeting<Store990>>(done => OrderMeetingManager.GetStoreFromList(FirstPage, activity.activityId, (ok, msg, r) => done(r))).list.Single();
                Assert.Equal("海边便利店", store.storeName);
                Assert.Equal("矿泉水", Wait<R990OrderMeeting<Product990>>(done => OrderMeetingManager.GetProductFromStore(activity.activityId, store.storeId.ToString(), (ok, msg, r) => done(r))).list.Single().prodName);
                var prod = Wait<R990OrderMeeting<Product990>>(done => OrderMeetingManager.GetProductFromList(FirstPage, activity.activityId, (ok, msg, r) => done(r))).list.Single();
                // The product's sku leads back to the store that ordered it.
                Assert.Equal("海边便利店", Wait<R990OrderMeeting<Store990>>(done => OrderMeetingManager.GetStoreFromProduct(activity.activityId, prod.sku, (ok, msg, r) => done(r))).list.Single().storeName);

                var deliver = Wait<R991DistributionOrder<Distribution991>>(done => OrderMeetingManager.GetDistributionOrder(FirstPage, (ok, msg, r) => done(r))).list.Single();
                // prodQty comes back as the string "3", as seeded.
                Assert.Equal("3", Wait<R991DistributionOrder<Product991>>(done => OrderMeetingManager.GetProductFromDistribution(deliver.orderId, (ok, msg, r) => done(r))).list.Single().prodQty);

                // Only the ok flag of the voucher request is checked.
                Assert.True(Wait<bool>(done => OrderMeetingManager.GetPayVoucher(activity.activityId, store.storeId.ToString(), 1, (ok, msg, r) => done(ok))));
            }
        }
    }
}
