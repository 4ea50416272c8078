using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Ordered from the broadest to the narrowest region level.
    /// </summary>
    public enum RegionType
    {
        /// <summary>
        /// 省
        /// </summary>
        Province = 0,
        /// <summary>
        /// 市
        /// </summary>
        City = 1,
        /// <summary>
        /// 县
        /// </summary>
        County = 2
    }
}
