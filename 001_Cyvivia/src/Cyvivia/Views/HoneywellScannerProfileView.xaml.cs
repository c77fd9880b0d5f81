/*
 * Code-behind for a scanner profile view whose only logic keeps non-digit characters out of the
 * timeout input.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for HoneywellScannerProfileView.xaml
    /// </summary>
    public partial class HoneywellScannerProfileView : UserControl
    {
        public HoneywellScannerProfileView()
        {
            InitializeComponent();
        }

        private void Timeout_PreviewInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Setting Handled blocks the typed text: "5" passes, while "a" or "-" contains a
            // non-digit and is rejected.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
