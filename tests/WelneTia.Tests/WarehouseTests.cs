/*
 * Drives WarehouseManager against DataStandIn backends. One test adds, lists, edits and deletes a
 * warehouse against an empty backend that keeps what is added. One checks the form rules on
 * ShowWarehouseModel. One pages stock and transfer orders and approves an order. Each call goes
 * through Wait, which turns the manager's callback into a returned value.
 */
using System.Collections.Generic;
using System.Linq;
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
    /// 仓库：仓库列表页的视图模型最终调用的 WarehouseManager 方法，对着替身后端
    /// </summary>
    public class WarehouseTests
    {
        // J1：新增仓库后在列表中出现，可修改、删除，删除后不再列出
        [Fact]
        public void AddedWarehouseIsListedEditedAndDeleted()
        {
            // Nothing is seeded here, so the warehouse can only be listed below if the backend
            // keeps what AddWarehouse sent.
            using (new DataStandIn())
            {
                var added = Wait<R_Rest_InfoResult<object>>(done => WarehouseManager.AddWarehouse(
                    new ShowWarehouseModel { Name = "一号车", CarNumber = "沪A12345", IsOpen = true }, done));
                // subMessage becomes the failure text when the add does not return data.
                Assert.True(added.GotData(), added.subMessage);

                var list = Wait<R_Rest_InfoResult<List<R1500findWarehouseList>>>(done => WarehouseManager.FetchWarehouseList(null, "2", done));
                // The new row is found by its car number, because the add returns no id.
                var row = list.data.Single(w => w.carNumber == "沪A12345");

                // The model is built from the listed row so the edit and delete carry its id.
                var model = new ShowWarehouseModel(1, row) { Name = "二号车", CarNumber = row.carNumber, IsOpen = true };
                Assert.True(Wait<R_Rest_InfoResult<object>>(done => WarehouseManager.EditWarehouse(model, done)).GotData());
                Assert.True(Wait<R_Rest_InfoResult<object>>(done => WarehouseManager.DeleteWarehouse(model, done)).GotData());
                list = Wait<R_Rest_InfoResult<List<R1500findWarehouseList>>>(done => WarehouseManager.FetchWarehouseList(null, "2", done));
                // After the delete, the row's id must be gone from a fresh list.
                Assert.DoesNotContain(list.data, w => w.id == row.id);
            }
        }

        // J1 的表单规则（新增仓库页确认前查）：车辆缺车牌、名称过长、编码含特殊字符、容量不是 1-100 的整数，都不保存；总仓不要车牌
        [Fact]
        public void WarehouseFormOutsideTheRulesIsRefused()
        {
            // A car warehouse with a plate, a driver, a short name, a plain code and a capacity of
            // 100 passes all four checks, so 100 is inside the allowed range.
            var car = new ShowWarehouseModel { Name = "一号车", CarNumber = "沪A12345", WarehouseCode = "C01", SelectedDriver = new Employee { custEmpId = 7 }, CarCapacity = "100" };
            Assert.True(car.CheckInput() && car.CheckName() && car.CheckCode() && car.CheckCarCapacity());
            // A main warehouse passes CheckInput with no car number and no driver.
            Assert.True(new ShowWarehouseModel { IsMain = true, Name = "总仓", WarehouseCode = "Z01" }.CheckInput());

            // Each field now breaks exactly one rule: a blank plate, a 13-character name, a hyphen
            // in the code and a capacity that is not an integer. Each check must therefore fail on
            // its own.
            car.CarNumber = " ";
            car.Name = "一二三四五六七八九十一二三";
            car.WarehouseCode = "C-01";
            car.CarCapacity = "12.5";
            Assert.False(car.CheckInput());
            Assert.False(car.CheckName());
            Assert.False(car.CheckCode());
            Assert.False(car.CheckCarCapacity());
        }

        // J2：仓库库存分页；J3：调拨单分页与审核
        [Fact]
        public void StockAndTransferOrdersComePagedAndOrdersAreChecked()
        {
            using (new DataStandIn(
                ("warehouse_150", "[{\"id\":\"s1\",\"prodName\":\"可乐\",\"warehouseId\":\"w1\"},{\"id\":\"s2\",\"prodName\":\"雪碧\",\"warehouseId\":\"w1\"}]"),
                ("transfer_154", "[{\"id\":\"t1\",\"transferOrderNo\":\"DB001\",\"checkStatus\":\"0\"},{\"id\":\"t2\",\"transferOrderNo\":\"DB002\",\"checkStatus\":\"0\"}]")))
            {
                // Page 2 with one row per page selects only the second of the two seeded rows.
                var page = new PaginationParam { PageNumber = 2, PageCount = 1 };

                var stock = Wait<R_Rest_InfoResult<R_List<R1504findWarehouseInventionList>>>(done => WarehouseManager.FetchWarehouseProdList("2", "w1", null, page, done));
                // totalRows still counts both rows, while the page holds only 雪碧.
                Assert.Equal(2, stock.data.totalRows);
                Assert.Equal("雪碧", stock.data.data.Single().prodName);

                var orders = Wait<R_Rest_InfoResult<R_List<R1541findPcTransferOrders>>>(done => WarehouseManager.FetchTransferOrder(new ShowTransferOrderFilterModel(), page, done));
                // Two rows at one per page gives 2 pages, and page 2 holds DB002.
                Assert.Equal(2, orders.data.totalPages);
                Assert.Equal("DB002", orders.data.data.Single().transferOrderNo);
                // The order number from that page is sent for approval.
                Assert.True(Wait<R_Rest_InfoResult<R1542checkTransferOrder>>(done => WarehouseManager.CheckTranferOrder(new List<string> { "DB002" }, true, false, done)).GotData());
            }
        }
    }
}
