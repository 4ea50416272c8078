/*
 * Holds one billing-cycle row with receivable, received and debt amounts plus the cycle dates. All
 * eleven properties are strings, so amounts and dates must be parsed before arithmetic or
 * ordering.
 */
namespace WelneTia.Model.Contract
{
    public class List907
    {
        public string serialNumber { get; set; }
        public string status { get; set; }
        public string cycleName { get; set; }
        public string shouldReceiveTotalMoney { get; set; } 
        public string currentRealReceiveMoney { get; set; }
        public string realReceiveTotalMoney { get; set; }
        public string currentDebtsMoney { get; set; }
        public string cycleStartDate { get; set; } 
        public string cycleendDate { get; set; } 
        public string verificationTime { get; set; } 
        public string charingType { get; set; } 
    }

    
}
