/*
 * Billing summary request with paging and a date range.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// pageSize and pageNo are ints, while S1012BillingDetail sends them as strings; the dates are
    /// plain strings such as 20151001.
    /// </summary>
    public class S1011BillingSummary : S_Base
    {
        ////每页数量
        public int pageSize { get; set; }
        
        ////当前页码
        public int pageNo { get; set; }

        //总账单:周期类型：1为月；2为周；3为日
        public string periodType { get; set; }
    
        //店铺账单:账单类型：1为服务费账单；2为其他费账单
        public string summaryType { get; set; }

        // 开始时间，eg. 20151001   
        public string startDate { get; set; }

        //结束时间，eg. 20151001  
        public string endDate { get; set; }
    }
}
