using System;
using System.Windows;
using System.Windows.Data;

namespace WelneTia.Interactions.Converters
{
    /// <summary>
    /// 数字 0、1 转 可见
    /// </summary>
    public class Int01ToVisibility : IValueConverter
    {
        /// <param name=”value”>从绑定源传递的值。</param>
        /// <param name=”targetType”>绑定目标属性的类型。</param>
        /// <param name=”parameter”>要使用的转换器参数。</param>
        /// <param name=”language”>要用在转换器中的语言。</param>
        /// <returns>转换后的值。如果该方法返回 null，则使用有效的 null 值。</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            // Only 0 and 1 are visible; null and other ints collapse. The value must be a boxed
            // int or the cast throws.
            if (value != null && ((int)value==0||(int)value==1))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <param name=”value”>
        /// 绑定目标生成的值。
        /// </param>
        /// <param name=”targetType”>
        /// 要转换为的类型。
        /// </param>
        /// <param name=”parameter”>
        /// 要使用的转换器参数。
        /// </param>
        /// <param name=”language”>
        /// 要在转换器中使用的区域性。
        /// </param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            // Visible always maps back to 1, so a shown 0 returns as 1.
            if ((Visibility)value == Visibility.Visible)
            {
                return 1;
            }
            return 0;
        }
    }
}
