/*
 * Merges several orders into one delivery summary sheet. The constructor stores the orders, then
 * builds the driver header cell and then the table. The table logic flattens every order item,
 * expanding combination items into their component SKUs, and merges lines with the same product
 * name by summing quantities. It also merges coupons with the same title. Products are sorted by
 * brand and numbered. One row is added per coupon title, followed by a total row with the number
 * of product rows and the summed quantity. Products holds the merged lines after the table is
 * built.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    public class PrintOrderSummaryModel : BasePrintData
    {
        List<R917> PrintData { get; set; }

        List<OrderProduct> Products { get; set; } = new List<OrderProduct>();

        public PrintOrderSummaryModel(List<R917> orders)
        {
            PrintData = orders;

            GenerateOtherData();
            GenerateColumnData();
        }

        /// <summary>
        /// 生成其他数据
        /// </summary>
        protected override void GenerateOtherData()
        {
            KeyItems = new Dictionary<string, PrintCellModel>();
            // The driver shown is taken from the first order only; the other orders do not affect
            // this cell.
            var model = PrintData.FirstOrDefault();
            string deliverMan = string.Empty;
            // A driver phone wins over the pst fields. With deliverMan "Li" and driverTel "138"
            // the cell reads "Li（138）". With no driver phone and no pstName it falls back to
            // deliverMan alone or empty.
            if (string.IsNullOrEmpty(model.driverTel) && string.IsNullOrEmpty(model.pstName))
            {
                deliverMan = string.IsNullOrEmpty(model.deliverMan) ? string.Empty : model.deliverMan;
            }
            else if (!string.IsNullOrEmpty(model.driverTel))
            {
                deliverMan = string.IsNullOrEmpty(model.deliverMan) ? model.driverTel : string.Format("{0}（{1}）", model.deliverMan, model.driverTel);
            }
            else
            {
                deliverMan = string.IsNullOrEmpty(model.pstName) ? model.pstMobile : string.Format("{0}（{1}）", model.pstName, model.pstMobile);
            }
            KeyItems.Add("deliverMan", new PrintCellModel("送货司机", deliverMan));
        }

        /// <summary>
        /// 生成列数据
        /// </summary>
        protected override void GenerateColumnData()
        {
            //构造表头
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("品牌");
            printTable.Columns.Add("条形码");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("数量");
            printTable.Columns.Add("单位");

            List<OrderProduct> orderProductsTmp = new List<OrderProduct>();
            List<CouponItem> couponItemsTmp = new List<CouponItem>();
            List<CouponItem> finalCouponList = new List<CouponItem>();
            double totalDiscount = 0;
            foreach (var order in PrintData)
            {
                foreach (var product in order?.orderItems)
                {
                    // Plain items are kept as they are. A combination item is not added itself;
                    // each of its combinSkus becomes a new OrderProduct carrying the component's
                    // brand, barcode, name, alias, quantity and unit.
                    if (product?.combinSkus == null)
                    {
                        orderProductsTmp.Add(product);
                    }
                    else
                    {
                        foreach (var comProduct in product.combinSkus)
                        {
                            OrderProduct orderProduct = new OrderProduct();
                            orderProduct.brandName = comProduct.skuBrand;
                            orderProduct.productBarcode = comProduct.prodBarCode;
                            orderProduct.productName = comProduct.prodNameZh;
                            orderProduct.productAlias = comProduct.productAlias;
                            orderProduct.quantity = comProduct.skuNum;
                            orderProduct.productUnit = comProduct.prodUnit;
                            orderProductsTmp.Add(orderProduct);
                        }
                    }
                }
                // A null couponList means the order has no coupons and is skipped.
                if (order.couponList != null)
                    couponItemsTmp.AddRange(order.couponList);
                // A payDiscount that is empty or not numeric adds nothing to totalDiscount.
                double discount = 0;
                if (!string.IsNullOrEmpty(order.payDiscount) && double.TryParse(order.payDiscount, out discount))
                {
                    totalDiscount += discount;
                }
            }
            // Grouping is by product name only, so the same name from different orders or from
            // different combinations ends up on one line.
            var products = orderProductsTmp.GroupBy(p => p.productName).ToList();
            var couponItems = couponItemsTmp.GroupBy(p => p.title).ToList();

            foreach (var productGroup in products)
            {
                // The first line of each group is reused as the row model and its quantity is
                // overwritten with the group sum. For example, "Cola" 2 in one order and 3 in
                // another gives one row with 5. Lines with a null quantity add nothing to Sum.
                var model = productGroup.FirstOrDefault();
                model.quantity = productGroup.Sum(p => p.quantity);
                Products.Add(model);
            }

            foreach (var couponItemGroup in couponItems)
            {
                var firstModel = couponItemGroup.FirstOrDefault();
                // Each discount string in the group is parsed with double.Parse, which throws on a
                // value that is not numeric. The total is stored back as a string on the first
                // coupon of the group.
                firstModel.discount = couponItemGroup.Sum(p => double.Parse(p.discount)).ToString();
                finalCouponList.Add(firstModel);
            }

            // Sorting happens before numbering, so serial numbers follow brand order rather than
            // order sequence.
            Products = Products.OrderBy(p => p.brandName).ToList();
            int rowCount = Products.Count;
            int totalPrintCount = 0;
            for (int i = 0; i < rowCount; i++)
            {
                GenerateRowData(Products[i], i + 1);
                // A null quantity counts as 0 toward the total.
                totalPrintCount += Products[i].quantity == null ? 0 : Products[i].quantity.Value;
            }
            for (int i = 0; i < finalCouponList.Count; i++)
            {
                var couponItem = finalCouponList[i];
                // Coupon rows fill only the brand column, with the fixed label "优惠券", and the name
                // column, with the coupon title.
                printTable.Rows.Add(new object[]
                {
                    null,
                    "优惠券",
                    null,
                    couponItem.title,
                    null,
                    null,
                });
            }
            // In the total row the name column holds the count of merged product rows and the
            // quantity column holds their summed quantity. Three rows of 5, 2 and 1 give 3 and 8.
            // No total row is added when there are no products.
            if (rowCount > 0 || totalPrintCount > 0)
            {
                printTable.Rows.Add(new object[]
                {
                    null,
                    "总计",
                    null,
                    rowCount,
                    totalPrintCount,
                    null,
                });
            }
        }

        /// <summary>
        /// 生成行数据
        /// </summary>
        private void GenerateRowData(OrderProduct product, int serialNumber)
        {
            printTable.Rows.Add(new object[]
            {
                serialNumber,
                product.brandName,
                product.productBarcode,
                product.productName,
                product.quantity,
                product.productUnit
            });
        }

        public override string GetPrintStatus()
        {
            // An empty status means this sheet never shows a repeat-print mark.
            return string.Empty;
        }
    }
}
