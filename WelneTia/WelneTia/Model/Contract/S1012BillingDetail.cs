using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账单详细接口
    /// </summary>
    public class S1012BillingDetail : S_Base
    {
        //账单类型
        public string summaryType { get; set; }
        
        //兑现开始时间
        public string startDate { get; set; }

        //兑现结束时间
        public string endDate { get; set; }
    
        //每页数量
        public string pageSize { get; set; }

        //当前页码
        public string pageNo { get; set; }
    }
}
