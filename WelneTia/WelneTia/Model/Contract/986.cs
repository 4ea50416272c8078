/*
 * Pairs S_Base with a Conditions986 block that filters by serial number and cycle name, with
 * pageNo, pageSize and a dealer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S986BillingManagerCollect : S_Base
    {
        public Conditions986 conditions { get; set; }
    }

    public class Conditions986
    {
        public string serialNumber { get; set; }
        public string cycleName { get; set; }
        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string dealerId { get; set; }
    }

}
