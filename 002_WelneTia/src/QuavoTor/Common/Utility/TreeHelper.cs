using System.Windows;
using System.Windows.Media;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 可视树查找
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// 深度优先找第一个类型为 T、名为 childName 的子元素；找不到为 null
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T;
                if (found != null && found.Name == childName)
                {
                    return found;
                }
                found = FindChild<T>(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
