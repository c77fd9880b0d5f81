using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for NativeThemeView.xaml
    /// </summary>
    public partial class NativeThemeView : UserControl
    {
        public NativeThemeView()
        {
            InitializeComponent();
            // InitializeComponent has to run first because it creates NativePropertyPanel. Its
            // DataContext must be a NativePropertyElementViewModel at this point, or the next line
            // throws.
            var nativevm = NativePropertyPanel.DataContext as NativePropertyElementViewModel;
            nativevm.NativeThemeMode = true;
            InitScreen();
        }

        /// <summary>
        /// Builds a fresh NativeThemePreviewScreen on every call, so each view owns its own
        /// preview.
        /// </summary>
        private void InitScreen()
        {
            this.ScreenGrid.Background = null;

            //Get rid of the reference to the existing screen
            ScreenContent.Content = null;

            //Create a new screen
            var screen = new NativeThemePreviewScreen();
            //Set the new screen
            ScreenContent.Content = screen;
        }

        /// <summary>
        /// DataContext must be a NativeThemeViewModel. Load runs on every Loaded event, not just
        /// the first.
        /// </summary>
        private void NativeThemeView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as NativeThemeViewModel).Load();
        }

        private void NativeThemeView_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
