using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace WpfTagControlLibrary
{
    /// <summary>
    /// The tags as one line of text, for PART_NonEditList: "a, b", or "a (2), b (3)" for counted
    /// tags.
    /// </summary>
    public class TagsTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tags = value as IEnumerable;
            if (tags == null)
            {
                return string.Empty;
            }
            return string.Join(", ", tags.Cast<object>().Select(tag =>
                tag is KeyValuePair<string, int> counted ? string.Format("{0} ({1})", counted.Key, counted.Value) : tag.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
