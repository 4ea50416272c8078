using System.Collections.Generic;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Nearly every numeric field is nullable, so fields left unset go out as null.
    /// </summary>
    public class BradanexCouponTemplate : S_Base
    {
        /// <summary>
        /// 应用的用户类型名称
        /// </summary>
        public string applyName { get; set; }

        /// <summary>
        /// 应用规则id
        /// </summary>
        public int? applyRuleId { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string areaName { get; set; }

        /// <summary>
        /// 用户归属（全部用户/门店/顾客/采购商
        /// </summary>
        public string belonType { get; set; }

        /// <summary>
        /// LOGO
        /// </summary>
        public string brandLogo { get; set; }

        /// <summary>
        /// 优惠券面值类型:1-折扣券 2-减免券 3-赠送券
        /// </summary>
        public int? calType { get; set; }

        /// <summary>
        /// 是否开启需要验证后才可发放的优惠券
        /// </summary>
        public bool? checkFlag { get; set; }

        /// <summary>
        /// 优惠券模板编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 优惠券面值角标
        /// </summary>
        public string corner { get; set; }

        /// <summary>
        /// 手动输入的优惠券批号
        /// </summary>
        public string couponList { get; set; }

        /// <summary>
        /// 优惠券批号ID
        /// </summary>
        public string couponListId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }

        /// <summary>
        /// 优惠券描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 不使用类型
        /// </summary>
        public int? excludeType { get; set; }

        /// <summary>
        /// 互斥联系对象
        /// </summary>
        public string exolian { get; set; }

        /// <summary>
        /// 枚举
        /// </summary>
        public int? fillExcludeType { get; set; }

        /// <summary>
        /// 积分等级 名称
        /// </summary>
        public string gradeName { get; set; }

        /// <summary>
        /// 优惠券应用规则
        /// </summary>
        public BradanexCouponApplyInfo bradanexCouponApplyInfoVo { get; set; }

        /// <summary>
        /// 优惠券批次（非必填）
        /// </summary>
        public BradanexCouponGradePJ  bradanexCouponGradePJ { get; set; }

        /// <summary>
        /// 优惠券投放方 （必填项）
        /// </summary>
        public BradanexCouponInvestorAll bradanexCouponInvestorAllVO { get; set; }

        /// <summary>
        /// 优惠券使用范围 （必填项）
        /// </summary>
        public BradanexCouponRange bradanexCouponRangeVo { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 投资方 名字
        /// </summary>
        public string invName { get; set; }

        /// <summary>
        /// 投放方 对象ID
        /// </summary>
        public int? investorId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// 标签颜色：0黄色/1桔色/2橙色/3红色/4紫色/5绿色/6青色/7 海蓝色
        /// </summary>
        public int? labelColor { get; set; }

        /// <summary>
        /// 等级ID
        /// </summary>
        public int? levelId { get; set; }

        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 抵扣的积分
        /// </summary>
        public int? points { get; set; }

        /// <summary>
        /// 关联原因
        /// </summary>
        public string reason { get; set; }

        /// <summary>
        /// 优惠券的有效期
        /// </summary>
        public string resultSeason { get; set; }

        /// <summary>
        /// 优惠券来源
        /// </summary>
        public int? source { get; set; }

        /// <summary>
        /// 道具 1-道具 2-状态 3-赠送顾客
        /// </summary>
        public int? srChange { get; set; }

        /// <summary>
        /// 优惠券状态:1-未发布 5-已发布 6-作废
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// 优惠券副标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public string updated { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string updatedBy { get; set; }

        /// <summary>
        /// 优惠券使用范围
        /// </summary>
        public int? useRangeId { get; set; }

        /// <summary>
        /// 优惠券提醒语
        /// </summary>
        public string useScript { get; set; }

        /// <summary>
        /// 优惠券失效时间   天数
        /// </summary>
        public string validTime { get; set; }
    }

    /// <summary>
    /// 优惠券应用规则对象
    /// </summary>
    public class BradanexCouponApplyInfo
    {
        /// <summary>
        /// 应用规则编号
        /// </summary>
        public string applyRuleCode { get; set; }

        /// <summary>
        /// 应用规则类型：1-指定商品 品牌 品类应用规则，3-全部商品（全场）应用规则
        /// </summary>
        public int? applyRuleType { get; set; }

        /// <summary>
        /// 指定商品-适用品牌
        /// </summary>
        public List<BradanexCouponApplyBrand> brand { get; set; }       

        /// <summary>
        /// 预留字段
        /// </summary>
        public int? count { get; set; }

        /// <summary>
        /// 创建时间。
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }

        /// <summary>
        /// 应用规则标识
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 应用规则
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 指定商品-适用商品信息
        /// </summary>
        public List<BradanexCouponApplyProduct> prod { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// 应用规则来源：1-报名获得，2-采购获得
        /// </summary>
        public int? source { get; set; }

        /// <summary>
        /// 是否生效， 0/null-失效，1-生效
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// 修改时间。
        /// </summary>
        public string updated { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string updatedBy { get; set; }
    }

    /// <summary>
    /// 优惠券应用规则-适用品牌对象
    /// </summary>
    public class BradanexCouponApplyBrand
    {
        /// <summary>
        /// 优惠券应用规则编号ID
        /// </summary>
        public int? applyId { get; set; }

        /// <summary>
        /// 优惠券应用品牌ID
        /// </summary>
        public int? applyProductId { get; set; }

        /// <summary>
        /// 适用品牌列表
        /// </summary>
        public List<BradanexCouponApplyBrandList> brandlist { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public int? id { get; set; }
    }

    /// <summary>
    /// 指定商品规则 01 适用的品牌列表对象
    /// </summary>
    public class BradanexCouponApplyBrandList
    {

        /// <summary>
        /// 品牌编号
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 品牌名字
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 品牌类型：1-按指定品牌-可用 0-指定品牌-不可用  
        /// </summary>
        public int? flag { get; set; }

        /// <summary>
        /// 适用品牌 最低订额
        /// </summary>
        public double? minTotal { get; set; }
    }

    /// <summary>
    /// 优惠券应用规则-适用商品对象
    /// </summary>
    public class BradanexCouponApplyProduct
    {
        /// <summary>
        /// 适用商品规则编号
        /// </summary>
        public int? applyId { get; set; }

        /// <summary>
        /// 适用商品列表ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 适用商品列表
        /// </summary>
        public List<BradanexCouponApplyProductList> prodlist { get; set; }

        /// <summary>
        /// 预热场商品备货量
        /// </summary>
        public int? spareMinNumber { get; set; }
    }

    /// <summary>
    /// 指定商品规则 01 适用的SKU列表
    /// </summary>
    public class BradanexCouponApplyProductList
    {
        /// <summary>
        /// 适用商品对应的品牌code
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 适用商品对应的品牌名称
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 适用商品对应的商品分类名称
        /// </summary>
        public string catName { get; set; }

        /// <summary>
        /// 适用商品类型：1-按指定商品可用  0-指定商品-不可用
        /// </summary>
        public int? flag { get; set; }

        /// <summary>
        /// 最低订货量
        /// </summary>
        public string minNum { get; set; }

        /// <summary>
        /// 最低订货量
        /// </summary>
        public string minNumber { get; set; }

        /// <summary>
        /// 最低限价
        /// </summary>
        public string minPrice { get; set; }

        /// <summary>
        /// 最低订额
        /// </summary>
        public string minTotal { get; set; }

        /// <summary>
        /// 适用商品sku编号
        /// </summary>
        public string prodBarCode { get; set; }

        /// <summary>
        /// 适用商品ID
        /// </summary>
        public string prodId { get; set; }

        /// <summary>
        /// 适用商品名称
        /// </summary>
        public string prodNameZh { get; set; }

        /// <summary>
        /// 适用商品编号
        /// </summary>
        public string prodSku { get; set; }
    }

    /// <summary>
    /// 优惠券批次对象
    /// </summary>
    public class BradanexCouponGradePJ
    {
        /// <summary>
        /// 批次编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 优惠券批次详情
        /// </summary>
        public List<BradanexCouponGradeDetailPJ> couponGradeDetail { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// 创建者
        /// </summary>
        public string createdBy { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 优惠券类型  【满赠,满减,限时减,满送  84c03697a427430b99499099129b3a72--赠品】
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string updated { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string updatedBy { get; set; }
    }

    /// <summary>
    /// 优惠券批次详情对象
    /// </summary>
    public class BradanexCouponGradeDetailPJ
    {
        /// <summary>
        /// 成本
        /// </summary>
        public double? cost { get; set; }

        /// <summary>
        /// 预留字段
        /// </summary>
        public int? count { get; set; }

        /// <summary>
        /// 优惠券优惠说明
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 折扣率
        /// </summary>
        public double? discounted { get; set; }

        /// <summary>
        /// 折扣金额
        /// </summary>
        public double? discountedAmt { get; set; }

        /// <summary>
        /// 折扣最大优惠金额
        /// </summary>
        public double? discountedMaxAmt { get; set; }

        /// <summary>
        /// 满送类型：满额赠赠送金额
        /// </summary>
        public double? fullGiveAmt { get; set; }

        /// <summary>
        /// 优惠券赠品
        /// </summary>
        public List<BradanexCouponGradeGift> gradeGift { get; set; }

        /// <summary>
        /// 优惠券批次ID
        /// </summary>
        public int? gradeId { get; set; }

        /// <summary>
        /// 优惠券主键
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 特价：限时减加价金额
        /// </summary>
        public double? increaseAmt { get; set; }

        /// <summary>
        /// 直减金额
        /// </summary>
        public double? reducedAmt { get; set; }

        /// <summary>
        /// 直减类型: 0-立减  1-满减
        /// </summary>
        public int? reducedType { get; set; }

        /// <summary>
        /// 限时场时长
        /// </summary>
        public int? times { get; set; }
    }

    /// <summary>
    /// 优惠赠赠赠品对象
    /// </summary>
    public class BradanexCouponGradeGift
    {
        /// <summary>
        /// 赠品数量
        /// </summary>
        public int? count { get; set; }

        /// <summary>
        /// 赠品ID
        /// </summary>
        public string giftId { get; set; }

        /// <summary>
        /// 赠品名称
        /// </summary>
        public string giftName { get; set; }

        /// <summary>
        /// 赠品SKU编号
        /// </summary>
        public string giftSku { get; set; }

        /// <summary>
        /// 优惠券批次详情ID
        /// </summary>
        public int? gradeDetailId { get; set; }

        /// <summary>
        /// 优惠券赠品主键
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 赠品单价
        /// </summary>
        public double? unitPrice { get; set; }
    }

    /// <summary>
    /// 优惠券投资方对象
    /// </summary>
    public class BradanexCouponInvestorAll
    {
        /// <summary>
        /// 优惠券投资方编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 优惠券投放方详情 list
        /// </summary>
        public List<BradanexCouponInvestorDetail> bradanexCouponInvestorDetail { get; set; }

        /// <summary>
        /// 优惠券投资方ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 优惠券投放方名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 优惠券来源：1-复容车vo,2-复容仪vo
        /// </summary>
        public int? source { get; set; }

        /// <summary>
        /// 优惠券投资方状态：null-制作中、0-制作完成、1-领取中、2-领取完成
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string updated { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string updatedBy { get; set; }

        /// <summary>
        /// 优惠券投资方已使用的总数
        /// </summary>
        public int? useCount { get; set; }
    }

    /// <summary>
    /// 优惠券投放方表
    /// </summary>
    public class BradanexCouponInvestorDetail 
    {
        /// <summary>
        /// 分摊金额
        /// </summary>
        public double? cost { get; set; }

        /// <summary>
        /// 优惠券投资方详情ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 投资方ID，多选时用逗号分隔
        /// </summary>
        public string ids { get; set; }

        /// <summary>
        /// 投资方对象类型：1-渠道,2-生产商,3-公司,4-部门,5-品牌,6-生产商物流网点,7-厂商提供方
        /// </summary>
        public int? investor { get; set; }

        /// <summary>
        /// 优惠券投资方ID
        /// </summary>
        public int? investorId { get; set; }

        /// <summary>
        /// 投资方类型：1-生产商,2-物流网点,3-厂商提供方
        /// </summary>
        public int? investorType { get; set; }

        /// <summary>
        /// 投资方名称，多选时用逗号分隔
        /// </summary>
        public string names { get; set; }

        /// <summary>
        /// 百分比
        /// </summary>
        public double? percent { get; set; }
    }

    /// <summary>
    /// 优惠券使用范围对象
    /// </summary>
    public class BradanexCouponRange
    {
        /// <summary>
        /// 地区CODE
        /// </summary>
        public int? areaCode { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }

        /// <summary>
        /// 弹框-01门店类型：0-全部企业，1-指定地域企业，2-指定企业
        /// </summary>
        public int? dealerRange { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 单据类型：0-全部业态，1-热装单，2-采购单
        /// </summary>
        public int? payType { get; set; }

        /// <summary>
        /// 单据类型名称
        /// </summary>
        public string payTypeName { get; set; }

        /// <summary>
        /// 单据类型代码
        /// </summary>
        public string rangeCode { get; set; }

        /// <summary>
        /// 使用范围详情
        /// </summary>
        public List<BradanexCouponRangeList> rangeList { get; set; }

        /// <summary>
        /// 单据类型名称
        /// </summary>
        public string rangeName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// 使用范围来源：1-复容车VO,2-复容仪VO
        /// </summary>
        public int? source { get; set; }

        /// <summary>
        /// 是否生效， 0/null-失效，1-生效(优惠券使用范围)
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// 临时字段-优惠券批次发放数量
        /// </summary>
        public int? tempCount { get; set; }

        /// <summary>
        /// 修改时间。
        /// </summary>
        public string updated { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string updatedBy { get; set; }

    }

    /// <summary>
    /// 优惠券使用范围详情对象
    /// </summary>
    public class BradanexCouponRangeList
    {
        /// <summary>
        /// 地区CODE
        /// </summary>
        public string areaCode { get; set; }

        /// <summary>
        /// 地区名称
        /// </summary>
        public string areaName { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string dealerName { get; set; }

        /// <summary>
        /// 优惠券批次ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 优惠券范围ID
        /// </summary>
        public int? rangeId { get; set; }

        /// <summary>
        /// 单据范围-展示名称
        /// </summary>
        public string showName { get; set; }
    }
}
