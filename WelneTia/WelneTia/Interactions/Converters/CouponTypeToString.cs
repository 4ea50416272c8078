/*
 * Turns a coupon type code into its display label for a binding. The source value is turned into
 * text and matched against codes 1, 2, 4 and 5, and each of these gives a fixed Chinese label. Any
 * other code, and null, give an empty string. ConvertBack maps Visible to 1 and anything else to
 * 0.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WelneTia.Interactions.Converters
{
    /// <summary>
    /// 券类型
    /// </summary>
    public class CouponTypeToString : IValueConverter
    {
        /// <param name=”value”>从绑定源传递的值。</param>
        /// <param name=”targetType”>绑定目标属性的类型。</param>
        /// <param name=”parameter”>要使用的转换器参数。</param>
        /// <param name=”language”>要用在转换器中的语言。</param>
        /// <returns>转换后的值。如果该方法返回 null，则使用有效的 null 值。</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            var result = "";
            if (value != null)
            {
                result = value.ToString();
                // Matching is done on the ToString text, so an int 4 and a string "4" both give
                // the per-item reduction label, while 3 falls to the default branch.
                switch (result)
                {
                    //1:满减 2:满赠、4:件减、5:件赠
                    case "1":
                        return "满减优惠券";
                    case "2":
                        return "满赠优惠券";
                    case "4":
                        return "按件减优惠券";
                    case "5":
                        return "按件赠优惠券";
                    default:
                        return "";
                }

            }
            return "";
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
            if ((Visibility)value == Visibility.Visible)
            {
                return 1;
            }
            return 0;
        }
    }
}
