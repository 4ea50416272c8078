/*
 * Turns back-inventory records into printable pages. BackInventoryPrintSource.GetData wraps each
 * entry of PrintData.rows in a BackInventoryModel and passes the list to the callback, along with
 * a success flag and a message. Each model's constructor fills the KeyItems header fields first,
 * then builds a four-column DataTable with one row per item, numbered from 1. Templates are looked
 * up under the "BackInventory" key.
 */
using System;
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
    public class BackInventoryModel : BasePrintData
    {
        private BackInventoryData PrintData { get; set; }

        /// <summary>
        /// Wraps one record. PrintData must be assigned before the two Generate calls because both
        /// read it. A null items array would throw at items.Length.
        /// </summary>
        public BackInventoryModel(BackInventoryData printData)
        {
            PrintData = printData;
            GenerateOtherData();
            GenerateColumnData();
        }

        protected override void GenerateColumnData()
        {
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("单价");
            printTable.Columns.Add("数量");

            // There is one table row per item, and serial numbers start at 1: three items give
            // rows 1, 2 and 3.
            int paymentsNumber = PrintData.items.Length;
            for (int i = 0; i < paymentsNumber; i++)
            {
                GenerateRowData(PrintData.items[i], i + 1);
            }
        }

        private void GenerateRowData(BackProduct data, int serialNumber)
        {
            // The values go in column order (serial, prodName, price, quantity) and must stay
            // aligned with the four columns added above.
            printTable.Rows.Add(serialNumber, data.prodName, data.price, data.quantity);
        }

        private void GenerateRowData(InventorySendOut data, int serialNumber)
        {
            printTable.Rows.Add(serialNumber, data.inventoryOutId, data.businessName, data.totalMoney, data.totalSkuCount, data.createdTime);
        }

        protected override void GenerateOtherData()
        {
            // Each key maps to a PrintCellModel that pairs a label with a value, and the "Empty"
            // entry carries a null value. Dictionary.Add throws on a repeated key, so keys must
            // stay distinct.
            KeyItems = new Dictionary<string, PrintCellModel>();
            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            KeyItems.Add("code", new PrintCellModel("回库单编号", PrintData.code.ToString()));
            KeyItems.Add("carSaler", new PrintCellModel("车销司机", PrintData.carSaler));
            KeyItems.Add("printPhone", new PrintCellModel("联系电话", PrintData.printPhone));
        }
    }

    /// <summary>
    /// BackInventory 打印源
    /// </summary>
    public class BackInventoryPrintSource : BasePrintSource
    {
        /// <summary>
        /// 所有打印订单集合
        /// </summary>
        public R_BackInventoryOrder PrintData { get; set; }

        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            List<BasePrintData> listPrintDatas = new List<BasePrintData>();
            try
            {
                if (PrintData != null)
                {
                    // Models are added in the same order as rows. A null rows array throws here,
                    // and the catch block below reports it.
                    foreach (var group in PrintData.rows)
                    {
                        BackInventoryModel printData = new BackInventoryModel(group);
                        listPrintDatas.Add(printData);
                    }
                    if (successAction != null)
                        successAction(true, "", listPrintDatas);
                }
                else
                {
                    // Missing data reports false with the message.
                    if (successAction != null)
                        successAction(false, "未获取到打印数据！", null);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught and reported with a false flag and the exception text.
                if (successAction != null)
                    successAction(false, ex.Message, null);
            }
        }

        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            return PrintTemplateManager.GetTemplateList("BackInventory");
        }
    }
}
