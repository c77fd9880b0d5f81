/*
 * Code-behind for the scope dialog. It focuses the scope box when its visibility changes and
 * selects its text when it appears. OK refuses a blank scope with an error box; otherwise it
 * commits the typed scope and runs the view model's link command. A separate link opens the scopes
 * help page in the browser.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using Cyvivia.ViewModels;
using AppResources.Properties;

namespace Cyvivia.Views.Dialogs
{
    public partial class ScriptLinkDialog : UserControl
    {
        public ScriptLinkDialog()
        {
            InitializeComponent();
        }

        private void EditScope_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            EditScope.Focus();
            if (((bool)e.NewValue))
                EditScope.SelectAll();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(EditScope.Text))
            {
                MessageBox.Show(AppResources.Properties.Resources.ScopeCannotBeBlank + "!", AppResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Push the box's text into its bound view-model property first, so the command
            // executes with the scope just typed.
            EditScope.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            ((ScriptMainViewModel)DataContext).OkLinkScriptCommand.Execute(null);
        }

        private void LearnMore_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://help.example/Vscript/1.2/Using/Scopes.htm");
        }
    }
}
