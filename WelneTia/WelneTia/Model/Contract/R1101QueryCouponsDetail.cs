using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 查询优惠券明细
    /// 向消费者推荐优惠券基础数据
    /// </summary>
    public class R1101QueryCouponsDetail : R_Base
    {
        /// <summary>
        ///  查询优惠券明细返回"1101"
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string errorCode { get; set; }

        /// <summary>
        /// 优惠券列表
        /// </summary>
        public List1101[] couponList { get; set; } 
    }

    /// <summary>
    /// 优惠券列表
    /// </summary>
    public class List1101
    {
        /// <summary>
        /// 优惠价值类型  满?减     0-满减 兼容1000 order-24918
        /// </summary>
        public string bonusType { get; set; }

        /// <summary>
        /// 优惠配置标识
        /// </summary>
        public string configId { get; set; }

        /// <summary>
        /// 优惠在前端显示的状态   冻结0、正常领取和使用中1、已使用3、过期5、劵推荐备领取11、已领取12 未使用 spr-大转盘 14废弃、手机优惠劵已使用13
        /// </summary>
        public string conponStatType { get; set; }

        /// <summary>
        /// 优惠使用条件类型     定额还是满足金额满足数量
        /// </summary>
        public string couponConditionType { get; set; }

        /// <summary>
        /// 优惠的有效结束时间。eg. "2013-11-20"
        /// </summary>
        public string couponEndTime { get; set; }

        /// <summary>
        /// 优惠子类型  1	普通优惠劵，            2	红包                      3	兑换券            4	秒杀劵
        /// </summary>
        public string couponSubType { get; set; }

        /// <summary>
        /// 优惠劵标识
        /// </summary>
        public string couponId { get; set; }

        /// <summary>
        /// 优惠的有效起始时间 eg. "2013-11-20"
        /// </summary>
        public string couponStartTime { get; set; }

        /// <summary>
        /// 	--优惠的类型：ORDERDISCOUNT:订单折扣： RANDOM:手气拨号  ASSISTED：好友代扣  BIRTHDAY： 生日优惠  OCCURRENCEDISCOUNT:发生额折扣  ENTUSEDISCOUNT:消费获取  FULLTOUSE:满就送提货劵
        /// </summary>
        public string couponType { get; set; }

        /// <summary>
        /// -商家ID
        /// </summary>
        public string dealerId { get; set; }

        /// <summary>
        /// 优惠详情(页面调用时，该字段可能为空，如果需要请联系crm),
        /// </summary>
        public string detail { get; set; }

        /// <summary>
        /// 折扣面额
        /// </summary>
        public string discount { get; set; }

        /// <summary>
        /// --排他性分类。不满足的优惠不可用
        /// </summary>
        public string exclusiveCategory { get; set; }

        /// <summary>
        /// --公式优惠（手气优惠券）：0满足固定条件的优惠；1表示手气优惠
        /// </summary>
        public string hasFormula { get; set; }

        /// <summary>
        /// --优惠的背景颜色。1没_优惠_城市；2他鄉故鄉；3勤奋騎手；4...
        /// </summary>
        public string labelColor { get; set; }

        /// <summary>
        /// --限价
        /// </summary>
        public string marketPrice { get; set; }

        /// <summary>
        /// --备注、额外参数
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// --门店名称
        /// </summary>
        public string poiName { get; set; }

        /// <summary>
        /// 折扣比例
        /// </summary>
        public string rate { get; set; }

        /// <summary>
        /// --优惠的描述
        /// </summary>
        public string ruleCode { get; set; }

        /// <summary>
        /// --积分
        /// </summary>
        public string score { get; set; }

        /// <summary>
        /// 优惠图片
        /// </summary>
        public string src { get; set; }

        /// <summary>
        /// -优惠券抬头
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 客户电话
        /// </summary>
        public string tn { get; set; }

        /// <summary>
        /// 品牌代码
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 赠品描述
        /// </summary>
        public string giftDesc { get; set; }
    
    }
}
