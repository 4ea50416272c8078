using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WelneTia.Interactions.Attch
{
    /// <summary>
    /// 数据绑定错误提示附加属性
    /// </summary>
    public class TextBoxDataError
    {
        /// <summary>
        /// 数据绑定错误信息属性，附加在Border容器上
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.RegisterAttached("ErrorMessage", typeof(string), typeof(TextBoxDataError), new PropertyMetadata(ErrorChanged));

        /// <summary>
        /// 数据绑定是否有错误消息
        /// </summary>
        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.RegisterAttached(propertyType: typeof(bool), name: "IsValid", ownerType: typeof(TextBoxDataError), defaultMetadata: new PropertyMetadata(true, ErrorStatusChanged));

        /// <summary>
        /// Matches the name under which ErrorMessageProperty is registered.
        /// </summary>
        public const string ErrorMessage = "ErrorMessage";

        /// <summary>
        /// 标识数据绑定属性，标识就使用了ModelValidationRule
        /// </summary>
        public const bool IsValid = false;

        /// <summary>
        /// 获取错误信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetErrorMessage(DependencyObject obj)
        {
            return (string)obj.GetValue(ErrorMessageProperty);
        }

        /// <summary>
        /// 获取IsValidProperty数据信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetIsValid(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsValidProperty);
        }

        /// <summary>
        /// 设置错误信息
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetErrorMessage(DependencyObject obj, string value)
        {
            obj.SetValue(ErrorMessageProperty, value);
        }

        /// <summary>
        /// 设置IsValidProperty的Border数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetIsValid(DependencyObject obj, bool value)
        {
            // true means valid and gives a gray border, false a red one.
            obj.SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// 当ErrorMessage属性值改变的时候，就进行回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ErrorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 待验证的数据绑定错误改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ErrorStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback fires only when the value changes. Because the default is true,
            // setting false on an element raises the callback and a red border appears.
            bool newValue = (bool)e.NewValue;

            // The type must match exactly: subclasses of Border or TextBox and all other elements
            // are left unchanged. Each change creates a new brush.
            if (d.DependencyObjectType.SystemType == typeof(Border))
            {
                ((Border)d).BorderBrush = newValue ? new SolidColorBrush(Colors.Gray) : new SolidColorBrush(Colors.Red);
            }
            else if (d.DependencyObjectType.SystemType == typeof(TextBox))
            {
                ((TextBox)d).BorderBrush = newValue ? new SolidColorBrush(Colors.Gray) : new SolidColorBrush(Colors.Red);
            }
        }
    }
}
