/*
 * Turns a double-click on the scanner list into the view model's EditCommand, when the DataContext
 * is a ScannerViewModel and the command can run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ScannerView.xaml
    /// </summary>
    public partial class ScannerView : UserControl
    {
        public ScannerView()
        {
            InitializeComponent();
        }
        private void ScannerListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is ScannerViewModel vm && vm.EditCommand.CanExecute(null))
            {
                vm.EditCommand.Execute(null);
            }
        }
    }
}
