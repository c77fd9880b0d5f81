// Stand-in for Xceed.Wpf.Toolkit (the Extended WPF Toolkit controls), which no registry serves: a
// button with a separate arrow that opens DropDownContent in a popup.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Its template adds a button named PART_ActionButton beside the toggle button: only a click on
    /// it raises Click.
    /// </summary>
    public class SplitButton : DropDownButton
    {
        static SplitButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitButton),
                new FrameworkPropertyMetadata(typeof(SplitButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var actionButton = GetTemplateChild("PART_ActionButton") as ButtonBase;
            if (actionButton != null)
            {
                actionButton.Click += (sender, e) => RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            }
        }

        /// <summary>
        /// The arrow only opens the drop-down.
        /// </summary>
        protected override void OnToggleButtonClick()
        {
        }
    }
}
