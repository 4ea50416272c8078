/*
 * Service fee amount query that wraps a Conditions907 with ids, a summary period, a serial number,
 * a status, a time range and optional paging. summaryPeriod has an internal setter, so only code
 * in the same assembly can assign it.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions907
    {
        public string customerId { get; set; }
        public string dealerId { get; set; }
        /// <summary>
        /// 汇总周期
        /// </summary>
        public string summaryPeriod { get; internal set; }

        public string serialNumber { get; set; }

        public string status { get; set; }

        public string beginTime { get; set; }

        public string endTime { get; set; }

        /// <summary>
        /// Nullable, so paging may be left out entirely.
        /// </summary>
        public int? pageNo { get; set; }

        public int? pageSize { get; set; }
    }
    public class S907FeeServieAmount : S_Base
    {
        public Conditions907 conditions { get; set; }
    }
}
