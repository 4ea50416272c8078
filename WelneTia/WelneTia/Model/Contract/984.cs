/*
 * Pairs S_Base with a Conditions984 block that filters by receipt type and week id, with pageNo,
 * pageSize and a dealer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S984ChargeOrderCheckBills : S_Base
    {
        public Conditions984 conditions { get; set; }
    }

    public class Conditions984
    {
        public string receiptType { get; set; }
        public string weekId { get; set; }

        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string dealerId { get; set; }
    }

}
