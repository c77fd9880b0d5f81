/*
 * Builds thin vertical dotted separator lines for WPF layouts, each marked with one shared tag
 * object.
 */
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Cyvivia.Classes;
using Cyvivia.ViewModels;
using log4net;

namespace Cyvivia.Views
{
    public static class DottedLine
    {
        public static UIElement Create()
        {
            // A 0-to-1 vertical segment is stretched to fill the height; zero-length dashes with
            // round caps, spaced 3 thicknesses apart, draw as dots.
            return new Line
            {
                X1 = 0,
                Y1 = 0,
                X2 = 0,
                Y2 = 1,
                Stretch = System.Windows.Media.Stretch.Fill,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeDashArray = { 0, 3 },
                StrokeThickness = 1,
                StrokeDashCap = PenLineCap.Round,
                Margin = new Thickness(2, 0, 2, 0),
                Tag = tag // don't change this
            };
        }

        /// <summary>
        /// Every line from Create carries this same instance, so the lines can be recognized by
        /// reference.
        /// </summary>
        static readonly object tag = new object(); // just a dumb tag so we don't need a key name
    }
}
