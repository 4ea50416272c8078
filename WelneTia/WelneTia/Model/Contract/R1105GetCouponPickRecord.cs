using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Response listing who has claimed a red envelope, together with the envelope itself and the
    /// text, image and link used for sharing it. Every amount and status field arrives as text, so
    /// totals must be parsed before they are compared or added. For example, amount, receivedAmount
    /// and resideAmount are three separate strings, and nothing here ensures that the received and
    /// remaining amounts add up to the total. status and redPackageType are code strings whose
    /// meanings are listed on the fields. redPackRecevieds can be null or empty when no one has
    /// claimed the envelope, so callers should check it before looping. Each record repeats
    /// redPackageId, which lets records be matched back to the envelope. receiveTime is
    /// day-precision text, so several claims on the same day cannot be ordered by that field alone.
    /// </summary>
    public class R1105GetCouponPickRecord : R_Base
    {
        /// <summary>
        /// 服务器返回类型 查询红包领取记录返回"1105"
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 每句认的句子: "独乐乐不如众乐乐，让更多人知道我们的幸福"
        /// </summary>
        public string greet { get; set; }
        /// <summary>
        /// 分享图片
        /// </summary>
        public string shareImg { get; set; }

        /// <summary>
        /// 分享链接
        /// </summary>
        public string shareUrl { get; set; }

        /// <summary>
        /// 红包信息
        /// </summary>
        public RedPackCouponInfo redPackCouponInfo { get; set; }

        /// <summary>
        ///  领取列表记录
        /// </summary>
        public RedPackRecevied[] redPackRecevieds { get; set; }
    }

    /// <summary>
    /// 红包信息
    /// </summary>
    public class RedPackCouponInfo
    { 
        /// <summary>
        /// 附带信息--总金额
        /// </summary>
        public string amount { get; set; }
    
        /// <summary>
        /// 满? 减     0-满减 兼容1000
        /// </summary>
        public string bonusType { get; set; }

        /// <summary>
        /// ---优惠在前端显示的状态   冻结0、正常领取和使用中1、已使用3、过期5、劵推荐备领取11、已领取12 未使用 spr-大转盘 14废弃、手机优惠劵已使用13
        /// </summary>
        public string conponStatType { get; set; }
 
        /// <summary>
        /// ---优惠使用条件类型     定额还是满足金额满足数量
        /// </summary>
        public string couponConditionType { get; set; }

        /// <summary>
        /// ---品牌代码
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// ---品牌名称
        /// </summary>
        public string brandName { get; set; }
 
        /// <summary>
        /// ---公式优惠（手气优惠券）：0满足固定条件的优惠；1表示手气优惠
        /// </summary>
        public string hasFormula { get; set; }
 
        /// <summary>
        /// ---优惠的有效结束时间。eg. "2013-11-20"
        /// </summary>
        public string couponEndTime { get; set; }

        /// <summary>
        /// ---优惠的有效起始时间。eg. "2013-11-20"
        /// </summary>
        public string couponStartTime { get; set; }

        /// <summary>
        /// ---优惠的类型：ORDERDISCOUNT:订单折扣： RANDOM:手气拨号     ASSISTED：好友代扣    BIRTHDAY： 生日优惠  OCCURRENCEDISCOUNT:发生额折扣  ENTUSEDISCOUNT:消费获取  
        /// </summary>
        public string couponType { get; set; }

        /// <summary>
        /// ---商家ID
        /// </summary>
        public string dealerId { get; set; }
 
        /// <summary>
        /// ---优惠详情(页面调用时，该字段可能为空，如果需要请联系crm),
        /// </summary>
        public string detail { get; set; }

        /// <summary>
        /// ---折扣额
        /// </summary>
        public string discount { get; set; }
 
        /// <summary>
        /// ---排他性分类。不满足的优惠不可用
        /// </summary>
        public string exclusiveCategory { get; set; }
 
        /// <summary>
        /// ---赠品描述
        /// </summary>
        public string giftDesc { get; set; }
 
        /// <summary>
        /// ---优惠的背景颜色。1没_优惠_城市；2他鄉故鄉；3勤奋騎手；4...
        /// </summary>
        public string labelColor { get; set; }
 
        /// <summary>
        /// ---限价
        /// </summary>
        public string marketPrice { get; set; }
 
        /// <summary>
        /// ---备注、额外参数
        /// </summary>
        public string memo { get; set; }
 
        /// <summary>
        /// ---门店名称
        /// </summary>
        public string poiName { get; set; }
 
        /// <summary>
        /// ---折扣比例
        /// </summary>
        public string rate { get; set; }
        
        /// <summary>
        /// ---已领取总额
        /// </summary>
        public string receivedAmount { get; set; }
 
        /// <summary>
        /// ---红包标识
        /// </summary>
        public string redPackageId { get; set; }
 
        /// <summary>
        /// ---红包类型 1:定额、2:手气红包 ruleCode
        /// </summary>
        public string redPackageType { get; set; }

        /// <summary>
        /// ---剩余总额
        /// </summary>
        public string resideAmount { get; set; }
 
        /// <summary>
        /// ---优惠的描述
        /// </summary>
        public string ruleCode { get; set; }
 
        /// <summary>
        /// ---积分
        /// </summary>
        public string score { get; set; }
 
        /// <summary>
        /// ---发放人Id
        /// </summary>
        public string senderCode { get; set; }
 
        /// <summary>
        /// ---发放人头像
        /// </summary>
        public string senderIcon { get; set; }
 
        /// <summary>
        /// ---发放人昵称
        /// </summary>
        public string senderName { get; set; }
 
        /// <summary>
        /// -优惠图片
        /// </summary>
        public string src { get; set; }
 
        /// <summary>
        /// ---红包状态 1:进行中 2:已完成 3:已过期 4:已删除
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// ---优惠券抬头
        /// </summary>
        public string title { get; set; }    
    }

    /// <summary>
    /// 领取记录
    /// </summary>
    public class RedPackRecevied
    {
        /// <summary>
        /// ---领取人名称
        /// </summary>
        public string name { get; set; }
    
        /// <summary>
        /// 领取红包时间  YYYY-MM-dd
        /// </summary>
        public string receiveTime { get; set; }

        /// <summary>
        /// 领取人头像
        /// </summary>
        public string icon { get; set; }

        /// <summary>
        /// ---领取人客户标识
        /// </summary>
        public string receivedCustomerId { get; set; }
    
        /// <summary>
        /// -- 红包标识
        /// </summary>
        public string redPackageId { get; set; }
  
    }
}
