/*
 * WPF converter between an integer and Visibility: only 1 gives Visible, while null or any other
 * number gives Hidden, which keeps layout space; back, Visible yields 1 and anything else 0.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Cyvivia.Classes.Converters
{
    public class IntToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Visibility.Hidden;
            return (int)value == 1 ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (Visibility)value == Visibility.Visible ? 1 : 0;
        }
    }
}
