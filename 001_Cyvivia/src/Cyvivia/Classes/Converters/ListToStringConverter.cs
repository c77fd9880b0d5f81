/*
 * Joins a string list with commas for display and splits typed text back: ["a","b"] shows as
 * "a,b", and " a , b" returns ["a","b"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace Cyvivia.Classes.Converters
{
    public class ListToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var list = value as List<string>;
            // Null or any type besides List<string> shows as empty text.
            if (list == null)
                return "";
            return string.Join(",", list);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = value as string;
            if (value == null)
                return new List<string>();
            // Empty text yields a one-item list holding an empty string.
            return new List<string>(Array.ConvertAll(str.Split(','), t => t.Trim()));
        }
    }
}
