/*
 * Finds a named descendant by delegating to VisualHelper, so only the visual tree is searched and
 * the first match in depth-first order wins.
 */
using System.Windows;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 逻辑树/视觉树查找
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// 按名称查找T类型子元素，找不到返回null
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            return VisualHelper.GetChildByName<T>(parent, childName);
        }
    }
}
