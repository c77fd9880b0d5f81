/*
 * Converts a CameraScannerSymbologies value to its velocity string for one-way WPF bindings.
 * ConvertBack throws, so two-way bindings cannot use it.
 */
using System;
using System.Windows.Data;
using Symbology_Shared.Camera;

namespace Cyvivia.Classes
{
	public class CameraScannerSymbologyValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => CameraScannerSymbologiesHelper.GetVelocityStringRepresentation((CameraScannerSymbologies)value);
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotImplementedException();
	}
}
