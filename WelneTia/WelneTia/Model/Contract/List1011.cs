using System.Collections.Generic;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账单列表
    /// </summary>
   public partial class List1011
    {
        /// <summary>
        /// 账期ID
        /// </summary>
        public int bid { get; set; }
        /// <summary>
        /// 账单流水号
        /// </summary>
        public string billId { get; set; }

        /// <summary>
        /// 账期开始时间
        /// </summary>
        public string beginCutTime { get; set; }

        /// <summary>
        /// 账期结束时间
        /// </summary>
        public string endCutTime { get; set; }

        /// <summary>
        /// 订单数
        /// </summary>
        public int  countOrders{ get; set;}

        /// <summary>
        /// 入账金额
        /// </summary>
        public string sumInAmount { get; set; }

        /// <summary>
        /// 出账金额
        /// </summary>
        public string sumOutAmount { get; set; }

        /// <summary>
        /// 平账日期
        /// </summary>
        public string hasPingAccountTime { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public int orderType { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public string orderTypeName { get; set; }

        /// <summary>
        /// 账单状态：0今日未截账，1今日已截账但未汇总，2已截账并已汇总
        /// </summary>
        public int isbill { get; set; }

        /// <summary>
        /// 账单状态：0今日未截账，1今日已截账待核销，2已核销
        /// </summary>
        public int verificationState { get; set; }

        /// <summary>
        /// 账单状态名
        /// </summary>
        public string isbillName { get; set; }
        //优惠券
        public string couponTitle { get; set; }

        /// <summary>
        /// Element type Detail; its status and statusName fields use different code lists in their
        /// comments.
        /// </summary>
        public List<Detail> detail { get; set; }
    }
    /// <summary>
    /// 扣费明细
    /// </summary>
    public class Detail
    {
        // <summary>
        // 账单金额
        // </summary>
        public double amount { get; set; }
        /// <summary>
        /// 账期结束时间
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 扣费类型 0日常账期，1运费账期，2分期账期, 3退单扣费, 4渠道达标扣费, 5品牌促销扣费, 6服务费扣费", 7赠品费用扣费, 8自提优惠扣费",9店内货账期
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 扣费类型名
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 核销状态 1全部核销，2部分核销，-1全部未核销
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 扣费状态 1全部扣费，0部分扣费，-1全部未扣费
        /// </summary>
        public string statusName { get; set; }

        /// <summary>
        /// 核销时间
        /// </summary>
        public string verifyDate { get; set; }
        //现款账单
        public int isCurrent { get; set; }
    }
}
