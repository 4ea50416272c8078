using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// The target that a coupon or discount applies to.
    /// </summary>
    public enum ApplyObjectType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 订单
        /// </summary>
        Order,
        /// <summary>
        /// 品牌
        /// </summary>
        Brand,
        /// <summary>
        /// 产品
        /// </summary>
        Product,
        /// <summary>
        /// 品牌或产品
        /// </summary>
        BrandAndProduct
    }
}
