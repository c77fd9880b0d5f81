// Stand-in for AvalonEdit (the ICSharpCode text editor control), which no registry serves: the
// margin that numbers the lines of the text.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// A column of line numbers in the text box's font, so each number stands beside its line.
    /// </summary>
    public class LineNumberMargin : TextBlock
    {
        private int _lineCount;

        public LineNumberMargin()
        {
            TextAlignment = TextAlignment.Right;
            Margin = new Thickness(4, 0, 4, 0);
        }

        /// <summary>
        /// Called by the TextArea the margin is added to.
        /// </summary>
        internal void Attach(TextBox textBox)
        {
            SetBinding(FontFamilyProperty, new Binding(nameof(FontFamily)) { Source = textBox });
            SetBinding(FontSizeProperty, new Binding(nameof(FontSize)) { Source = textBox });
            textBox.TextChanged += (sender, e) => ShowLineCount(textBox.Text);
            ShowLineCount(textBox.Text);
        }

        private void ShowLineCount(string text)
        {
            int lineCount = text.Count(c => c == '\n') + 1;
            if (lineCount != _lineCount)
            {
                _lineCount = lineCount;
                Text = string.Join("\n", Enumerable.Range(1, lineCount));
            }
        }
    }
}
