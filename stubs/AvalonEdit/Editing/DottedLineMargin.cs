// Stand-in for AvalonEdit (the ICSharpCode text editor control), which no registry serves: the
// dotted line that separates the margins from the text.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ICSharpCode.AvalonEdit.Editing
{
    public static class DottedLineMargin
    {
        /// <summary>
        /// A vertical dotted line as high as the text area.
        /// </summary>
        public static UIElement Create()
        {
            var line = new Line { Y2 = 1, Stretch = Stretch.Fill, Stroke = Brushes.Gray, StrokeThickness = 1 };
            line.StrokeDashArray = new DoubleCollection { 0, 2 };
            line.StrokeDashCap = PenLineCap.Round;
            return line;
        }
    }
}
