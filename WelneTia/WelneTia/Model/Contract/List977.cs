/*
 * Summarizes one coupon's issuance: title, dates, types, and how many were issued and used. Only
 * the two counts are ints; percentage and totalOrderAmount stay strings.
 */
namespace WelneTia.Model.Contract
{
    public class List977
    {
        public string couponID { get; set; }
        public string title { get; set; }
        public string effectiveDate { get; set; }
        public string issueDate { get; set; }
        public string couponType { get; set; }
        public string payType { get; set; }
        public int issueCount { get; set; }
        public int usedCount { get; set; }
        public string percentage { get; set; }
        public string totalOrderAmount { get; set; }
    }
}
