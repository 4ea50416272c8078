/*
 * Groups the numeric role codes for coupon recipients. Explicit values keep each code fixed even
 * if members are reordered.
 */
namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 数据来源
    /// </summary>
    public static class DataSource
    {
        /// <summary>
        /// 发券对象的角色（优惠券发送角色）：1门店，2业代，3二分商
        /// </summary>
        public enum Gui
        {
            dealers = 1,
            sales = 2,
            provider = 3
        }
    }
}
