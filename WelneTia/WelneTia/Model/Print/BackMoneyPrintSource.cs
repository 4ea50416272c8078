/*
 * Turns back-money records into printable pages. Each BackMoneyData becomes a BackMoneyModel with
 * nine header fields in KeyItems and a detail table. The table's columns depend on which list is
 * filled: orders win, then inventorySendOuts, otherwise the table has no columns at all.
 * BackMoneyPrintSource.GetData wraps every entry of PrintData.rows, picks templates by
 * TempalteType or falls back to "BackMoney", and PrintComplate forwards the print outcome to
 * OnPrintComplated.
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
    public class BackMoneyModel : BasePrintData
    {
        private BackMoneyData PrintData { get; set; }

        /// <summary>
        /// PrintData is assigned first because both Generate methods read it. Header items are
        /// built before the table.
        /// </summary>
        public BackMoneyModel(BackMoneyData printData)
        {
            PrintData = printData;
            GenerateOtherData();
            GenerateColumnData();
        }

        protected override void GenerateColumnData()
        {
            // A fresh table is built on every call. When both lists are null or empty, it stays
            // with no columns and no rows.
            printTable = new DataTable();

            // Orders are checked first, so when both arrays have entries only the orders are
            // printed.
            if (PrintData.orders != null && PrintData.orders.Length > 0)
            {

                printTable.Columns.Add("序号");
                printTable.Columns.Add("订单编号");
                printTable.Columns.Add("门店名称");
                printTable.Columns.Add("订单总额");
                printTable.Columns.Add("订单创建日期");

                // Order rows are numbered from 1 in array order.
                int orderNumber = PrintData.orders.Length;
                for (int i = 0; i < orderNumber; i++)
                {
                    GenerateRowData(PrintData.orders[i], i + 1);
                }
            }
            else if (PrintData.inventorySendOuts != null && PrintData.inventorySendOuts.Length > 0)
            {
                printTable.Columns.Add("序号");
                printTable.Columns.Add("出库单编号");
                printTable.Columns.Add("司机姓名");
                printTable.Columns.Add("总金额");
                printTable.Columns.Add("货物数量");
                printTable.Columns.Add("出库时间");

                // Send-out rows are numbered the same way: two send-outs give serials 1 and 2.
                int outerNumber = PrintData.inventorySendOuts.Length;
                for (int i = 0; i < outerNumber; i++)
                {
                    GenerateRowData(PrintData.inventorySendOuts[i], i + 1);
                }
            }
        }

        private void GenerateRowData(OfflineOrder data, int serialNumber)
        {
            // The five values match the five order columns in order, and otherTotal fills the
            // total column.
            printTable.Rows.Add(serialNumber, data.orderNo, data.storeName, data.otherTotal, data.orderDate);
        }

        private void GenerateRowData(InventorySendOut data, int serialNumber)
        {
            // The six values match the six send-out columns in order.
            printTable.Rows.Add(serialNumber, data.inventoryOutId, data.businessName, data.totalMoney, data.totalSkuCount, data.createdTime);
        }

        protected override void GenerateOtherData()
        {
            KeyItems = new Dictionary<string, PrintCellModel>();
            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            KeyItems.Add("businessName", new PrintCellModel("业务员", PrintData.businessName));
            // receivedPaymentsId and receivedAmount are turned into strings with ToString; the
            // other fields are passed as they are.
            KeyItems.Add("receivedPaymentsId", new PrintCellModel("回款单编号", PrintData.receivedPaymentsId.ToString()));
            KeyItems.Add("handlerName", new PrintCellModel("经手人", PrintData.handlerName));
            KeyItems.Add("receivedPaymentsMode", new PrintCellModel("回款类型", PrintData.receivedPaymentsMode));
            KeyItems.Add("receivedPaymentsType", new PrintCellModel("回款方式", PrintData.receivedPaymentsType));
            KeyItems.Add("receivedAmount", new PrintCellModel("回款金额", PrintData.receivedAmount.ToString()));
            KeyItems.Add("receivedPaymentsDate", new PrintCellModel("日期", PrintData.receivedPaymentsDate));
            KeyItems.Add("comments", new PrintCellModel("备注", PrintData.comments));
        }
    }

    /// <summary>
    /// BackMoney 打印源
    /// </summary>
    public class BackMoneyPrintSource : BasePrintSource
    {

        /// <summary>
        /// 所有打印订单集合
        /// </summary>
        public R_BackMoneyOrder PrintData { get; set; }

        public string TempalteType { get; set; }

        /// <summary>
        /// Wraps each BackMoneyData in PrintData.rows as one page, then reports through the
        /// callback.
        /// </summary>
        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            List<BasePrintData> listPrintDatas = new List<BasePrintData>();
            try
            {
                if (PrintData != null)
                {
                    foreach (var group in PrintData.rows)
                    {
                        BackMoneyModel printData = new BackMoneyModel(group);
                        listPrintDatas.Add(printData);
                    }
                    if (successAction != null)
                        successAction(true, "", listPrintDatas);
                }
                else
                {
                    // The flag is true in all three callback calls. Callers can tell a missing or
                    // failed load only by the null list and the non-empty message.
                    if (successAction != null)
                        successAction(true, "未获取到打印数据！", null);
                }
            }
            catch (Exception ex)
            {
                if (successAction != null)
                    successAction(true, ex.Message, null);
            }
        }

        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            // A null or empty TempalteType falls back to the "BackMoney" list. For example,
            // TempalteType "X" asks for GetTemplateList("X").
            if (string.IsNullOrEmpty(TempalteType))
            {
                return PrintTemplateManager.GetTemplateList("BackMoney");
            }
            return PrintTemplateManager.GetTemplateList(TempalteType);
        }

        /// <summary>
        /// 打印事件
        /// </summary>
        /// <param name="isPrinted"></param>
        public override void PrintComplate(bool isPrinted)
        {
            // The handler gets both true and false outcomes and is not cleared afterwards, so
            // every later call notifies it again.
            OnPrintComplated?.Invoke(isPrinted);
        }

    }
}
