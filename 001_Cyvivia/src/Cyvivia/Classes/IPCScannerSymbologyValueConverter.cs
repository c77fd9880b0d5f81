/*
 * One-way WPF converter that shows a scanner symbology enum value as its display string;
 * converting back throws.
 */
using Symbology_Shared.InfinitePeripheral;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyvivia.Classes;
public class IPCScannerSymbologyValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be an IPCScannerSymbologies value, or the cast throws.
        return IPCScannerSymbologiesHelper.GetVelocityStringRepresentation((IPCScannerSymbologies)value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
