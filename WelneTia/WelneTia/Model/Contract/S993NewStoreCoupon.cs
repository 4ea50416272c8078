using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Request for the new-store coupon setting. opType picks save, modify, delete or get. When
    /// expiryDateType is 0 the validDays value applies; when it is 1 the beginDate and endDate
    /// values apply.
    /// </summary>
    public class S993NewStoreCoupon : S_Base
    {
        //操作类型：saveConfig, modifyConfig, deleteConfig, getConfig
        public string opType { get; set; }

        //优惠配置标识
        public string couponId { get; set; }

        //失效日期类型：0、领券日期；1、固定日期
        public int expiryDateType { get; set; }

        //失效日期类型领取后的有效天数
        public int validDays { get; set; }

        //失效日期 开始时间
        public string beginDate { get; set; }

        //失效日期 结束时间
        public string endDate { get; set; }

        //送券条件 满多少元消费
        public int grantCondition { get; set; }

        //发券总数 优惠券的发行数量
        public int totalCount { get; set; }

        //优惠配置唯一标识
        public string id { get; set; }
    }
}
