/*
 * Startup splash screen whose only behavior is opening a patent page link.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public partial class SplashPage : UserControl
    {
        public SplashPage()
        {
            InitializeComponent();
        }

        private void PatentURL_Click(object sender, RoutedEventArgs e)
        {
            // The address comes from localized resources and is opened through Process.Start.
            Process.Start(AppResources.Properties.Resources.PatentUrl);
        }
    }
}
