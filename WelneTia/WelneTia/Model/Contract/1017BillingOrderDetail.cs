using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账单订单明细
    /// </summary>
    public class R1017BillingOrderDetail:S_Base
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
        /// 实扣服务费
        /// </summary>
        public double realReceive { get; set; }

        /// <summary>
        /// 应扣服务费
        /// </summary>
        public double shouldReceive { get; set; }

        /// <summary>
        /// 未扣服务费
        /// </summary>
        public double notReceive { get; set; }

        /// <summary>
        /// 账期
        /// </summary>
        public string summaryPeriod { get; set; }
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
        public List1017[] list { get; set; }
    }
    /// <summary>
    /// 账单订单明细列表
    /// </summary>
    public class List1017
    {
        /// <summary>
        /// 下单时间排序用
        /// </summary>
        public int ROW_NUM { get; set; }
        /// <summary>
        /// 订单扣费流水号
        /// </summary>
        public string detailNo { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public int detailType { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public string detailTypeName { get; set; }

        /// <summary>
        /// 账期结束时间
        /// </summary>
        public string endDate { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        public string endTime { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 实扣服务费
        /// </summary>
        public double realReceive { get; set; }

        /// <summary>
        /// 应扣服务费
        /// </summary>
        public double shouldReceive { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// 核销时间
        /// </summary>
        public string verifyDate { get; set; }

        /// <summary>
        /// 核销状态
        /// </summary>
        public int verifyStatus { get; set; }

        /// <summary>
        /// 核销状态
        /// </summary>
        public string verifyStatusName { get; set; }
        //优惠券名称
        public string couponTitle { get; set; }
        /// <summary>
        /// Free text sent with the row.
        /// </summary>
        public string reason { get; set; }
    }
}
