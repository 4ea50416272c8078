using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账单汇总
    /// </summary>
   public class R1011BillingSummary:S_Base
    {
        /// <summary>
        /// 账单类型 1:当前账单 2:已核销账单 3：待核销账单
        /// </summary>
        public string type { get; set; }
      
        /// <summary>
        /// 当前页
        /// </summary>
        public int pageNo { get; set; }
        /// <summary>
        /// 每页大小
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int totalResult { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage { get; set; }
        /// <summary>
        /// 具体账单
        /// </summary>
        public List1011[] list { get; set; }
    }
}
