using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ThemeView.xaml
    /// </summary>
    public partial class ThemeView : UserControl
    {
        public ThemeView()
        {
            InitializeComponent();
            // PropertyPanel exists only after InitializeComponent, and its DataContext must be a
            // PropertyElementViewModel here.
            var vm = PropertyPanel.DataContext as PropertyElementViewModel;
            vm.ThemeMode = true;
            InitScreen();
        }

        /// <summary>
        /// Unlike NativeThemeView, this shows the instance held by ThemeScreen.Screen instead of
        /// creating a new one.
        /// </summary>
        private void InitScreen()
        {
            this.ScreenGrid.Background = null;

            //Get rid of the reference to the existing screen
            ScreenContent.Content = null;

            //Set the new screen
            ScreenContent.Content = ThemeScreen.Screen;
        }

        /// <summary>
        /// DataContext must be a ThemeViewModel, and Load runs on each Loaded event.
        /// </summary>
        private void ThemeView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ThemeViewModel).Load();
        }

        private void ThemeView_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
