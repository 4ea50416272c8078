using System;
using System.Windows;
using System.Windows.Data;

namespace WelneTia.Interactions.Converters
{
    /// <summary>
    /// 优惠率 转 折扣
    /// </summary>
    public class PrecToDisc : IValueConverter
    {
        /// <param name=”value”>从绑定源传递的值。</param>
        /// <param name=”targetType”>绑定目标属性的类型。</param>
        /// <param name=”parameter”>要使用的转换器参数。</param>
        /// <param name=”language”>要用在转换器中的语言。</param>
        /// <returns>转换后的值。如果该方法返回 null，则使用有效的 null 值。</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            // Only strings are converted; ints, null and unparsable text show 10折, full price.
            // Example: "15" gives (1 - 0.15) * 10 = 8.5折.
            double percent = 10;
            if (value != null && (value is string))
            {
                int val = 0;
                if (int.TryParse(value.ToString(), out val))
                {
                    percent = ((1 - val / 100.0) * 10);
                }
            }
            return percent + "折";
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
            // One-way only; edits from the target are not written back.
            return null;
        }
    }
}
