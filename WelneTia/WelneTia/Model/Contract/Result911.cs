/*
 * Holds one order summary row with status, payment, print, delivery and update details. Money
 * values are doubles, except winSalerPrice and voucher, which are strings. payStatus and
 * printStatus are ints, while orderStatus is a string.
 */
namespace WelneTia.Model.Contract
{
    public class Result911
    {
        public string address { get; set; }
        public string arrivalDate { get; set; }
        public string couponTitle { get; set; }
        public double discount { get; set; }
        public string orderDate { get; set; }
        //订单id
        public string orderId { get; set; }
        //订单编号
        public string orderNo { get; set; }
        //订单状态 1初始订单 2确认订单 4取消订单5关闭 需补货 、6需退货、7退货中 23退货完成、8补货中、91补货完成、9退款完成
        public string orderStatus { get; set; }
        public double otherTotal { get; set; }
        public string orderSource { get; set; }
        public double payDiscount { get; set; }
        public int payStatus { get; set; }
        public string payType { get; set; }
        public int printStatus { get; set; }
        public string salerKeeperMobile { get; set; }
        public string salerKeeperName { get; set; }
        public string salerPoiName { get; set; }
        public string srName { get; set; }
        public double totalMoney { get; set; }
        public string deliverMan { get; set; }
        public string deliverDate { get; set; }
        public string winSalerPrice { get; set; }
        public string endDate { get; set; }
        /// <summary>
        /// updateStatus is a separate string from orderStatus, and nothing here keeps the two in
        /// step.
        /// </summary>
        public string updateStatus { get; set; }  
        public string valueText { get; set; }
        public string updated { get; set; }
        public string updatedBy { get; set; }
        public string dealerName { get; set; }
        public string voucher { get; set; }
    }
}
