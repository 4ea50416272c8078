/*
 * Paged request for other-fee detail filtered by type and business date range.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// The dates are strings, and nothing here validates them.
    /// </summary>
    public class S1015BillingOtherDetail : S_Base
    {
         //其他费类型
         public string summaryType { get; set; }

         //业务时间--开始
         public string startDate { get; set; }

         //业务时间--结束
          public string endDate { get; set; }
    
         //每页数量
         public int pageSize { get; set; }

        //当前页码
        public int pageNo { get; set; }
    }
}
