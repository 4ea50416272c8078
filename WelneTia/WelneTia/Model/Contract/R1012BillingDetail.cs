using System.Collections.Generic;
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
  /// <summary>
  /// 账单汇总扣费明细、已核销账单扣费明细、待核销账单扣费明细
  /// </summary>
    public class R1012BillingDetail:S_Base
    {
        /// <summary>
        ///账期明细表
        /// </summary>
        public IList<Group> groups { get; set; }
        /// <summary>
        /// 1:当前账单 2:已核销账单 3：待核销账单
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
        /// 总页数
        /// </summary>
        public int totalPage { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int totalResult { get; set; }
    }
}
