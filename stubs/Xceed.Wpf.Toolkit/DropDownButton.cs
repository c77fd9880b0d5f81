// Stand-in for Xceed.Wpf.Toolkit (the Extended WPF Toolkit controls), which no registry serves: a
// button whose click opens DropDownContent in a popup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Its template holds a ToggleButton named PART_ToggleButton, whose IsChecked and the popup's
    /// IsOpen are bound to IsOpen; the popup closes itself (IsOpen false) on a click outside it.
    /// </summary>
    public class DropDownButton : ContentControl
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(DropDownButton));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(DropDownButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnIsOpenChanged));

        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent(nameof(Click), RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(DropDownButton));

        public static readonly RoutedEvent OpenedEvent =
            EventManager.RegisterRoutedEvent(nameof(Opened), RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(DropDownButton));

        static DropDownButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton),
                new FrameworkPropertyMetadata(typeof(DropDownButton)));
        }

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Raised each time the drop-down opens.
        /// </summary>
        public event RoutedEventHandler Opened
        {
            add { AddHandler(OpenedEvent, value); }
            remove { RemoveHandler(OpenedEvent, value); }
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var toggleButton = GetTemplateChild("PART_ToggleButton") as ButtonBase;
            if (toggleButton != null)
            {
                toggleButton.Click += (sender, e) => OnToggleButtonClick();
            }
        }

        /// <summary>
        /// A click on the toggle button raises Click here; a SplitButton raises it only from its
        /// action button.
        /// </summary>
        protected virtual void OnToggleButtonClick()
        {
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var button = (DropDownButton)d;
                button.RaiseEvent(new RoutedEventArgs(OpenedEvent, button));
            }
        }
    }
}
