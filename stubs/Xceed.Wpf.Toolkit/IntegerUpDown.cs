// Stand-in for Xceed.Wpf.Toolkit (the Extended WPF Toolkit controls), which no registry serves: a
// text box for a whole number kept within Minimum and Maximum, with buttons that step it by one.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Its template holds a TextBox named PART_TextBox and buttons named PART_IncreaseButton and
    /// PART_DecreaseButton. Typed text is taken when Enter is pressed or the box loses focus; text
    /// that is not a whole number is put back to Value. An empty box sets Value to null.
    /// </summary>
    public class IntegerUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(int?), typeof(IntegerUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(nameof(Minimum), typeof(int), typeof(IntegerUpDown),
                new FrameworkPropertyMetadata(int.MinValue, OnLimitChanged));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(int), typeof(IntegerUpDown),
                new FrameworkPropertyMetadata(int.MaxValue, OnLimitChanged));

        private TextBox _textBox;

        static IntegerUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IntegerUpDown),
                new FrameworkPropertyMetadata(typeof(IntegerUpDown)));
        }

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (_textBox != null)
            {
                _textBox.LostFocus += TextBox_LostFocus;
                _textBox.KeyDown += TextBox_KeyDown;
            }
            var increaseButton = GetTemplateChild("PART_IncreaseButton") as ButtonBase;
            if (increaseButton != null)
            {
                increaseButton.Click += IncreaseButton_Click;
            }
            var decreaseButton = GetTemplateChild("PART_DecreaseButton") as ButtonBase;
            if (decreaseButton != null)
            {
                decreaseButton.Click += DecreaseButton_Click;
            }
            ShowValue();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TakeText();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TakeText();
            }
        }

        /// <summary>
        /// A step from an empty value starts at 0, then is kept within the limits.
        /// </summary>
        private void IncreaseButton_Click(object sender, RoutedEventArgs e)
        {
            int value = Value ?? 0;
            SetCurrentValue(ValueProperty, value < int.MaxValue ? value + 1 : value);
        }

        private void DecreaseButton_Click(object sender, RoutedEventArgs e)
        {
            int value = Value ?? 0;
            SetCurrentValue(ValueProperty, value > int.MinValue ? value - 1 : value);
        }

        private void TakeText()
        {
            string text = _textBox.Text.Trim();
            if (text.Length == 0)
            {
                SetCurrentValue(ValueProperty, null);
            }
            else if (int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int value))
            {
                SetCurrentValue(ValueProperty, value);
            }
            // A clamped or refused entry leaves Value as it was, so the box is refreshed here too.
            ShowValue();
        }

        private void ShowValue()
        {
            if (_textBox != null)
            {
                _textBox.Text = Value?.ToString(CultureInfo.CurrentCulture) ?? "";
            }
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var upDown = (IntegerUpDown)d;
            if (!(baseValue is int value))
            {
                return baseValue;
            }
            if (value < upDown.Minimum)
            {
                return upDown.Minimum;
            }
            if (value > upDown.Maximum)
            {
                return upDown.Maximum;
            }
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IntegerUpDown)d).ShowValue();
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }
    }
}
