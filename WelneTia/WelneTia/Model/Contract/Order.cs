using System.Collections.Generic;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 扣款订单
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Excel 导出
        /// </summary>
        public int ROW_NUM { get; set; }

        /// <summary>
        /// 客户所属
        /// </summary>
        public string belongName { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string couponTitle { get; set; }
        /// <summary>
        /// Driver name as sent with the order.
        /// </summary>
        public string deliverMan { get; set; }
        /// <summary>
        /// 订单扣费明细
        /// </summary>
        public IList<Detail1012> details { get; set; }
        /// <summary>
        /// 账期截止时间
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 完成时间(判断当前订单扣费还是以前的订单扣费)
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 异常订单标识
        /// </summary>

        public string isOutlier { get; set; }
        /// <summary>
        /// 未扣服务费
        /// </summary>
        public double notReceive { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string orderDate { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 订单来源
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
        /// <summary>
        /// 实扣服务费
        /// </summary>
        public double realReceive { get; set; }

        /// <summary>
        /// 应扣服务费
        /// </summary>
        public double shouldReceive { get; set; }
        /// <summary>
        /// Name of the sales rep the order belongs to.
        /// </summary>
        public string srName { get; set; }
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
        /// 核销状态 2:全部核销，1:部分核销，0:未核销，-1:异常订单
        /// </summary>
        public int verifyStatus { get; set; }
    }
}
