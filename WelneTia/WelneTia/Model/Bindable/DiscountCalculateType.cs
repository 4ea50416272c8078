using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Which discount calculation to run; None skips calculation.
    /// </summary>
    public enum DiscountCalculateType
    {
        /// <summary>
        /// 不进行计算
        /// </summary>
        None,
        /// <summary>
        /// 全场优惠
        /// </summary>
        OrderDistcount,
        /// <summary>
        /// 部分优惠
        /// </summary>
        BrandProdDiscount
    }
}
