/*
 * Script library panel that refreshes its list of available scripts each time it becomes visible.
 * It opens a details view for the script on a clicked button and closes that view on a click
 * outside it. All state lives in ScriptLibraryViewModel and its nested ScriptViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.ViewModels;
using Dorvoza.ScriptFramework;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ScriptLibraryDialog.xaml
    /// </summary>
    public partial class ScriptLibraryDialog : UserControl
    {
		public ScriptLibraryDialog()
		{
			this.InitializeComponent();
		}

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible refreshes the list; hiding does nothing.
            if (!(bool)e.NewValue) return;
            var vm = (ScriptLibraryViewModel)DataContext;
            vm.UpdateAvailableScripts();
        }

        private void ScriptDetailsBtn_Click(object sender, RoutedEventArgs e)
        {
            // Each details button's DataContext is the Script of its row.
            var script = (Script)((Button)sender)?.DataContext;
            ScriptLibraryViewModel vm = (ScriptLibraryViewModel)DataContext; 
            vm.ScriptViewModel.Reset(new ScriptWithScope(script));
            vm.ScriptViewModel.ScriptDetailsViewVisibility = Visibility.Visible;
        }

        private void ScriptDetailsGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var originalSource = (FrameworkElement)e.Source;
            var vm = (ScriptLibraryViewModel)DataContext;
            // Closes details only when the click lands on the grid's own background, not on a
            // control inside it.
            if (originalSource != null && originalSource.Name == "ScriptDetailsGrid")
            {
                vm.ScriptViewModel.CloseScriptDetailsCommand.Execute(null);
            }
        }

    }
}
