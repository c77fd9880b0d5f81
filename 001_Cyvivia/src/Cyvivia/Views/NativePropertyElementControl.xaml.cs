/*
 * Blocks any typed text containing a character other than 0-9, for example "7" passes while "7a"
 * or "-" is rejected. The view model is created and its native theme settings are read before it
 * becomes the DataContext. Loading and unloading the control are forwarded to that view model.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for NativePropertyElementControl.xaml
    /// </summary>
    public partial class NativePropertyElementControl : UserControl
    {
        public NativePropertyElementControl()
        {
            InitializeComponent();
            var viewModel = new NativePropertyElementViewModel();
            // Reading the settings before DataContext is assigned means the bindings first see the
            // loaded values.
            viewModel.ReadNativeThemeSettingsCommand.Execute(null);
            DataContext = viewModel;
        }

        private void NativePropertyElementControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as NativePropertyElementViewModel).Load();
        }

        private void NativePropertyElementControl_Unloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as NativePropertyElementViewModel).Unload();
        }
        private void RestrictToNumbersOnly(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Setting Handled to true drops the input.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
