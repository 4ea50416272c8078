using System.Linq;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using Xunit;
using static WelneTia.Tests.DataStandIn;

namespace WelneTia.Tests
{
    /// <summary>
    /// 对账单：现金支付对账单页的视图模型最终调用的 CheckSheetManager 方法，对着替身后端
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
    }
}
