namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 其他扣费
    /// </summary>
    public class Others
    {
        /// <summary>
        /// Excel 导出
        /// </summary>
        public int ROW_NUM { get; set; }
        /// <summary>
        /// 扣费金额
        /// </summary>
        public double amount { get; set; }
        /// <summary>
        /// 扣费流水号
        /// </summary>
        public string detailNo { get; set; }
        /// <summary>
        /// 账期截止时间
        /// </summary>
        public string endDate { get; set; }

        /// <summary>
        /// Stored as a string, like the other time fields here.
        /// </summary>
        public string inTime { get; set; }
        /// <summary>
        /// 实扣金额
        /// </summary>
        public double realVerify { get; set; }
        /// <summary>
        /// Free-text explanation for the charge.
        /// </summary>
        public string reason { get; set; }
        /// <summary>
        /// 应扣金额
        /// </summary>
        public double shouldVerify { get; set; }

       /// <summary>
       /// 账期起始时间
       /// </summary>
        public string startDate { get; set; }

        /// <summary>
        /// 扣费状态  0:未扣  0:部分扣费 1:全部扣费 
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 扣费状态 0:未扣  0:部分扣费 1:全部扣费
        /// </summary>
        public string statusName { get; set; }

        /// <summary>
        /// 扣费类型  0:退货原因扣费 1:渠道达标协议扣费  2:品牌促销扣费 
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 扣费类型              
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 最终核销时间
        /// </summary>
        public string verifyTime { get; set; }
    }
}
