/*
 * Carries one order row with payment, discount and charge details as plain properties with no
 * logic. Every field is a string, amounts and rates included. Any sum or comparison needs a
 * numeric parse first, and the caller has to handle a blank or non-numeric value.
 */
namespace WelneTia.Model.Contract
{
    public class List904
    {
        public string orderStatus { get; set; }
        public string payMent { get; set; }
        public string orderId { get; set; }
        public string orderNo { get; set; }
        public string salerPoiName { get; set; }
        public string salerMan { get; set; }
        public string salerMobile { get; set; }
        public string srName { get; set; }
        public string orderDate { get; set; }
        public string endDate { get; set; }
        public string deliverMan { get; set; }
        public string brandName { get; set; }
        public string couponTitle { get; set; }
        /// <summary>
        /// This is text here, while List903.shouldAmount is a double.
        /// </summary>
        public string shouldAmount { get; set; }
        public string payType { get; set; }
        public string totalMoney { get; set; }
        public string otherTotal { get; set; }
        public string discount18 { get; set; }
        public string couponCostBRADANEX { get; set; }
        public string discount { get; set; }
        public string payDiscount { get; set; }
        public string rate { get; set; }
        public string bradanexPayTime { get; set; }
        public string isOutlier { get; set; }
        public string winSalerPrice { get; set; }
        public string winsalerCharge { get; set; }
    }
}
