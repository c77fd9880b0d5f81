using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Cyvivia.Views.Dialogs
{
    /// <summary>
    /// Lets the user pick one of the scanner vendors it is given.
    /// </summary>
    public partial class SelectScannerVendorDialog : Window
    {
        public SelectScannerVendorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The vendor picked in the list, or null while none is.
        /// </summary>
        public string SelectedVendor
        {
            get { return VendorListBox.SelectedItem as string; }
        }

        /// <summary>
        /// Lists the vendors in the order given and picks the first.
        /// </summary>
        public void LoadData(IEnumerable<string> vendors)
        {
            VendorListBox.ItemsSource = vendors.ToList();
            VendorListBox.SelectedIndex = 0;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedVendor != null)
                DialogResult = true;
        }
    }
}
