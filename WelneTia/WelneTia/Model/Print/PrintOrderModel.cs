/*
 * Turns one R917 order into print data: a dictionary of named cells in KeyItems and a DataTable of
 * line items in printTable. The constructor fills both right after storing the order, which both
 * generators read. Product rows come first, each followed by its bundle component rows, then one
 * row per coupon, then optional voucher and discount rows. GetSrInfo and GetPrintStatus format
 * further text from the same order for the base print code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Common;
using QuavoTor.Common.Utility;
using QuavoTor.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    public class PrintOrderModel : BasePrintData
    {
        private R917 PrintData { get; set; }

        public PrintOrderModel(R917 data)
        {
            PrintData = data;
            GenerateOtherData();
            GenerateColumnData();
        }

        protected override void GenerateOtherData()
        {
            // KeyItems is rebuilt from scratch. Each key is the field name a template binds to,
            // and each cell pairs a label with its value. Add throws if a key repeats.
            KeyItems = new Dictionary<string, PrintCellModel>();

            string tel = BaseManager.DealerTelephone;
            string brands = BaseManager.MainBrands;
            double conversionnum = 0;
            string conversion = "";
            // For the amount in words, otherTotal is parsed and passed to ConvertToUpper. When it
            // is not a number, theSumOf stays empty.
            if (double.TryParse(PrintData.otherTotal, out conversionnum))
                conversion = ConvertToUpper.Convert(conversionnum.ToString());
            var dealerMsg = string.Format("{0}                  {1}监制", BaseManager.QualificationInfo, BaseManager.Authority);

            KeyItems.Add("Empty", new PrintCellModel("空文本", null));
            // The arrival date wins over deliverDate whenever it is non-empty.
            KeyItems.Add("deliverDate", new PrintCellModel("送货日期", string.IsNullOrEmpty(PrintData.arrivalDate) ? PrintData.deliverDate : PrintData.arrivalDate));
            KeyItems.Add("mainBrands", new PrintCellModel("主营", brands));
            KeyItems.Add("noMobilePaymentTotal", new PrintCellModel("现金支付价格", PrintData.noMobilePaymentTotal));
            KeyItems.Add("dealerDeclaration", new PrintCellModel("供货者声明", dealerMsg));
            KeyItems.Add("dealerMobile", new PrintCellModel("经销商电话", tel));
            KeyItems.Add("orderRemark", new PrintCellModel("★备注★", PrintData.orderRemark));
            // The payment type is printed as a fixed value regardless of the order data.
            KeyItems.Add("payType", new PrintCellModel("支付方式", "货到付款"));
            // An order already marked 已打印 prints with 重复打印, and any other status prints blank.
            KeyItems.Add("printStatus", new PrintCellModel("打印状态", PrintData.printStatus == "已打印" ? "重复打印" : string.Empty));
            // These fallbacks use ??, so only null, not an empty string, switches to address or
            // salerKeeperMobile.
            KeyItems.Add("dealerSalerAddress", new PrintCellModel("客户地址", PrintData.dealerSalerAddress ?? PrintData.address));
            KeyItems.Add("orderNo", new PrintCellModel("送货单", PrintData.orderNo));
            KeyItems.Add("payStatus", new PrintCellModel("支付状态", PrintData.payStatus));
            KeyItems.Add("salerPoiTel", new PrintCellModel("联系电话", PrintData.salerPoiTel ?? PrintData.salerKeeperMobile));
            KeyItems.Add("salerPoiName", new PrintCellModel("客户名称", PrintData.salerPoiName));
            KeyItems.Add("otherTotal", new PrintCellModel("总价", PrintData.otherTotal));
            // The mobile-pay price shows the same otherTotal as the total cell.
            KeyItems.Add("ydzfPrice", new PrintCellModel("移动支付价格", PrintData.otherTotal));
            KeyItems.Add("totalQuantity", new PrintCellModel("总数", PrintData.totalQuantity.ToString()));
            KeyItems.Add("theSumOf", new PrintCellModel("金额大写", conversion));
            string deliverManText = string.Empty;
            // The driver text picks a source in order. With neither driverTel nor pstName,
            // deliverMan is used alone. With driverTel set, it is "deliverMan（driverTel）", or the
            // phone alone when deliverMan is empty. Otherwise it is "pstName（pstMobile）". For
            // example, deliverMan D with driverTel T gives D（T）, and pstName is ignored whenever
            // driverTel exists.
            if (string.IsNullOrEmpty(PrintData.driverTel) && string.IsNullOrEmpty(PrintData.pstName))
                deliverManText = string.IsNullOrEmpty(PrintData.deliverMan) ? string.Empty : PrintData.deliverMan;
            else if (!string.IsNullOrEmpty(PrintData.driverTel))
            {
                deliverManText = string.IsNullOrEmpty(PrintData.deliverMan) ? PrintData.driverTel : string.Format("{0}（{1}）", PrintData.deliverMan, PrintData.driverTel);
            }
            else
            {
                deliverManText = string.IsNullOrEmpty(PrintData.pstName) ? PrintData.pstMobile : string.Format("{0}（{1}）", PrintData.pstName, PrintData.pstMobile);
            }
            KeyItems.Add("deliverMan", new PrintCellModel("送货司机", deliverManText));
            KeyItems.Add("salerKeeperMobile", new PrintCellModel("Tel", PrintData.salerKeeperMobile));
        }

        /// <summary>
        /// 产生打印表本数据
        /// </summary>
        protected override void GenerateColumnData()
        {
            // Column order is the positional order used by every Rows.Add below, so adding or
            // moving a column shifts those values.
            printTable = new DataTable();
            printTable.Columns.Add("序号");
            printTable.Columns.Add("品牌");
            printTable.Columns.Add("条形码");
            printTable.Columns.Add("商品名称");
            printTable.Columns.Add("单位");
            printTable.Columns.Add("数量");
            printTable.Columns.Add("单价");
            printTable.Columns.Add("金额");
            printTable.Columns.Add("备注");
            printTable.Columns.Add("规格");

            var length = PrintData.orderItems.Length;

            for (int i = 0; i < length; i++)
            {
                // Serial numbers start at 1 and count only main products, while component rows use
                // "-".
                GenerateRowData(PrintData.orderItems[i], i + 1);
            }
            // Coupon rows supply only eight values, with the title under 商品名称 and the discount
            // under 金额, so 备注 and 规格 stay empty.
            if (PrintData.couponList != null && PrintData.couponList.Count() > 0)
            {
                for (int i = 0; i < PrintData.couponList.Count(); i++)
                {
                    CouponItem item = PrintData.couponList[i];
                    //优惠券
                    printTable.Rows.Add(null, "优惠券", null, item.title, null, null, null, item.discount);
                }
            }
            // The voucher row appears only when voucher parses to a non-zero number and
            // BaseManager.IsHasVoucher is on. It prints the original text, not the parsed value.
            double voucherPrice = 0.0;
            //代金券
            if (double.TryParse(PrintData.voucher, out voucherPrice) && voucherPrice != 0.0 && BaseManager.IsHasVoucher)
            {
                printTable.Rows.Add(null, "代金券", null, null, null, null, null, PrintData.voucher);
            }
            //优惠
            double payDiscount = 0.0;
            // The discount row needs payDiscount to parse to a non-zero number, so "0" or text
            // adds nothing.
            if (double.TryParse(PrintData.payDiscount, out payDiscount) && payDiscount != 0.0)
            {
                printTable.Rows.Add(null, "优惠", null, "随机立减", null, null, null, PrintData.payDiscount);
            }
        }

        private void GenerateRowData(OrderProduct product, int serialNumber)
        {
            // The alias wins over the product name when set.
            string name = string.IsNullOrEmpty(product.productAlias) ? product.productName : product.productAlias;
            printTable.Rows.Add(serialNumber, product.brandName, product.productBarcode, name, product.productUnit, product.quantity, product.price, product.subTotal, product.promotionDesc, product.prodSize);
            // Bundle components follow their parent row with blank price and amount and 子商品 as the
            // remark. A component that throws while being added is skipped, and the rest still
            // print.
            if (product?.combinSkus != null)
            {
                foreach (CombinSku ce in product?.combinSkus)
                {
                    try
                    {
                        string promotionDesc = "子商品";
                        //行2
                        printTable.Rows.Add("-", ce.skuBrand, ce.prodBarCode, string.IsNullOrEmpty(ce.productAlias) ? ce.prodNameZh : ce.productAlias, ce.prodUnit, ce.skuNum, "", "", promotionDesc, ce.prodSize);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public override string GetSrInfo()
        {
            string srText = string.Empty;
            // Builds 业代：name（mobile）. With no mobile it shows only the name, with no name only the
            // mobile, and with neither just 业代：.
            if (string.IsNullOrEmpty(PrintData.srMobile))
                srText = string.IsNullOrEmpty(PrintData.srName) ? string.Empty : PrintData.srName;
            else
            {
                srText = string.IsNullOrEmpty(PrintData.srName) ? PrintData.srMobile : string.Format("{0}（{1}）", PrintData.srName, PrintData.srMobile);
            }
            return string.Format("业代：{0}", srText);
        }

        public override string GetPrintStatus()
        {
            // Uses the same rule as the printStatus cell, so the template text and this value
            // agree.
            return PrintData.printStatus == "已打印" ? "重复打印" : string.Empty;
        }
    }
}
