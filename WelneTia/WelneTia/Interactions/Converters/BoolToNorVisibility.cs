/*
 * Inverts a bool into Visibility for bindings. true gives Collapsed, and anything else, including
 * null or a non-bool, gives Visible. ConvertBack maps Hidden or Collapsed to true, and Visible or
 * any non-Visibility value to false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WelneTia.Interactions.Converters
{
    /// <summary>
    /// true 不可见
    /// false 可见
    /// </summary>
    public class BoolToNorVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            return value is bool && (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo language)
        {
            return value is Visibility && (Visibility)value != Visibility.Visible;
        }
    }
}
