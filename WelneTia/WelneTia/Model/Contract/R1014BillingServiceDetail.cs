using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 服务费明细
    /// </summary>
   public class R1014BillingServiceDetail:S_Base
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
        public List1014[] list { get; set; }
    }
    /// <summary>
    /// 服务费明细列表
    /// </summary>
    public class List1014
    {
     
        /// <summary>
        /// 下单时间
        /// </summary>
        public string addTime { get; set; }
      
        /// <summary>
        /// 品牌
        /// </summary>
        public string brandName { get; set; }

        //核销类型
        public string charge { get; set; }

        /// <summary>
        /// 核销时间
        /// </summary>
        public string verifyDate { get; set; }

        /// <summary>
        /// Kept as a string, as the service sends it.
        /// </summary>
        public string endTime
        {
            get; set;
        }

        /// <summary>
        /// Stored as a string, unlike the double fee fields elsewhere; parse it before doing
        /// arithmetic.
        /// </summary>
        public string itemMoney { get; set; }

        /// <summary>
        /// 货品数量
        /// </summary>
        public string itemNum { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string prodName { get; set; }

        /// <summary>
        /// 服务费(元)
        /// </summary>
        public string serviceFee { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// 扣费类型
        /// </summary>
        public string typeName { get; set; }

        /// <summary>
        /// 未知字段
        /// </summary>
        public string waterType { get; set; }

        /// <summary>
        /// 未知字段
        /// </summary>
        public string waterTypeName { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string orderStatus {get; set; }
    }
}
