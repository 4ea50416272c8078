/*
 * Builds one inventory-list printout from an R_InventoryList. KeyItems holds the creator nickName
 * and poiName as the title, and a ten-column table holds one row per tableData entry, numbered
 * from 1.
 */
using System.Collections.Generic;
using System.Data;

using QuavoTor.Common;
using QuavoTor.Service.Printer;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract.JXC;
using QuavoTor.Service.Printer.Render;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Print
{
    public class PrintInventoryListModel : BasePrintData
    {
        private R_InventoryList PrintData { get; set; }

        /// <summary>
        /// PrintData is set first because both Generate methods read it.
        /// </summary>
        public PrintInventoryListModel(R_InventoryList printData)
        {
            PrintData = printData;
            GenerateOtherData();
            GenerateColumnData();
        }

        protected override void GenerateColumnData()
        {
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("商品编号");
            printTable.Columns.Add("商品品牌");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("库位名称");
            printTable.Columns.Add("生产日期");
            printTable.Columns.Add("规格");
            printTable.Columns.Add("单位");
            printTable.Columns.Add("数量");
            printTable.Columns.Add("实际数量");

            // A null tableData throws here, and rows are numbered 1 to tableData.Length in array
            // order.
            int paymentsNumber = PrintData.tableData.Length;
            for (int i = 0; i < paymentsNumber; i++)
            {
                GenerateRowData(PrintData.tableData[i], i + 1);
            }
        }

        private void GenerateRowData(InventoryTableData data, int serialNumber)
        {
            // The values follow the ten columns in order. available_to_promise_total fills the
            // ninth column and quantity_on_hand_total fills the tenth.
            printTable.Rows.Add(serialNumber, data.prod_sku, data.brand_name, data.prod_name_zh, data.location_name, data.datetime_manufactured, data.prod_size, data.prod_unit, data.available_to_promise_total, data.quantity_on_hand_total);
        }

        protected override void GenerateOtherData()
        {
            KeyItems = new Dictionary<string, PrintCellModel>();
            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            KeyItems.Add("nickName", new PrintCellModel("制单人", PrintData.nickName));
            KeyItems.Add("poiName", new PrintCellModel("标题", PrintData.poiName));
        }
    }
}
