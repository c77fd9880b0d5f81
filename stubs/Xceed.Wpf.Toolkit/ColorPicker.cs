// Stand-in for Xceed.Wpf.Toolkit (the Extended WPF Toolkit controls), which no registry serves: a
// drop-down that offers AvailableColors and sets SelectedColor to the one picked.
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Its template shows SelectedColor on a ToggleButton that opens the popup PART_Popup, which lists
    /// AvailableColors in PART_ColorList.
    /// </summary>
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnSelectedColorChanged));

        public static readonly DependencyProperty AvailableColorsProperty =
            DependencyProperty.Register(nameof(AvailableColors), typeof(ObservableCollection<ColorItem>),
                typeof(ColorPicker));

        public static readonly RoutedEvent SelectedColorChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(SelectedColorChanged), RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker),
                new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        /// <summary>
        /// AvailableColors starts as the named colours of System.Windows.Media.Colors.
        /// </summary>
        public ColorPicker()
        {
            var namedColors = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => new ColorItem((Color)p.GetValue(null), p.Name));
            SetCurrentValue(AvailableColorsProperty, new ObservableCollection<ColorItem>(namedColors));
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public ObservableCollection<ColorItem> AvailableColors
        {
            get { return (ObservableCollection<ColorItem>)GetValue(AvailableColorsProperty); }
            set { SetValue(AvailableColorsProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var colorList = GetTemplateChild("PART_ColorList") as Selector;
            var popup = GetTemplateChild("PART_Popup") as Popup;
            if (colorList != null && popup != null)
            {
                colorList.SelectionChanged += (sender, e) => PickColor(colorList, popup);
            }
        }

        /// <summary>
        /// Picking a colour sets SelectedColor and closes the drop-down; the list selection is then
        /// cleared so the same colour can be picked again.
        /// </summary>
        private void PickColor(Selector colorList, Popup popup)
        {
            if (colorList.SelectedItem is ColorItem item)
            {
                SetCurrentValue(SelectedColorProperty, item.Color);
                popup.SetCurrentValue(Popup.IsOpenProperty, false);
                colorList.SelectedItem = null;
            }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue,
                SelectedColorChangedEvent));
        }
    }
}
