/*
 * Models order detail data. OrderProduct describes one order line and can nest CombinSku entries,
 * while List913 is a flat row that joins order, product, store and salesperson fields. All three
 * hold values only. Amount types differ across them: OrderProduct keeps price and subTotal as
 * strings, List913 uses doubles, and the CombinSku prices are strings.
 */
namespace WelneTia.Model.Contract
{
    public class CombinSku
    {
        public string prodNameZh { get; set; }
        public string skuBrand { get; set; }
        public string presentPrice { get; set; }
        /// <summary>
        /// An int, while both prices here are strings.
        /// </summary>
        public int skuNum { get; set; }
        public string compositePrice { get; set; }
        public string prodSize { get; set; }
        public string prodBarCode { get; set; }
        public string productAlias { get; set; }
        public string prodUnit { get; set; }
    }
    public class OrderProduct
    {
        public string brandName { get; set; }
        public string isGift { get; set; }//是否是赠品 0否1是
        public string orderItemId { get; set; }
        public string price { get; set; }
        public string prodSize { get; set; }
        public string productAlias { get; set; }
        public string productBarcode { get; set; }
        public string productCode { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public string productUnit { get; set; }
        public string promotionDesc { get; set; }
        /// <summary>
        /// Nullable, so a line with no quantity stays null rather than reading as zero.
        /// </summary>
        public int? quantity { get; set; }
        public string subTotal { get; set; }
        /// <summary>
        /// Null until assigned, since no initializer creates the array.
        /// </summary>
        public CombinSku[] combinSkus { get; set; }
        public string isActivity { get; set; }//订单类型 0一般订单 1是活动订单
    }
    

    public class List913
    {
        public string brandName { get; set; }
        public string couponTitle { get; set; }
        public string isGift { get; set; }
        public string orderDate { get; set; }
        public string orderId { get; set; }
        public string orderItemId { get; set; }
        public string orderNo { get; set; }
        public string orderStatus { get; set; }
        public string orderSource { get; set; }
        public string endDate { get; set; }
        public double price { get; set; }
        public string productBarcode { get; set; }
        public string productCode { get; set; }
        public string productName { get; set; }
        public string productUnit { get; set; }
        /// <summary>
        /// Non-nullable here, so a missing quantity reads as zero, unlike OrderProduct.quantity.
        /// </summary>
        public int quantity { get; set; }
        public string salerPoiAddress { get; set; }
        public int salerPoiCode { get; set; }
        public string salerPoiName { get; set; }
        public string srMobile { get; set; }
        public string srName { get; set; }
        public double subTotal { get; set; }
    }
}
