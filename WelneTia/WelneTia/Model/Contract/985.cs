/*
 * Pairs S_Base with a Conditions985 block: a dealer id, an int opertype, start and end date
 * strings, teuName and teuId, and pageNo and pageSize for paging.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S985BratenexPayBills : S_Base
    {
        public Conditions985 conditions { get; set; }
    }

    public class Conditions985
    {
        public string dealerId { get; set; }
        public int opertype { get; set; }

        public string startDate { get; set; }
        public string endDate { get; set; }

        public string teuName { get; set; }
        public string teuId { get; set; }


        public int pageNo { get; set; }
        public int pageSize { get; set; }
    }

}
