/*
 * TextBox that adds a bindable Hint string for its template to show; the static constructor makes
 * WPF look up a default style keyed on HintTextBox rather than on TextBox.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    public class HintTextBox : TextBox
    {

        public static readonly DependencyProperty HintProperty
            = DependencyProperty.Register("Hint", typeof(string), typeof(HintTextBox), new PropertyMetadata(""));

        static HintTextBox()
        {   
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HintTextBox), new FrameworkPropertyMetadata(typeof(HintTextBox)));
        }

        public string Hint
        {
            get { return (string)GetValue(HintProperty); }
            set { SetValue(HintProperty, value); }
        }

    }
}
