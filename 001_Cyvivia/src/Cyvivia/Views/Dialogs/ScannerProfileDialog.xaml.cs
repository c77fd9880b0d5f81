using System.Windows;

namespace Cyvivia.Views.Dialogs
{
    /// <summary>
    /// Shows the scanner profile view of the vendor view model set as DataContext. The view model
    /// edits its settings object directly, so the caller keeps the edits only when this returns
    /// true.
    /// </summary>
    public partial class ScannerProfileDialog : Window
    {
        public ScannerProfileDialog()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
