/*
 * Dialog that asks how to import a script that already exists: overwrite it, or rename it with a
 * new function name, display name and description. It binds to its own properties. OK validates
 * these fields and closes only if they pass.
 */
using System.Windows;
using System.Windows.Controls;
using AppResources.Properties;
using Dorvoza.ScriptFramework;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ScriptImportExistingDialog.xaml
    /// </summary>
    public partial class ScriptImportExistingDialog : Window
    {
        public string Message { get; private set; }
        public string FunctionName { get; set; }
        public string DisplayName { get; set; }
        private string Description { get; set; }
        public bool ScriptUpdated { get; private set; }

        public ScriptImportExistingDialog(string msg, string functionName, string displayName, string description)
        {
            InitializeComponent();
            Message = msg;
            FunctionName = functionName;
            DisplayName = displayName;
            // A null description becomes "N/A", so validation never receives null for it.
            Description = description ?? "N/A";
            DataContext = this;
        }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            // Set before validation, so it reflects the radio choice even when validation fails
            // and the dialog stays open.
            ScriptUpdated = RenameRadioBtn.IsChecked == true;
            string msg;
            if (!ScriptLogic.Validate(FunctionName, DisplayName, Description, out msg))
            {
                MessageBox.Show(msg, AppResources.Properties.Resources.ValidationError, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Setting DialogResult closes the dialog opened with ShowDialog.
            DialogResult = true; // DialogResult call Close() automatically
        }

        private void TextField_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing any name or description field switches the choice to rename.
            OverwriteRadioBtn.IsChecked = false;
            RenameRadioBtn.IsChecked = true;
        }
    }
}
