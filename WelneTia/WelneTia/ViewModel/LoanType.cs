/*
 * Loan states numbered from 2; the values 0 and 1 match no member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.ViewModel
{
    public enum LoanType
    {
        ReceivedLoan = 2,
        PendingLoan = 3,
        NotReceivedLoan = 4
    }
}
