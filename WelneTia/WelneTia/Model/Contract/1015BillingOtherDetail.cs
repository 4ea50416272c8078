using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 其它费用扣费
    /// </summary>
     public class R1015BillingOtherDetail:S_Base
    {
        /// <summary>
        /// 类型 0:账期汇总明细 1:已核销汇总明细 2:未核销汇总明细 3:服务费明细
        /// </summary>
        public string type { get; set; }


        /// <summary>
        /// 错误信息
        /// </summary>
        public string errormsg { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int pageNo { get; set; }
        /// <summary>
        /// 每页条数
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
        /// 列表
        /// </summary>
        public List1015[] list { get; set; }
    }

    /// <summary>
    /// 其它费用扣费列表
    /// </summary>
    public class List1015
    {
        /// <summary>
        /// 账期结束时间
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 账期开始时间
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 生成时间
        /// </summary>
        public string inTime { get; set; }
        /// <summary>
        /// 实扣金额
        /// </summary>
        public string realVerify { get; set; }

        /// <summary>
        /// 扣费ID
        /// </summary>
        public string relateId { get; set; }

        /// <summary>
        /// 应扣金额
        /// </summary>
        public string shouldVerify { get; set; }

        /// <summary>
        /// 扣费状态
        /// </summary>
        public string statusName { get; set; }

        /// <summary>
        /// 扣费类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 扣费类型名
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 扣费时间
        /// </summary>
        public string verifyTime { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string reason { get; set; }
    }
}
