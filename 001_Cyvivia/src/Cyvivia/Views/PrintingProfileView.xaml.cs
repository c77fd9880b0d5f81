/*
 * Binds a printing profile editor to its own view model and passes in the host profile to display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using HostProfiles_Shared;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for PrintingProfileView.xaml
    /// </summary>
    public partial class PrintingProfileView : UserControl
    {
        private PrintingProfileViewModel ViewModel => DataContext as PrintingProfileViewModel;

        public PrintingProfileView()
        {
            // The view model is set before InitializeComponent so bindings resolve against it
            // during load.
            DataContext = new PrintingProfileViewModel();
            InitializeComponent();
        }

        public void OnProfileChanged(object sender, EventArgs e)
        {
            // Senders that are not a HostProfile are ignored.
            if (sender is HostProfile) SetProfile(sender as HostProfile);
        }

        public void SetProfile(HostProfile profile)
        {
            ViewModel.Profile = profile;
        }

        private void SerialPort_LostFocus(object sender, RoutedEventArgs e)
        {
            var select = e.Source as ComboBox;
            // The combo box's Text is used, so a typed value not in its list also reaches the view
            // model.
            ViewModel.SerialPort = select.Text;
        }
    }
}
