using Cyvivia.ViewModels;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// ProjectSettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class ProjectSettingsView : UserControl

    {
        public ProjectSettingsView()
        {
            InitializeComponent();
            // The view builds its own view model here, so any DataContext a parent sets is
            // replaced.
            this.DataContext = new ProjectSettingsViewModel();
        }

        void SettingsList_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.DataContext as ProjectSettingsViewModel).ChangeItemCommand.Execute((sender as ListBox).SelectedItem);
        }

        /// <summary>
        /// Selects a settings entry from code by its position in SettingsList; the list raises
        /// SelectionChanged as it would for a click.
        /// </summary>
        public void SelectItemByIndex(int index)
        {
            SettingsList.SelectedIndex = index;
        }

        /// <summary>
        /// The settings pages other parts of the app ask for by number
        /// (ProjectManager.NeedShowCurrentProjectSetting).
        /// </summary>
        public enum ExpanderType
        {
            Applications
        }
    }
}
