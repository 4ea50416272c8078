using System;
using System.Windows;
using System.Windows.Data;

namespace WelneTia.Interactions.Converters
{
    /// <summary>
    /// 保留两位小数，
    /// </summary>
    public class DoubleToString : IValueConverter
    {
        /// <param name=”value”>从绑定源传递的值。</param>
        /// <param name=”targetType”>绑定目标属性的类型。</param>
        /// <param name=”parameter”>要使用的转换器参数。</param>
        /// <param name=”language”>要用在转换器中的语言。</param>
        /// <returns>转换后的值。如果该方法返回 null，则使用有效的 null 值。</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            // Parses as float with the current culture; null or unparsable input shows 0.00.
            // Example: 3.456 shows 3.46.
            float number = 0;
            float.TryParse(value?.ToString(), out number);
            return number.ToString("0.00");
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
            // Visible maps to 0 and anything else to 1; a value that is not a Visibility throws on
            // the cast.
            if ((Visibility)value == Visibility.Visible)
            {
                return 0;
            }
            return 1;
        }
    }
}
