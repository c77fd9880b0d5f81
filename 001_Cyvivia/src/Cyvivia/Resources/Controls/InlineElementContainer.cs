using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// An InlineUIContainer whose child (a drop-down of the phrase builder) is also kept as XAML
    /// text in ChildSource. Saving a document as XAML writes an embedded control only as a blank,
    /// but with custom text elements kept it writes this element with its ChildSource.
    /// </summary>
    public class InlineElementContainer : InlineUIContainer
    {
        public static readonly DependencyProperty ChildSourceProperty =
            DependencyProperty.Register("ChildSource", typeof(string), typeof(InlineElementContainer));

        public InlineElementContainer(UIElement childUIElement)
            : base(childUIElement)
        {
        }

        public InlineElementContainer(UIElement childUIElement, TextPointer insertionPosition)
            : base(childUIElement, insertionPosition)
        {
        }

        /// <summary>
        /// The child as XAML, as it was at the last UpdateChildSource.
        /// </summary>
        public string ChildSource
        {
            get { return (string)GetValue(ChildSourceProperty); }
            set { SetValue(ChildSourceProperty, value); }
        }

        /// <summary>
        /// Writes the child's current state (e.g. the selected item of its drop-down) into
        /// ChildSource, so a document saved afterwards carries it.
        /// </summary>
        public void UpdateChildSource()
        {
            ChildSource = Child == null ? null : XamlWriter.Save(Child);
        }
    }
}
