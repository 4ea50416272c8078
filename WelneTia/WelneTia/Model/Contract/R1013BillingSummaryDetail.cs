using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账期汇总核销明细
    /// </summary>
   public class R1013BillingSummaryDetail:S_Base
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
        /// 货品金额总计
        /// </summary>
        public string totalMoney { get; set; }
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
        /// 订单总数
        /// </summary>
        public string  orderCount { get; set; }

        /// <summary>
        /// 账期
        /// </summary>
        public string summaryPeriod { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage { get; set; }
        /// <summary>
        /// 列表
        /// </summary>
        public List1013[] list { get; set; }
    }
    /// <summary>
    /// 账期汇总核销明细列表
    /// </summary>
    public class List1013
    {
        /// <summary>
        /// 下单时间排序用
        /// </summary>
        public int ROW_NUM { get; set; }

        /// <summary>
        /// 客户所属
        /// </summary>
        public string belongName { get; set; }
        //优惠券名称
        public string couponTitle { get; set; }
        //送货司机
        public string deliverMan { get; set; }
        /// <summary>
        /// Element type is Detail, the same one used by List1011.detail.
        /// </summary>
        public Detail[] details { get; set; }

        /// <summary>
        /// 最后核销时间
        /// </summary>
        public string endDate { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 未扣服务费
        /// </summary>
        /// 

        public double notReceive { get; set; }
        /// <summary>
        /// 实扣服务费
        /// </summary>
        public double realReceive { get; set; }

        /// <summary>
        /// 服务费金额
        /// </summary>
        public double shouldReceive { get; set; }
        //当前账期服务费扣费金额
        public double currentShouldReceive { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string orderDate { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public string orderTime { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 下单方式
        /// </summary>
        public string orderSource { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string orderStatus { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string payType { get; set; }

        //分期付款子类
        public string subPayType { get; set; }
        /// <summary>
        /// 店长
        /// </summary>
        public string storeMaster { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// 最终核销时间
        /// </summary>
        public string verifyDate { get; set; }

        /// <summary>
        /// 核销状态 2:全部核销 1:部分核销 0:未核销
        /// </summary>
        public int verifyStatus { get; set; }
       
        /// <summary>
        /// 所属业代
        /// </summary>
        public string srName { get; set; }
 
        /// <summary>
        /// Kept as a string, as the service sends it.
        /// </summary>
        public string storeMobile { get; set; }
        //当前账期当前/以前
        public double currentAmount { get; set; }

        /// <summary>
        /// Numeric counterpart of currentAmount. The split between current and earlier billing
        /// period follows the comment above currentAmount.
        /// </summary>
        public double unCurrentAmount { get; set; }
    
        /// <summary>
        /// Stored as a string, while the fee fields in this class are doubles.
        /// </summary>
        public string totalMoney { get; set; }
        //优惠券优惠
        public string voucher { get; set; }
    }
   
}
