namespace WelneTia.Model.Contract
{
    /// <summary>
    /// One row of a billing summary. Every amount is kept as the text the service sends, so sums
    /// such as notReceive = storeRealPay + shouldVerify + shouldDeduct must be computed by parsing
    /// each field. Empty or non-numeric text has to be handled before any arithmetic.
    /// </summary>
    public partial class List1011
    {
        /// <summary>
        /// 兑现时间
        /// </summary>
        public string summaryPeriod { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public string dealerFee { get; set; }

        /// <summary>
        /// 优惠券
        /// </summary>
        public string cashCoupon { get; set; }

        /// <summary>
        /// 其他费用
        /// </summary>
        public string otherFee { get; set; }

        /// <summary>
        /// 平台服务费
        /// </summary>
        public string serviceFee { get; set; }

        /// <summary>
        /// 待核销金额(以此字段为总额，以下字段加起来为总额) = storeRealPay + shouldVerify + shouldDeduct; 
        /// </summary>
        public string notReceive { get; set; }

        /// <summary>
        /// 订单量
        /// </summary>
        public string orderCount { get; set; }

        /// <summary>
        /// 服务费不计入营业额笔数
        /// </summary>
        public string otherFeeCount { get; set; }

        /// <summary>
        /// 优惠总额
        /// </summary>
        public string promotionAmount { get; set; }

        /// <summary>
        /// 实得金额
        /// </summary>
        public string realReceive { get; set; }

        /// <summary>
        /// 兑现日期
        /// </summary>
        public string receiveDate { get; set; }

        /// <summary>
        /// 收益周期
        /// </summary>
        public string receivePeriod { get; set; }

        /// <summary>
        /// 预扣
        /// </summary>
        public string shouldDeduct { get; set; }

        /// <summary>
        /// 已核销金额
        /// </summary>
        public string shouldReceive { get; set; }

        /// <summary>
        /// 待核销金额(已下单未消费)
        /// </summary>
        public string shouldVerify { get; set; }

        /// <summary>
        /// 应得佣金(代表店铺实收)
        /// </summary>
        public string storeRealPay { get; set; }

        /// <summary>
        /// 账单类型编号
        /// </summary>
        public string summaryType { get; set; }

        /// <summary>
        /// 账单类型名称
        /// </summary>
        public string summaryTypeName { get; set; }
 
        /// <summary>
        /// 统计状态(1:已核销;2:待核销;0:无后两者类型)
        /// </summary>
        public string verifyStatus { get; set; }

        /// <summary>
        /// Period start that goes with this row. It is kept as text in the form the service
        /// returns; the request side uses the yyyyMMdd form shown in S1011BillingSummary.
        /// </summary>
        public string startDate { get; set; }

        /// <summary>
        /// Period end that pairs with startDate. No check here keeps it at or after startDate.
        /// </summary>
        public string endDate { get; set; }
    }
}
