/*
 * Models a printable order list. R917QueryPrintOrderList wraps an array of R917 orders, and each
 * R917 carries header fields, its OrderProduct lines from the order detail model, and CouponItem
 * entries. These types hold values with no behavior, and both arrays are null until assigned.
 */
namespace WelneTia.Model.Contract
{
    public class R917
    {
        public string address { get; set; }
        public string dealerSalerAddress { get; set; }
        public string arrivalDate { get; set; }
        public string arrivalRemark { get; set; }
        /// <summary>
        /// Typed with CouponItem, which is declared further down in this namespace block.
        /// </summary>
        public CouponItem[] couponList { get; set; }
        public string couponTitle { get; set; }
        /// <summary>
        /// delvierMan and deliverMan are separate properties, and setting one leaves the other
        /// untouched.
        /// </summary>
        public string delvierMan { get; set; }
        public string deliverDate { get; set; }
        public string deliverMan { get; set; }
        public string deliverManMobile { get; set; }
        /// <summary>
        /// A double, while otherTotal, payDiscount and totalMoney are strings, so mixed arithmetic
        /// needs parsing.
        /// </summary>
        public double discount { get; set; }
        public string driverTel { get; set; }
        public string isCombinationSku { get; set; }
        public string noMobilePaymentTotal { get; set; }
        public string orderDate { get; set; }
        public string orderId { get; set; }
        public OrderProduct[] orderItems { get; set; }
        public string orderNo { get; set; }
        public string orderRemark { get; set; }
        public string orderStatus { get; set; }
        public string otherTotal { get; set; }
        public string payDiscount { get; set; }
        public string payStatus { get; set; }
        public string payType { get; set; }
        public string printStatus { get; set; }
        public string prodSize { get; set; }
        public string prodSku { get; set; }
        public string salerKeeperMobile { get; set; }
        public string salerKeeperName { get; set; }
        public string salerPoiName { get; set; }
        public string salerPoiTel { get; set; }
        public string srName { get; set; }
        public string srMobile { get; set; }
        public string totalMoney { get; set; }
        /// <summary>
        /// A double, even though the per-line quantity in OrderProduct is a nullable int.
        /// </summary>
        public double totalQuantity { get; set; }
        public string orderSource { get; set; }
        public string huiChatId { get; set; }
        public string type { get; set; }
        public string storeId { get; set; }//门店ID 
        public string pstId { get; set; }//配送联系人ID
        public string pstName { get; set; }//配送联系人名称
        public string pstMobile { get; set; }//配送联系人手机号
        public string voucher { get; set; }//代金券金额
        /// <summary>
        /// Kept separate from offline below, and nothing links the two values.
        /// </summary>
        public string offlineSalerType { get; set; }//是否是线下门店 0否 1是
        public string offline { get; set; }//是否是线下门店 1是 0否
    }

    public class CouponItem
    {
        /// <summary>
        /// addPrice and reducePrice are doubles, but discount is a string.
        /// </summary>
        public double addPrice { get; set; }
        public string discount { get; set; }
        public double reducePrice { get; set; }
        public string title { get; set; }
    }

    public class R917QueryPrintOrderList
    {
        /// <summary>
        /// Null until set, as no initializer creates the array.
        /// </summary>
        public R917[] orders { get; set; }
        public string type { get; set; }
    }
}
