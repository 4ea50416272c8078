/*
 * Holds one dealer's settlement row for a cycle. Most money fields are doubles, but
 * orderTotalMoney and addedServiceMoney are strings and dealerCode is an int, so mixing these
 * values needs a parse first.
 */
namespace WelneTia.Model.Contract
{
    public class List981
    {
        public string ID { get; set; }
        public string serialNumber { get; set; }
        public string weekOrderStatus { get; set; }
        public string dealerName { get; set; }
        /// <summary>
        /// An int here, while List982 and List983 keep dealerCode as a string.
        /// </summary>
        public int dealerCode { get; set; }
        public string cycleName { get; set; }
        public string orderTotalMoney { get; set; }
        public string addedServiceMoney { get; set; } //订单增值服务费用合计(元)
        public double serviceTotalMoney { get; set; }
        public double addedServiceHaveFees { get; set; }
        public double paymentDeductMoney { get; set; }
        public double dealerBackMoney { get; set; }
        public double realReceiveTotal { get; set; }
        public double debtsMoney { get; set; }
        public string billingStatus { get; set; }
    }
}
