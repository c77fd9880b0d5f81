/*
 * A UserControl for choosing an integer range. Min and Max are the outer bounds and MinValue and
 * MaxValue the chosen pair, all dependency properties so XAML can bind them. Each edit in either
 * text box starts a one-second delayed check that pulls the matching value back inside its limits.
 * Empty or non-integer text is read as 0. The checks write MinValue or MaxValue only when the
 * typed number is out of range; in-range text is not written to them here.
 */
using Cyvivia.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// MinMaxControl.xaml 的交互逻辑
    /// </summary>
    public partial class MinMaxControl : UserControl
    {
        public MinMaxControl()
        {
            InitializeComponent();
            MinValBox.TextChanged += MinValBox_TextChanged;
            MaxValBox.TextChanged += MaxValBox_TextChanged;
        }

        /// <summary>
        /// Min and MinValue default to 0, and Max and MaxValue to int.MaxValue, so with no bindings
        /// every non-negative integer is allowed.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(int), typeof(MinMaxControl),
                new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(int), typeof(MinMaxControl),
                new FrameworkPropertyMetadata(int.MaxValue));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(int), typeof(MinMaxControl),
                new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int), typeof(MinMaxControl),
                new FrameworkPropertyMetadata(int.MaxValue));

        public int Min
        {
            get { return (int)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public int Max
        {
            get { return (int)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        private void MinValBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ChangeMin();
        }

        async void ChangeMin()
        {
            // Every keystroke starts its own delayed check, and each one reads the text box only
            // when its delay ends. After a burst of typing, several checks therefore run, all on
            // the final text.
            await Task.Delay(1000);
            int val = 0;
            string valueString = MinValBox.Text;
            try
            {
                if (valueString.Length > 0)
                {
                    // Parse failures such as letters or overflow are swallowed and val stays 0, so
                    // that text is clamped up to Min whenever Min is positive.
                    val = int.Parse(valueString);
                }
            }
            catch (Exception) { }

            // MinValue is clamped between Min and the current MaxValue. With Min 5 and MaxValue
            // 20, typing 3 sets 5, typing 30 sets 20, and typing 12 changes nothing.
            if (val < Min)
            {
                MinValue = Min;
            }
            else if (val > MaxValue)
            {
                MinValue = MaxValue;
            }
        }

        private void MaxValBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ChangeMax();
        }

        async void ChangeMax()
        {
            await Task.Delay(1000);
            int val = 0;
            string valueString = MaxValBox.Text;
            try
            {
                if (valueString.Length > 0)
                {
                    val = int.Parse(valueString);
                }
            }
            catch (Exception) { }

            // MaxValue is clamped between the current MinValue and Max. With MinValue 5 and Max
            // 100, typing 2 sets 5 and typing 150 sets 100.
            if (val < MinValue)
            {
                MaxValue = MinValue;
            }
            else if (val > Max)
            {
                MaxValue = Max;
            }
        }
    }
}
