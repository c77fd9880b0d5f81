/*
 * Window that shows certificate data from a DeployControlViewModel and lets the user accept or
 * reject it; the choice comes back through DialogResult, and a details label opens the native
 * certificate viewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.Classes;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for CertificateDialog.xaml
    /// </summary>
    public partial class CertificateDialog : Window
    {
        DeployControlViewModel _deployControlViewModel;
        public CertificateDialog(DeployControlViewModel deployControlViewModel)
        {
            InitializeComponent();
            _deployControlViewModel = deployControlViewModel;
            this.DataContext = deployControlViewModel;
        }

        /// <summary>
        /// Runs after layout, when ActualWidth and ActualHeight are known, to center the dialog
        /// over the application's main window.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window mainWindow = Application.Current.MainWindow;
            this.Left = mainWindow.Left + ((mainWindow.Width - this.ActualWidth) / 2);
            this.Top = mainWindow.Top + ((mainWindow.Height - this.ActualHeight) / 2);
        }

        private void AcceptButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void RejectButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void DetailsLabel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the system certificate dialog for the view model's RecievedCert.
            CertControl.ViewCert(_deployControlViewModel.RecievedCert);
        }
    }
}
