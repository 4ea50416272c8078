using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 新店享优惠返回客户端数据类
    /// </summary>
    public class R993NewStoreCoupon
    {
        /// <summary>
        /// 服务器返回类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 返回错误码
        /// </summary>
        public int errorCode { get; set; }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 自动营销配置信息
        /// </summary>
        public AutoMateConfig automateConfig { get; set; }
    }

    /// <summary>
    /// 新店送优惠返回客户端数据类
    /// </summary>
    public class AutoMateConfig
    { 
        /// <summary>
        /// 优惠配置ID
        /// </summary>
        public string couponId { get; set; }

        /// <summary>
        /// 0：领券日期 1：固定日期
        /// </summary>
        public int expiryDateType { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int validDays { get; set; }

        /// <summary>
        /// 有效时间，开始
        /// </summary>
        public string beginDate { get; set; }

        /// <summary>
        /// 有效时间, 结束
        /// </summary>
        public string endDate { get; set; }

        /// <summary>
        /// 发券总数  
        /// </summary>
        public int totalCount { get; set; }

        /// <summary>
        /// 订单满多少金额      
        /// </summary>
        public int grantCondition { get; set; }
    }
}
