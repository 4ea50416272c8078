/*
 * Turns an order-meeting pickup record into print data. The constructor stores the record, then
 * fills the header cells (KeyItems) and then the goods table (printTable), so both generators
 * depend on PrintData being set first. The header carries the pickup date, a combined store name
 * and phone, the activity name, the delivery address and a packed stamp image URI. The table has
 * one row per entry in proList, with serial number, product name and pickup quantity.
 * GetPrintStatus marks a record already flagged as printed as a repeat print.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WelneTia.Model.Contract;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    public class OrderMeetingDeliverModel : BasePrintData
    {
        OrderMeetingPrintModel PrintData { get; set; }

        public OrderMeetingDeliverModel(OrderMeetingPrintModel data)
        {
            PrintData = data;
            GenerateOtherData();
            GenerateColumnData();
        }

        /// <summary>
        /// 生成其他数据
        /// </summary>
        protected override void GenerateOtherData()
        {
            KeyItems = new Dictionary<string, PrintCellModel>();
            KeyItems.Add("purchaseDate", new PrintCellModel("提货日期", PrintData.deliverOrder.purchaseDate));

            string storeInfo = string.Empty;
            // Four cases: name and mobile give "name（mobile）", only a mobile gives the mobile,
            // only a name gives the name, and neither gives an empty string.
            if (String.IsNullOrEmpty(PrintData?.deliverOrder?.storeName))
            {
                storeInfo = String.IsNullOrEmpty(PrintData?.deliverOrder?.storeMobile) ? string.Empty : PrintData?.deliverOrder?.storeMobile;
            }
            else
            {
                storeInfo = String.IsNullOrEmpty(PrintData?.deliverOrder?.storeMobile) ? PrintData?.deliverOrder?.storeName : string.Format("{0}（{1}）", PrintData?.deliverOrder?.storeName, PrintData?.deliverOrder?.storeMobile);
            }
            KeyItems.Add("storeInfo", new PrintCellModel("门店信息", storeInfo));
            KeyItems.Add("activeName", new PrintCellModel("活动名称", PrintData.deliverOrder.activeName));
            KeyItems.Add("address", new PrintCellModel("送货地址", PrintData.deliverOrder.address));
            KeyItems.Add("stampsUrl", new PrintCellModel("惠订货盖章", "pack://application:,,,/Resource/img/printStamps.png"));
        }

        /// <summary>
        /// 生成列数据
        /// </summary>
        protected override void GenerateColumnData()
        {
            ///构造表头
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("提货数量");

            // Serial numbers start at 1 and follow the order of proList.
            int sequenceNumber = 1;

            foreach (var product in PrintData.proList)
            {
                // Only the ProductSku of each entry is printed, so GenerateRowData reads prodName
                // and prodQty from it.
                GenerateRowData(product?.ProductSku, sequenceNumber);
                sequenceNumber++;
            }
        }

        /// <summary>
        /// 生成行数据
        /// </summary>
        private void GenerateRowData(Product991 product, int serialNumber)
        {
            printTable.Rows.Add(new object[]
            {
                serialNumber,
                product.prodName,
                product.prodQty,
            });
        }

        public override Uri GetIconUri()
        {
            return new Uri("pack://application:,,,/Resource/img/logo@2x.png", UriKind.RelativeOrAbsolute);

        }

        public override string GetPrintStatus()
        {
            // Any status other than "已打印" yields an empty string, meaning no repeat-print mark.
            return PrintData.deliverOrder.printStatus == "已打印" ? "重复打印" : string.Empty;
        }
    }
}
