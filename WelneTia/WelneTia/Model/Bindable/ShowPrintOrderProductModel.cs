/*
 * Defines one row of the printed order item table, built either from an ordered product or from a
 * coupon. Every column is a string except the nullable quantity.
 */
using WelneTia.Model.Contract;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 订单打印的商品列表模型
    /// </summary>
    public class ShowPrintOrderProductModel
    {
        /// <summary>
        /// Copies each product field unchanged and stores the position as text, so serial number 1
        /// becomes "1".
        /// </summary>
        public ShowPrintOrderProductModel(OrderProduct product, int serialNumber)
        {
            this.serialNumber = serialNumber.ToString();
            this.brandName = product.brandName;
            this.price = product.price;
            this.productBarcode = product.productBarcode;
            this.productCode = product.productCode;
            this.productName = product.productName;
            this.productUnit = product.productUnit;
            this.promotionDesc = product.promotionDesc;
            this.quantity = product.quantity;
            this.subTotal = product.subTotal;
            this.prodSize = product.prodSize;
        }

        /// <summary>
        /// A coupon row uses the fixed 优惠劵 label as brand, the coupon title as product name and its
        /// discount as subtotal; serialNumber, price, quantity and the other columns stay null.
        /// </summary>
        public ShowPrintOrderProductModel(CouponItem coupon)
        {
            brandName = "优惠劵";
            productName = coupon.title;
            subTotal = coupon.discount;
        }

        public string serialNumber { get; set; }
        public string brandName { get; set; }
        public string price { get; set; }
        public string productBarcode { get; set; }
        public string productCode { get; set; }
        public string productName { get; set; }
        public string productUnit { get; set; }
        public string promotionDesc { get; set; }
        public int? quantity { get; set; }
        public string subTotal { get; set; }
        public string prodSize { get; set; }
    }
}
