using System.ComponentModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// None is the default, meaning the condition is not met.
    /// </summary>
    public enum SeckillActivityEnum
    {
        /// <summary>
        /// 不满足
        /// </summary>
        None,
        /// <summary>
        /// 加活动
        /// </summary>
        AddActivity,
        /// <summary>
        /// 请注意
        /// </summary>
        ShowActivity
    }
}
