/*
 * Pairs S_Base with a Conditions987 block that filters by billing schedule, apply code, and an
 * apply start and end time, with paging and a dealer id.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S987BillingRecordDetail : S_Base
    {
        public Conditions987 conditions { get; set; }
    }

    public class Conditions987
    {
        public string billingSchedule { get; set; }
        public string applyCode { get; set; }
        public string applyStartTime { get; set; }

        public string applyEndTime { get; set; }

        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string dealerId { get; set; }
    }

}
