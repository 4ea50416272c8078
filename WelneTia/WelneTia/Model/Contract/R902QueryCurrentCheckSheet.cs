/*
 * Models a current check-sheet reply: R902QueryCurrentCheckSheet wraps an array of List902 order
 * rows with the period, predicted date and total. List902 matches List903 except that it has no
 * period, which sits on the wrapper instead. totalAmount is a string, while each row's
 * shouldAmount is a double.
 */
namespace WelneTia.Model.Contract
{
    public class List902
    {
        public string couponTitle { get; set; }
        public string deliverContact { get; set; }
        public string deliverMan { get; set; }
        public string deliverTel { get; set; }
        public string endDate { get; set; }
        public string orderDate { get; set; }
        public string orderId { get; set; }
        public string orderNo { get; set; }
        public string salerPoiName { get; set; }
        public double shouldAmount { get; set; }
        public string srName { get; set; }
    }

    public class R902QueryCurrentCheckSheet
    {
        public List902[] list { get; set; }
        public string period { get; set; }
        public string predictDate { get; set; }
        public string totalAmount { get; set; }
        public string type { get; set; }
    }
}
