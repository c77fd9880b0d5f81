/*
 * Hosts the style property group control and defines a one-way converter that turns a bool into
 * the enabled or disabled delete icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Cyvivia.ViewModels;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace Cyvivia.Views
{
    public partial class StylePropertyGroup : UserControl
    {
        public PropertyGroupViewModel ViewModel { get; set; }

        public StylePropertyGroup()
        {
            InitializeComponent();

            // ViewModel is still unset here, so DataContext receives its current value, null.
            DataContext = ViewModel;
        }

        private void StylepropertyGroupControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {

        }

        private void BackgroundColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {

        }
    }

    public class RemoveStyleButtonConverter : System.Windows.Data.IValueConverter
    {
        readonly string deleteDisabledImagePath = "..\\..\\..\\Images\\deleteDisabled.png";
        readonly string deleteImagePath = "..\\..\\..\\Images\\delete.png";

        /// <summary>
        /// Null and false both give the disabled icon and true gives the enabled one; a non-null
        /// value that is not a bool makes the cast throw. A new BitmapImage is built on every call.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return new System.Windows.Media.Imaging.BitmapImage(new System.Uri(deleteDisabledImagePath, System.UriKind.Relative));
            } else if ((bool)value)
            {
                return new System.Windows.Media.Imaging.BitmapImage(new System.Uri(deleteImagePath, System.UriKind.Relative));
            } else {
                return new System.Windows.Media.Imaging.BitmapImage(new System.Uri(deleteDisabledImagePath, System.UriKind.Relative));
            }
        }

        /// <summary>
        /// Returns null, so the converter only serves bindings from source to target.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
