/*
 * Pairs S_Base with a Conditions981 block of bill filters: serial number, week order status, cycle
 * name and billing status, plus paging and a dealer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S981ChargeOrderBills : S_Base
    {
        public Conditions981 conditions { get; set; }
    }

    public class Conditions981
    {
        public string serialNumber { get; set; }
        public string weekOrderStatus { get; set; }
        public string cycleName { get; set; }

        public string billingStatus { get; set; }
        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string dealerId { get; set; }
    }

}
