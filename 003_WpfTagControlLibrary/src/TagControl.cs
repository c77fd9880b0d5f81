using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WpfTagControlLibrary
{
    /// <summary>
    /// One tag, whose DataContext is the tag. Its delete button raises OnDeleteEvent, which bubbles
    /// to the list that holds the tag.
    /// </summary>
    public class TagControl : Control
    {
        public static readonly RoutedEvent OnDeleteEvent = EventManager.RegisterRoutedEvent(
            "OnDelete", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TagControl));

        static TagControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TagControl),
                new FrameworkPropertyMetadata(typeof(TagControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var deleteButton = GetTemplateChild("PART_DeleteButton") as ButtonBase;
            if (deleteButton != null)
            {
                deleteButton.Click += (sender, e) => RaiseEvent(new RoutedEventArgs(OnDeleteEvent, this));
            }
        }
    }
}
