/*
 * A UserControl for a single labelled integer whose Value is kept between the Min and Max
 * dependency properties. Unlike MinMaxControl, the check runs immediately on every text change,
 * with no delay. A typed number already inside the range is not written to Value here.
 */
using Cyvivia.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// MinMaxControlSingle.xaml 的交互逻辑
    /// </summary>
    public partial class MinMaxControlSingle : UserControl
    {
        public MinMaxControlSingle()
        {
            InitializeComponent();
            ValBox.TextChanged += ValBox_TextChanged;
        }

        /// <summary>
        /// Label shows the literal text "Label" until a caller sets it.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(MinMaxControlSingle),
                new FrameworkPropertyMetadata("Label"));

        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(int), typeof(MinMaxControlSingle),
                new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(int), typeof(MinMaxControlSingle),
                new FrameworkPropertyMetadata(int.MaxValue));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(MinMaxControlSingle),
                new FrameworkPropertyMetadata(0));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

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

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }


        private void ValBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            string valueString = ValBox.Text;
            try
            {
                if (valueString.Length > 0)
                {
                    // Empty text, non-numeric text and numbers too large for int all leave val at
                    // 0.
                    val = int.Parse(valueString);
                }
            }
            catch (Exception) { }

            // With Min 1 and Max 10, typing 0 or clearing the box sets Value to 1, typing 25 sets
            // 10, and typing 7 changes nothing.
            if (val < Min)
            {
                Value = Min;
            }
            else if (val > Max)
            {
                Value = Max;
            }
        }
    }
}
