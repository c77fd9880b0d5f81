using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyvivia.Classes.Converters
{
    /// <summary>
    /// Turns a bool into the second value when it is true and the first when it is false, and
    /// back.
    /// </summary>
    public class NegateConverter<T> : IValueConverter
    {
        private readonly T _falseValue;
        private readonly T _trueValue;

        public NegateConverter(T falseValue, T trueValue)
        {
            _falseValue = falseValue;
            _trueValue = trueValue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? _trueValue : _falseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, _falseValue);
        }
    }
}
