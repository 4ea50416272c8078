using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Values start at 1, so default(FullReductionType) is not a named member.
    /// </summary>
    public enum FullReductionType
    {
        /// <summary>
        /// 减额
        /// </summary>
        Amount = 1,
        /// <summary>
        /// 折扣
        /// </summary>
        Discount = 2
    }
}
