using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Explicit values, probably persisted or exchanged, so they must not be renumbered.
    /// </summary>
    public enum CouponGradeEnum
    {
        /// <summary>
        /// 满减礼
        /// </summary>
        FullReductionAmount = 1,
        /// <summary>
        /// 满折礼
        /// </summary>
        FullReductionPercent = 2,
        /// <summary>
        /// 满赠礼
        /// </summary>
        FullPresent = 3,
        /// <summary>
        /// 部分满阶减
        /// </summary>
        PartLadderReduction = 4,
        /// <summary>
        /// 部分满倍减
        /// </summary>
        PartDoubleReduction = 5,
        /// <summary>
        /// 部分满阶赠
        /// </summary>
        PartLadderPresent = 6,
        /// <summary>
        /// 部分满倍赠
        /// </summary>
        PartDoublePresent = 7
    }
}
