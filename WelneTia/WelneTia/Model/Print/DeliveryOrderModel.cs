/*
 * Wraps one DeliveryOrder for printing. KeyItems holds the outbound id, the driver (businessName)
 * and the mobile number, and a four-column table holds one row per item, numbered from 1.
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
    public class DeliveryOrderModel : BasePrintData
    {
        private DeliveryOrder PrintData { get; set; }

        /// <summary>
        /// PrintData is set before the Generate calls because both read it.
        /// </summary>
        public DeliveryOrderModel(DeliveryOrder printData)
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

            // A null items array throws here, and serials run 1 to items.Length.
            int paymentsNumber = PrintData.items.Length;
            for (int i = 0; i < paymentsNumber; i++)
            {
                GenerateRowData(PrintData.items[i], i + 1);
            }
        }

        private void GenerateRowData(DeliveryOrderItem data, int serialNumber)
        {
            // The values follow the four columns in order: serial, productName, price, quantity.
            printTable.Rows.Add(serialNumber, data.productName, data.price, data.quantity);
        }

        protected override void GenerateOtherData()
        {
            KeyItems = new Dictionary<string, PrintCellModel>();
            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            // inventoryOutId is turned into a string with ToString; the other header values are
            // passed as they are.
            KeyItems.Add("inventoryOutId", new PrintCellModel("出库单编号", PrintData.inventoryOutId.ToString()));
            KeyItems.Add("businessName", new PrintCellModel("司机", PrintData.businessName));
            KeyItems.Add("mobile", new PrintCellModel("联系电话", PrintData.mobile));
        }
    }
}
