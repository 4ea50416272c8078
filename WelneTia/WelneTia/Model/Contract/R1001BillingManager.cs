namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账单管理
    /// </summary>
   public class R1001BillingManager
    {
        /// <summary>
        /// 当前页
        /// </summary>
        public int pageNo { get; set; }
        /// <summary>
        /// 1：账单管理 2：已收账单查询 3：待收账单查询
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 每页大小
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 总大小
        /// </summary>
        public int totalCount { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage { get; set; }
        /// <summary>
        /// 列表
        /// </summary>
        public List1001[] list { get; set; }
    }
    /// <summary>
    /// 账单列表
    /// </summary>
    public class List1001
    {
        /// <summary>
        /// 账单ID
        /// </summary>
        public string bid { get; set; }
  
        /// <summary>
        /// 账期
        /// </summary>
        public string billingCycle { get; set; }

        /// <summary>
        /// 服务费金额(元)
        /// </summary>
        public string serviceAmount { get; set; }

        /// <summary>
        /// 核销截至时间
        /// </summary>
        public string verificationTime { get; set; }
        /// <summary>
        /// 核销状态
        /// </summary>
        public string verificationState { get; set; }

    }
}
