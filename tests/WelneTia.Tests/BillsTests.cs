/*
 * Calls the CheckSheetManager methods behind the statement and bill pages against DataStandIn.
 * Each test seeds rows under a reply number and reads a page from them. Asking for page 2 of size
 * n and getting a single row shows that paging is cut from the seeded list. For example, three 903
 * rows at page 2 of size 2 leave only "王五", while totalCount stays 3. FirstPage comes from
 * DataStandIn through the static import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// 对账单与账单：各页的视图模型最终调用的 CheckSheetManager 方法，对着替身后端
    /// </summary>
    public class BillsTests
    {
        // K1：现金支付对账单按页取得
        [Fact]
        public void CashStatementComesPaged()
        {
            using (new DataStandIn(("903", "[{\"deliverMan\":\"张三\"},{\"deliverMan\":\"李四\"},{\"deliverMan\":\"王五\"}]")))
            {
                var sheet = Wait<R903QueryAllCheckSheet>(done => CheckSheetManager.GetAllCheckSheet("20240101", "20240131", null,
                    new PaginationParam { PageNumber = 2, PageCount = 2 }, done, Assert.Fail));
                Assert.Equal(3, sheet.totalCount);
                Assert.Equal("王五", sheet.list.Single().deliverMan);
            }
        }

        // K2：移动支付对账单的汇总、明细与服务费按页取得
        [Fact]
        public void MobilePaymentStatementItsDetailsAndFeesComePaged()
        {
            using (new DataStandIn(
                ("906", "[{\"summaryPeriod\":\"2024-01\"},{\"summaryPeriod\":\"2024-02\"}]"),
                ("904", "[{\"orderNo\":\"D001\"},{\"orderNo\":\"D002\"}]"),
                ("907", "[{\"serialNumber\":\"F001\"},{\"serialNumber\":\"F002\"}]")))
            {
                // The filter asks for all summary types with no delivery man. At page 2 of size 1,
                // each reply below holds just its second seeded row.
                var filter = new ShowPayFilterModel { SummaryType = new KeyValuePair<string, string>("all", "全部"), DeliverMan = "" };
                var page = new PaginationParam { PageNumber = 2, PageCount = 1 };

                var collect = Wait<R906QueryPayBillsCollect>(done => CheckSheetManager.GetOnlinePayBillsCollect(filter, page, (ok, msg, r) => done(r)));
                Assert.Equal(2, collect.totalCount);
                Assert.Equal("2024-02", collect.list.Single().summaryPeriod);

                // The detail and fee queries are keyed by the period read from the summary,
                // "2024-02".
                var detail = Wait<R904QueryOnlineCheckSheet>(done => CheckSheetManager.GetPayDetailCheckSheet("2024-02", "1", filter, page, (ok, msg, r) => done(r)));
                Assert.Equal("D002", detail.list.Single().orderNo);

                var fees = Wait<R907FeeServieAmount>(done => CheckSheetManager.GetFeesServiceDetail("2024-02", filter, page, (ok, msg, r) => done(r)));
                Assert.Equal("F002", fees.list.Single().serialNumber);
            }
        }

        // K3：收费账单与其明细；发票：取开票信息后申请
        [Fact]
        public void ChargeBillsAreListedAndAnInvoiceIsAppliedFor()
        {
            using (new DataStandIn(
                ("981", "[{\"serialNumber\":\"ZD001\"}]"),
                ("984", "[{\"orderId\":\"O1\"},{\"orderId\":\"O2\"}]"),
                ("1003", "[{\"billingType\":\"1\",\"addresser\":\"张三\",\"auditId\":\"A9\"}]")))
            {
                var bills = Wait<R981ChargeOrderBills>(done => CheckSheetManager.GetChargeOrderCheckSheet(new ShowBillsFilterModel(), FirstPage, (ok, msg, r) => done(r)));
                Assert.Equal("ZD001", bills.list.Single().serialNumber);
                Assert.Equal(2, Wait<R984ChargeOrderCheckBills>(done => CheckSheetManager.GetBillsDetailCheckSheet("ZD001", "1", FirstPage, (ok, msg, r) => done(r))).totalCount);

                var info = Wait<R1003BillingInfo>(done => CheckSheetManager.GetBillingInfoCheckSheet((ok, msg, r) => done(r)));
                Assert.Equal("1", info.billingType);
                // The application copies addresser, billing type and audit id from the billing
                // info just read, so the seeded 1003 row flows into the 1004 request.
                var apply = new S1004BillingApply { billingAmount = "100.00", addresser = info.addresser, billingType = info.billingType, auditId = info.auditId };
                Assert.True(Wait<bool>(done => CheckSheetManager.ApplyBillingCheckSheet(apply, (ok, msg, r) => done(ok))));
            }
        }

        // K5：账单汇总按页取得，总数由 totalResult 给出
        [Fact]
        public void BillSummaryComesPagedWithItsTotal()
        {
            using (new DataStandIn(("1011", "[{\"summaryPeriod\":\"2024-01\"},{\"summaryPeriod\":\"2024-02\"},{\"summaryPeriod\":\"2024-03\"}]")))
            {
                var filter = new ShowBillsFilterSummaryModel { TimeBegin = new DateTime(2024, 1, 1) };
                var summary = Wait<R1011BillingSummary>(done => CheckSheetManager.GetBillsSummary(filter, new PaginationParam { PageNumber = 2, PageCount = 2 }, (ok, msg, r) => done(r)));
                Assert.Equal(3, summary.totalResult);
                Assert.Equal("2024-03", summary.list.Single().summaryPeriod);
            }
        }

        // K6：第三方结算：结算单、入库账单按页、门店订单的 SKU 明细
        [Fact]
        public void BratenexSettlementBillsAndSkuLinesAreListed()
        {
            using (new DataStandIn(
                ("1022", "[{\"orderPayment\":\"120.50\"}]"),
                ("security_542", "[{\"orderNo\":\"R001\",\"skuName\":\"可乐\"},{\"orderNo\":\"R002\",\"skuName\":\"雪碧\"}]")))
            {
                var bills = Wait<R1022BratenexPayBills>(done => CheckSheetManager.GetBratenexPayBillsCheckSheet(null, null, FirstPage, (ok, msg, r) => done(r)));
                // The JSON key orderPayment is read back through the property OrderPayment.
                Assert.Equal("120.50", bills.list.Single().OrderPayment);

                // The restock bills come as R_List, counting with totalRows and holding rows in
                // data rather than list. They are seeded under "security_542", and page 2 of size
                // 1 gives the second row, R002.
                var restock = Wait<R_List<R_InOutOrderBill>>(done => CheckSheetManager.GetBratenexRestockBills("2024-01-31", new PaginationParam { PageNumber = 2, PageCount = 1 }, (ok, msg, r) => done(r)));
                Assert.Equal(2, restock.totalRows);
                Assert.Equal("R002", restock.data.Single().orderNo);

                var skus = Wait<R5424StoreOrderBillsDetail[]>(done => CheckSheetManager.GetBratenexStoreOrderBillsDetail("R002", (ok, msg, r) => done(r)));
                // Both seeded rows come back for R002, not only the rows whose orderNo matches.
                Assert.Equal(2, skus.Length);
            }
        }
    }
}
