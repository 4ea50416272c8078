/*
 * Models a paged pay-bills summary. R906QueryPayBillsCollect carries paging counters, a type, a
 * count amount and an array of List906 rows. Each row holds one settlement period's payable,
 * receivable, closed and charge totals. Every List906 field is a string, so totals need parsing
 * before arithmetic.
 */
namespace WelneTia.Model.Contract
{
    public class List906
    {
        public string summaryPeriod { get; set; }
        public string shouldPayToDealer { get; set; }
        public string shouldReceiveFromDealer { get; set; } 
        public string realPayToDealer { get; set; }
        public string verificationTotalOrderNum { get; set; }
        public string verificationPeriod { get; set; }
        public string closedTotalOrderNum { get; set; }
        public string closedTotalOrderAmount { get; set; }
        public string otherTotal { get; set; }
        public string payOccurrenceDiscount { get; set; } 
        public string bradanexCouponCost { get; set; } 
        public string closedShouldPayToDealer { get; set; } 
        public string discount18 { get; set; } 
        public string expectToArrive { get; set; } 
        public string realReceiveFromDealer { get; set; } 
        public string orderCharge { get; set; } 
        public string winsalerCharge { get; set; } 
        public string winSalerPrice { get; set; } 
    }

    public class R906QueryPayBillsCollect
    {
        /// <summary>
        /// The paging fields are ints, while countAmount beside them is a string.
        /// </summary>
        public int pageNo { get; set; }
        public int totalPage { get; set; }
        public int pageSize { get; set; }
        public string type { get; set; }
        public int totalCount { get; set; }
        public string countAmount { get; set; }
        /// <summary>
        /// Null until set, since no initializer creates the array.
        /// </summary>
        public List906[] list { get; set; }
    }
}
