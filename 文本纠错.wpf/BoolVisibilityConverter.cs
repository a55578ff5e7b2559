using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace 文本纠错.wpf
{
    /// <summary>
    /// Visible when the bound bool equals the parameter ("true" or "false"), else Collapsed.
    /// </summary>
    public class BoolVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value == bool.Parse((string)parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
