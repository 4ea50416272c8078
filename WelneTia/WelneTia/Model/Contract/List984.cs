/*
 * Holds one dealer's settlement row for a cycle with location, totals, deductions, amount
 * received, debt and receipt details. Money values are doubles and dealerCode is an int; receipt
 * type and time are strings.
 */
namespace WelneTia.Model.Contract
{
    public class List984
    {
        public string ID { get; set; }
        public string serialNumber { get; set; }
        public string weekOrderStatus { get; set; }
        public string dealerName { get; set; }
        public int dealerCode { get; set; }
        public string province { get; set; }
        public string city { get; set; }
        public string county { get; set; }
        public string cycleName { get; set; }
        public double orderTotalMoney { get; set; }
        public double paymentDeductMoney { get; set; }
        public double realReceiveTotal { get; set; }
        public double debtsMoney { get; set; }
        public string receiptType { get; set; }
        public string receiptTime { get; set; }
    }
}
