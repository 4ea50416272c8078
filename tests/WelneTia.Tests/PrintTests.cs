using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavoTor;
using QuavoTor.Common.Serializer;
using QuavoTor.Service.Printer.Custom;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract.JXC;
using WelneTia.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer;
using QuavoTor.Service.Printer.Render;
using WelneTia.Model.Contract;
using WelneTia.Model.Print;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// Printing below the print window (WPF and the print spooler don't run here): the print sources fetch and
    /// shape the documents from the stand-in, the templates load from the program's list, paper and margins.
    /// </summary>
    public class PrintTests
    {
        private const string Orders = @"[
 {""orderId"":""1"",""orderNo"":""D001"",""printStatus"":""已打印"",""salerPoiName"":""海边便利店"",""salerKeeperMobile"":""13800000000"",""otherTotal"":""10.5"",""payDiscount"":""1"",""deliverMan"":""张三"",""driverTel"":""139"",
  ""orderItems"":[{""productName"":""矿泉水"",""productAlias"":""水"",""brandName"":""山泉"",""price"":""2.5"",""quantity"":4,""subTotal"":""10"",""combinSkus"":[{""prodNameZh"":""小瓶"",""skuNum"":2}]}],
  ""couponList"":[{""title"":""满10减1"",""discount"":""1""}]},
 {""orderId"":""2"",""orderNo"":""D002"",""printStatus"":""未打印"",""pstName"":""李四"",""couponList"":[],""orderItems"":[{""productName"":""纸巾"",""quantity"":1},{""productName"":""矿泉水"",""quantity"":3}]},
 {""orderId"":""3"",""orderNo"":""D003"",""orderItems"":[{""productName"":""牙刷"",""quantity"":2}]}]";

        public PrintTests()
        {
            // The program reads the Windows paths Resource\data\...; here the list is a plain file name and the
            // templates sit in a folder of that name.
            var shipped = Path.Combine(Config.ExeFolder, "Resource", "data");
            Directory.CreateDirectory(Config.UserPrintTemplateFolder);
            foreach (var file in Directory.GetFiles(shipped, "Print*.xml"))
            {
                var path = Path.Combine(Config.UserPrintTemplateFolder, Path.GetFileName(file));
                if (!File.Exists(path))
                {
                    File.Copy(file, path);
                }
            }
            if (!File.Exists(Config.UserPrintListFile))
            {
                File.Copy(Path.Combine(shipped, "PrintTemplateList.xml"), Config.UserPrintListFile);
            }
        }

        // D1: the orders picked for printing come from 7917 as documents; a real print marks them printed (7916).
        [Fact]
        public void OrdersArePrintedAndMarkedPrinted()
        {
            using (var backend = new DataStandIn(("order_791", Orders)))
            {
                var source = new OrderPrintSource { OrderIds = "1,2,3" };
                var docs = DataStandIn.Wait<IList<BasePrintData>>(done => source.GetData((ok, msg, list) => { Assert.True(ok, msg); done(list); }));

                var first = docs.First();
                Assert.Equal("海边便利店", first.GetKeyItem("salerPoiName").Value);
                Assert.Equal("13800000000", first.GetKeyItem("salerPoiTel").Value);
                Assert.Equal("张三（139）", first.GetKeyItem("deliverMan").Value);
                Assert.Equal("重复打印", first.GetPrintStatus());
                Assert.Null(first.GetKeyItem("noSuchKey").Value);
                var rows = first.GetColumnData().Rows.Cast<System.Data.DataRow>().Select(r => r["商品名称"] + "|" + r["金额"]).ToArray();
                Assert.Equal(new[] { "水|10", "小瓶|", "满10减1|1", "随机立减|1" }, rows);
                Assert.Equal("", docs[1].GetPrintStatus());

                var printed = DataStandIn.Wait<bool>(done => { source.OnPrintComplated = ok => done(ok); source.PrintComplate(true); });
                Assert.True(printed);
            }
        }

        // D1, the summary: by driver, one summary per delivery man and per contact, and one for the rest, unpaged;
        // lines of the same product add up.
        [Fact]
        public void SummaryByDriverGroupsTheOrders()
        {
            var orders = JsonNetSerializer.Deserialize<List<R917>>(Orders);
            var source = new OrderSummaryPrintSource { orderList = orders, SummaryType = PrintSummaryType.Driver };
            var docs = DataStandIn.Wait<IList<BasePrintData>>(done => source.GetData((ok, msg, list) => done(list)));

            Assert.Equal(new[] { "张三（139）", "李四（）", "" }, docs.Select(d => d.GetKeyItem("deliverMan").Value));
            Assert.Equal(PrintPagingMode.UnPaging, source.GetPagingMode());
            Assert.Equal("司机汇总模板一", source.GetPrintTemplates().Single().Name);

            var all = new OrderSummaryPrintSource { orderList = JsonNetSerializer.Deserialize<List<R917>>(Orders) };
            var summary = DataStandIn.Wait<IList<BasePrintData>>(done => all.GetData((ok, msg, list) => done(list))).Single();
            var water = summary.GetColumnData().Rows.Cast<System.Data.DataRow>().Single(r => (string)r["商品名称"] == "矿泉水");
            Assert.Equal("3", water["数量"]);
            Assert.Equal(PrintPagingMode.Paging, all.GetPagingMode());
        }

        // D3: the other documents come as JSON (here a delivery order, as PrintManager.PrintDeliveryOrder takes it)
        // or as the selected restock rows, one document per distributor.
        [Fact]
        public void OtherDocumentsAreShapedForPrinting()
        {
            var delivery = new DeliveryOrderPrintSource
            {
                PrintData = JsonNetSerializer.Deserialize<R_DeliveryOrder>(@"{""rows"":[{""inventoryOutId"":7,""businessName"":""王五"",""items"":[{""productName"":""矿泉水"",""price"":2.5,""quantity"":4}]}]}")
            };
            var doc = DataStandIn.Wait<IList<BasePrintData>>(done => delivery.GetData((ok, msg, list) => done(list))).Single();
            Assert.Equal("7", doc.GetKeyItem("inventoryOutId").Value);
            Assert.Equal("矿泉水", doc.GetColumnData().Rows[0]["商品名称"]);
            Assert.Equal("出库单模板一", delivery.GetPrintTemplates().Single().Name);
            var missing = DataStandIn.Wait<bool>(done => new DeliveryOrderPrintSource().GetData((ok, msg, list) => done(ok)));
            Assert.False(missing);

            var status = new KeyValuePair<string, string>("1", "待发货");
            var restock = new CDCRestockPrintSource
            {
                showList = new[] { "甲店", "乙店", "甲店" }.Select((d, i) => new ShowDistributorOrderModel(new R_DistributorRestock { DistributorName = d, OrderNo = "R" + i }, status, status)).ToList()
            };
            var sheets = DataStandIn.Wait<IList<BasePrintData>>(done => restock.GetData((ok, msg, list) => done(list)));
            Assert.Equal(new[] { "甲店", "乙店" }, sheets.Select(s => s.GetKeyItem("distributorName").Value));
            Assert.Equal(2, sheets[0].GetColumnData().Rows.Count);
        }

        // The templates a document offers come from the program's list; a template file is read only when the list names it.
        [Fact]
        public void TemplatesLoadFromTheList()
        {
            Assert.Equal(new[] { "回款单模板一（订单）", "回款单模板二（出库单）" }, PrintTemplateManager.GetTemplateList("BackMoney").Select(t => t.Name));
            var online = PrintTemplateManager.GetTemplateList("OnlineOrder").Single();

            var template = PrintTemplateManager.GetTemplateDataByKey(online.FilePath);
            Assert.Equal("商品名称", template.Columns[3].PropertyName);
            Assert.Equal(Enumerable.Range(0, 10), template.Columns.Select(c => c.Postion));
            var footer = template.Rows.Where(r => r.Group == CustomDataTable.Group_Footer).ToList();
            Assert.Equal("theSumOf", footer[0].Cells[2].PropertyName);
            Assert.Equal(10, footer[1].Cells.Single().CellRect.Width);
            Assert.Null(PrintTemplateManager.GetTemplateDataByKey("LocalDict.json"));
            Assert.Empty(PrintTemplateManager.GetTemplateList("NoSuchDocument"));
        }

        // Paper sizes are kept in centimetres and laid out in pixels; margins are kept in the program's settings and a
        // broken setting falls back to the default.
        [Fact]
        public void PaperAndMarginRules()
        {
            var half = new CustomPaperSize(Consts.Paper_Half3_Name, Consts.Paper_Half3_Width_CM, Consts.Paper_Half3_Height_CM);
            Assert.Equal(793.7, half.Width_Px, 1);
            Assert.Equal(351.9, half.Height_Px, 1);
            Assert.Equal(366.5, QuavoTor.Common.Utility.PxConvert.ConvertCm2Inch(Consts.Paper_Half3_Height_CM), 1);

            var padding = new CustomPadding { Top = 20, Bottom = 10, Left = 5.5, Right = 0 };
            padding.SavePaddingToFile();
            var loaded = new CustomPadding();
            loaded.LoadPaddingFromFile();
            Assert.Equal(new[] { 20, 10, 5.5, 0 }, new[] { loaded.Top, loaded.Bottom, loaded.Left, loaded.Right });

            QuavoTor.Common.Utility.CommonHelper.SaveConfigToFile(Consts.PRINT_PADDING, "20,-1,5,5");
            loaded.LoadPaddingFromFile();
            Assert.Equal(Consts.Paper_DeadZone, loaded.Bottom);
            Assert.Equal(Consts.Paper_DeadZone, loaded.Top);
        }
    }
}
