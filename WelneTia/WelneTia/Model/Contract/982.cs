/*
 * Pairs S_Base with a Conditions982 block that filters by store name, serial number, order id,
 * brand name and water type, with paging and a dealer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S982OrderServiceBills : S_Base
    {
        public Conditions982 conditions { get; set; }
    }

    public class Conditions982
    {
        public string storeName { get; set; }
        public string serialNumber { get; set; }
        public string orderId { get; set; }
        public string brandName { get; set; }
        public string waterType { get; set; }

        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string dealerId { get; set; }
    }

}
