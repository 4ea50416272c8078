using System;
using System.Windows;
using System.Windows.Data;

namespace WelneTia.Interactions.Converters
{
    /// <summary>
    /// 1 不可见
    /// 其他 可见
    /// </summary>
    public class IntToNotVisibility : IValueConverter
    {
        /// <param name=”value”>从绑定源传递的值。</param>
        /// <param name=”targetType”>绑定目标属性的类型。</param>
        /// <param name=”parameter”>要使用的转换器参数。</param>
        /// <param name=”language”>要用在转换器中的语言。</param>
        /// <returns>转换后的值。如果该方法返回 null，则使用有效的 null 值。</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            // The cast needs a boxed int; a long, string or other type throws. Only 1 collapses;
            // null and every other int stay visible.
            if (value != null && (int)value==1)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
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
            // Visible maps back to 0 and anything else to 1, the reverse of Convert for 0 and 1.
            if ((Visibility)value== Visibility.Visible)
            {
                return 0;
            }
            return 1;
        }
    }
}
