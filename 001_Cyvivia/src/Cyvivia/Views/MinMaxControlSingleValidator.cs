/*
 * A WPF ValidationRule that accepts text only if it parses as an integer within the bounds held by
 * a Wrapper. Wrapper is a DependencyObject, so its MinVal and MaxVal can be binding targets, which
 * plain properties on a ValidationRule cannot be.
 */
using Cyvivia.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public class MinMaxNumberValidator : ValidationRule
    {
        public Wrapper Wrapper { get; set; }

        public MinMaxNumberValidator()
        {
        }

        /// <summary>
        /// Wrapper must be set before validation runs, because its bounds are read without a null
        /// check. Empty text counts as 0 and passes whenever 0 is in range. Non-numeric or
        /// overflowing text fails with the parse message.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            int val = 0;
            try
            {
                if (((string)value).Length > 0)
                {
                    val = int.Parse((string)value);
                }
            }
            catch (System.Exception e)
            {
                return new ValidationResult(false, "Illegal characters or " + e.Message);

            }

            // Both bounds are inclusive: with MinVal 1 and MaxVal 10, "10" passes and "11" fails
            // with the range message.
            if (val < Wrapper.MinVal || val > Wrapper.MaxVal)
            {
                return new ValidationResult(false,
                    string.Format("Please enter number in the range: {0}-{1}.", Wrapper.MinVal, Wrapper.MaxVal));
            }
            return ValidationResult.ValidResult;
        }
    }

    public class Wrapper : DependencyObject
    {

        public static readonly DependencyProperty MinValProperty =
            DependencyProperty.Register("MinVal", typeof(int), typeof(Wrapper),
                new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty MaxValProperty =
            DependencyProperty.Register("MaxVal", typeof(int), typeof(Wrapper),
                new FrameworkPropertyMetadata(int.MaxValue));

        public int MinVal
        {
            get { return (int)GetValue(MinValProperty); }
            set { SetValue(MinValProperty, value); }
        }

        public int MaxVal
        {
            get { return (int)GetValue(MaxValProperty); }
            set { SetValue(MaxValProperty, value); }
        }

    }

}
