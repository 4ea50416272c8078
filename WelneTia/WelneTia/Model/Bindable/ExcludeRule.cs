using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Explicit numeric values, so do not reorder or renumber them. AllExclusive applies the
    /// investor rule first, then the same-type rule.
    /// </summary>
    public enum ExcludeRule
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 投资人独享优惠排斥
        /// </summary>
        InvestorExclusive = 1,
        /// <summary>
        /// 同类型优惠排斥
        /// </summary>
        CouponTypeExclusive = 2,
        /// <summary>
        /// 无限制
        /// </summary>
        NoExclusive = 3,
        /// <summary>
        /// 现进行投资人优惠排斥，再进行同类型优惠排斥
        /// </summary>
        AllExclusive = 4,
        /// <summary>
        /// 不限优惠排斥
        /// </summary>
        Unlimited = 5,
        /// <summary>
        /// 优惠叠加-不含惠享单
        /// </summary>
        SuperpositionWithoutBradanex = 6,
        /// <summary>
        /// 优惠不叠加-不含惠享单
        /// </summary>
        UnsuperpositionWithoutBradanex = 7,
        /// <summary>
        /// 优惠叠加-含惠享单
        /// </summary>
        SuperpositionWithBradanex = 8,
        /// <summary>
        /// 优惠不叠加-含惠享单
        /// </summary>
        UnsuperpositionWithBradanex = 9
    }
}
