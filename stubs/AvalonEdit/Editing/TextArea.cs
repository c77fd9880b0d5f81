// Stand-in for AvalonEdit (the ICSharpCode text editor control), which no registry serves: the text
// area, a stock TextBox with the left margins in a row beside it.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea : DockPanel
    {
        private readonly StackPanel _marginPanel = new StackPanel { Orientation = Orientation.Horizontal };

        public TextArea()
        {
            TextBox = new TextBox
            {
                AcceptsReturn = true,
                AcceptsTab = true,
                BorderThickness = new Thickness(0),
                Padding = new Thickness(0),
                FontFamily = new FontFamily("Consolas"),
                TextWrapping = TextWrapping.NoWrap
            };
            LeftMargins.CollectionChanged += LeftMargins_CollectionChanged;
            SetDock(_marginPanel, Dock.Left);
            Children.Add(_marginPanel);
            Children.Add(TextBox);
        }

        /// <summary>
        /// The elements shown left of the text, in the order of the list.
        /// </summary>
        public ObservableCollection<UIElement> LeftMargins { get; } = new ObservableCollection<UIElement>();

        internal TextBox TextBox { get; }

        private void LeftMargins_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _marginPanel.Children.Clear();
            foreach (UIElement margin in LeftMargins)
            {
                _marginPanel.Children.Add(margin);
            }
            if (e.NewItems != null)
            {
                foreach (LineNumberMargin lineNumbers in e.NewItems.OfType<LineNumberMargin>())
                {
                    lineNumbers.Attach(TextBox);
                }
            }
        }
    }
}
