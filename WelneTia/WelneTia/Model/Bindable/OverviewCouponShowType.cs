using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// None is 0, the default for an unset field.
    /// </summary>
    public enum OverviewCouponShowType
    {
        None = 0,
        /// <summary>
        /// 折扣或折扣价格类
        /// </summary>
        Discount = 1,
        /// <summary>
        /// 标题类
        /// </summary>
        Title = 2,
        /// <summary>
        /// 描述类
        /// </summary>
        Desc = 3
    }
}
