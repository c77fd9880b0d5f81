/*
 * Dialog that reports the user's import choice through UserClicked and then closes. The choice is
 * a tagged string: "<New>::" followed by the typed name, "<Overwrite>::" or "<Merge>::".
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ImportBundleDialog.xaml
    /// </summary>
    public partial class ImportBundleDialog : Window
    {
        public delegate void UserClickReceived(string s);
        public event Action<string> UserClicked;

        public ImportBundleDialog(string Language)
        {
            InitializeComponent();
        }

        private void CreateNew_Click(object sender, RoutedEventArgs e)
        {
            // UserClicked is invoked without a null check, so a handler must be attached before a
            // button is clicked.
            UserClicked.Invoke("<New>::" + CreateNewText.Text);
            Close();
        }

        private void OverwriteExisting_Click(object sender, RoutedEventArgs e)
        {
            UserClicked.Invoke("<Overwrite>::");
            Close();
        }

        private void Merge_Click(object sender, RoutedEventArgs e)
        {
            UserClicked.Invoke("<Merge>::");
            Close();
        }


        /// <summary>
        /// Closes without raising UserClicked, so listeners get no message.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
