using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// The project's screen editor: the captured screens list, the captured screen (GreenScreen)
    /// and its converted form (ConvertedScreen), and the property panel of the selected component.
    /// ProjectView builds a new one each time the screens tab is shown.
    /// </summary>
    public partial class ScreenEditorView : UserControl
    {
        public ScreenEditorView()
        {
            InitializeComponent();
            DataContext = new ScreenEditorViewModel();
        }

        private ScreenEditorViewModel ViewModel => DataContext as ScreenEditorViewModel;

        public ScreensListView ScreensList => ScreensListPanel;

        /// <summary>
        /// The two screens are single shared controls, so they are placed here on load and taken
        /// out again on unload, leaving them free for the next editor. ScreenService asks through
        /// a static event, so only a loaded editor listens.
        /// </summary>
        private void ScreenEditorView_Loaded(object sender, RoutedEventArgs e)
        {
            GreenScreenContent.Content = GreenScreen.Screen;
            ConvertedScreenContent.Content = ConvertedScreen.Screen;
            ScreenService.CloningConfirmation += ScreenService_CloningConfirmation;
        }

        private void ScreenEditorView_Unloaded(object sender, RoutedEventArgs e)
        {
            ScreenService.CloningConfirmation -= ScreenService_CloningConfirmation;
            GreenScreenContent.Content = null;
            ConvertedScreenContent.Content = null;
        }

        /// <summary>
        /// A loosened match rule would take screens from the templates that match them now. The
        /// user decides; the screens are shown by their 1-based numbers.
        /// </summary>
        private void ScreenService_CloningConfirmation(object sender, ConfirmCloningDialogEventArgs e)
        {
            var screens = string.Join(", ", e.ListOfScreens.Select(index => (index + 1).ToString()));
            var result = MessageBox.Show(string.Format(AppResources.Properties.Resources.TheseScreensWillMatchThisTemplateInstead, screens),
                AppResources.Properties.Resources.Confirm, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            e.Proceed = result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Up and Down on the screens move to the previous or next screen of the list.
        /// </summary>
        private void Screens_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                ScreensList.ChangeCurrentScreen(e.Key, EventArgs.Empty);
                e.Handled = true;
            }
        }

        private void MatchKeyButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SearchText();
        }

        private void AddTableButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.AddDefaultTable();
        }

        private void AddButtonButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.AddDefaultButton();
        }

        private void PropertyPanel_CollapseButtonClicked(object sender, EventArgs e)
        {
            PropertyPanel.PropertyPanelTabControl.Visibility =
                PropertyPanel.CollapseButton.IsChecked == true ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
