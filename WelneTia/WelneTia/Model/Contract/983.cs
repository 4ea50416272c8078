/*
 * Pairs S_Base with a Conditions983 block that filters by serial number, service name and code,
 * tName and name, with pageNo, pageSize and a dealer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S983ValueAddedServiceBills : S_Base
    {
        public Conditions983 conditions { get; set; }
    }

    public class Conditions983
    {
        public string serialNumber { get; set; }
        public string serviceName { get; set; }
        public string serviceCode { get; set; }
        public string tName { get; set; }
        public string name { get; set; }
        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string dealerId { get; set; }
    }

}
