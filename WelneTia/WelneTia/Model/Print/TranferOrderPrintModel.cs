/*
 * Turns a warehouse transfer record into print data. The constructor stores the record, then
 * builds the header cells and then the item table, so both generators rely on printData being set
 * first. The header holds the transfer time, order number, source and target warehouses, salesman
 * and the total amount run through ConvertToUpper. It also holds an "Empty" cell with no value.
 * The table has eight columns, with one numbered row per entry of prodDetailList and a per-row
 * amount of unit price times count. GetTitle appends the transfer suffix to the base title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    public class TranferOrderPrintModel : BasePrintData
    {
        R1544TransforOrderPrintInfo printData;
        public TranferOrderPrintModel(R1544TransforOrderPrintInfo data)
        {
            printData = data;

            GenerateOtherData();
            GenerateColumnData();
        }

        /// <summary>
        /// 生成其他数据
        /// </summary>
        protected override void GenerateOtherData()
        {
            KeyItems = new Dictionary<string, PrintCellModel>();
            string convertMoney = "";
            // If totalMoney cannot be parsed as a double the total cell stays an empty string.
            // Otherwise the parsed value is turned back into text before conversion.
            if (double.TryParse(printData.totalMoney, out double theSumResult))
            {
                convertMoney = ConvertToUpper.Convert(theSumResult.ToString());
            }
            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            KeyItems.Add("tranferDate", new PrintCellModel("调拨时间", printData.created));
            KeyItems.Add("transferOrderNo", new PrintCellModel("调拨单号", printData.transferOrderNo));
            KeyItems.Add("outWarehouseName", new PrintCellModel("出库仓库", printData.outWarehouseName));
            KeyItems.Add("inWarehouseName", new PrintCellModel("入库仓库", printData.inWarehouseName));
            KeyItems.Add("salesman", new PrintCellModel("业务员", printData.salesman));
            KeyItems.Add("theSumOf", new PrintCellModel("合计金额", convertMoney));
        }

        /// <summary>
        /// 生成列数据
        /// </summary>
        protected override void GenerateColumnData()
        {
            //构造表头
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("零售条码");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("规格");
            printTable.Columns.Add("单位");
            printTable.Columns.Add("移库数量");
            printTable.Columns.Add("单价");
            printTable.Columns.Add("金额");

            // Rows are numbered from 1 in the order of prodDetailList.
            int rowCount = printData.prodDetailList.Length;
            for (int i = 0; i < rowCount; i++)
            {
                GenerateRowData(printData.prodDetailList[i], i + 1);
            }
        }

        /// <summary>
        /// 生成行数据
        /// </summary>
        private void GenerateRowData(TransferOrderProdInfo product, int serialNumber)
        {
            // The amount column is computed here as prodPrice * prodCount, so a price of 2.5 and a
            // count of 4 prints 10.
            printTable.Rows.Add(new object[]
            {
                serialNumber,
                product.prodBarcode,
                product.prodName,
                product.prodSize,
                product.prodUnit,
                product.prodCount,
                product.prodPrice,
                product.prodPrice * product.prodCount,
            });
        }

        public override string GetTitle()
        {
            // The base title is kept and "-调拨单" is appended to it.
            return $"{base.GetTitle()}-调拨单";
        }
    }
}
