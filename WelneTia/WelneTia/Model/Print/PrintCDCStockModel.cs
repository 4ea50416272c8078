/*
 * Builds the print data for one distributor's restock list from a group of order rows. The
 * constructor copies the group into a list, then fills the header key items and the table from it,
 * in that order. The group must not be empty, because the header step reads its first element.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelneTia.Model.Bindable;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    /// <summary>
    /// 一个分销商的补货单：分销商信息与补货商品表
    /// </summary>
    public class PrintCDCStockModel : BasePrintData
    {
        private List<ShowDistributorOrderModel> PrintData { get; set; }

        public PrintCDCStockModel(IGrouping<string, ShowDistributorOrderModel> printData)
        {
            PrintData = printData.ToList();
            GenerateOtherData();
            GenerateColumnData();
        }

        protected override void GenerateOtherData()
        {
            // Header fields come only from the first row; the distributor fields of the other rows
            // are never read.
            var first = PrintData.First().RestockData;
            KeyItems = new Dictionary<string, PrintCellModel>();
            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            KeyItems.Add("distributorName", new PrintCellModel("分销商", first.DistributorName));
            KeyItems.Add("distributorBossName", new PrintCellModel("联系人", first.DistributorBossName));
            KeyItems.Add("distributorPhone", new PrintCellModel("联系电话", first.DistributorPhone));
            KeyItems.Add("distributorAddress", new PrintCellModel("地址", first.DistributorAddress));
            KeyItems.Add("dealerName", new PrintCellModel("经销商", first.DealerName));
        }

        protected override void GenerateColumnData()
        {
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("订单编号");
            printTable.Columns.Add("品牌");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("单价");
            printTable.Columns.Add("数量");
            printTable.Columns.Add("订货日期");
            for (int i = 0; i < PrintData.Count; i++)
            {
                var item = PrintData[i].RestockData;
                // The serial column counts from 1, so the third row (i = 2) prints 3. The other
                // cells are copied from each row's restock data in column order.
                printTable.Rows.Add(i + 1, item.OrderNo, item.BrandName, item.ProdName, item.ProdPrice, item.SkuNum, item.OrderDate);
            }
        }
    }
}
