namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 订单扣费明细
    /// </summary>
    public class Detail1012
    {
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
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 最终核销时间
        /// </summary>
        public string realVerifyDate { get; set; }

        /// <summary>
        /// 扣费状态  -1:未扣 0:部分扣费 1:全部扣费 
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 扣费状态  -1:未扣 0:部分扣费 1:全部扣费 
        /// </summary>
        public string statusName { get; set; }

        /// <summary>
        /// 扣费类型  0:日常账期 1:运费账期 2:分期账期 
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 扣费类型 0:日常账期 1:运费账期 2:分期账期 
        /// </summary>
        public string typeName { get; set; }

        /// <summary>
        /// 核销截止时间
        /// </summary>
        public string verifyDate { get; set; }
    }
}
