/*
 * Imports selected parts of a zip project into the current project. On load it asks for a zip file
 * and builds an import selection tree from it. If the tree cannot be built, it clears the path,
 * shows an error naming the current project's type, and closes. The import button checks that a
 * file and at least one item are chosen, then calls the tree model's import. It sets DialogResult
 * to report the outcome, shows a toast or an error, and always closes.
 */
using AppResources;
using Cyvivia.Classes;
using Cyvivia.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ImportHeader.xaml
    /// </summary>
    public partial class ImportHeader : Window
    {
        public ImportHeader()
        {
            InitializeComponent();

            if (DataContext != null) {
                DataContext = this;
            }
        }

        /// <summary>
        /// Set only by ValidateProjectType once the chosen zip has been read; the import button
        /// works on this model.
        /// </summary>
        public ImportHeaderViewModel Project { get; set; }

        private string _choosenFilePath;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!ChooseFileToImport()) {
                Close();
            }
        }

        private void ImportButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!Validate()) {
                return;
            }

            _choosenFilePath = ChooseFileTextBlock.Text.Trim();
            // DialogResult is true only when ImportToCurrentProject returns without throwing. The
            // finally block closes the window on both paths.
            try {
                Project.ImportToCurrentProject(_choosenFilePath);
                DialogResult = true;
                var toast = new ToastNotification();
                var message = new ToastMessage { Notification = AppResources.Properties.Resources.ImportSuccessful };
                toast.NotificationGrid.DataContext = message;
                toast.NotificationTextBlock.Text = message.Notification;
                toast.Show();
            }
            catch (Exception ex) {
                DialogResult = false;
                MessageBox.Show(ex.Message, AppResources.Properties.Resources.ImportFailed);
            }
            finally {
                Close();
            }
            return;
        }

        private void ImportClose_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Applies the clicked state to every application and every file beneath it, two levels
        /// deep, starting from the model in the checkbox's Tag.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb == null) {
                return;
            }

            var project = cb.Tag as ImportHeaderViewModel;
            var isChecked = cb.IsChecked == true;
            foreach (var app in project.Children) {
                app.Selected = isChecked;
                foreach (var files in app.Children) {
                    files.Selected = isChecked;
                }
            }
        }

        /// <summary>
        /// Reading the zip into a selection tree is the type check itself. Any exception is
        /// reported as a project type mismatch, the path is cleared, and false is returned.
        /// </summary>
        private bool ValidateProjectType(string projectName)
        {            
            ChooseFileTextBlock.Text = projectName;
            try {
                var viewModel = ImportHeaderViewModel.BuildImportSelector(projectName);
                // Clearing first keeps exactly one root in the tree, which Validate reads as item
                // 0.
                TreeView.Items.Clear();
                TreeView.Items.Add(viewModel);
                Project = viewModel;
            }
            catch (Exception) {
                ChooseFileTextBlock.Text = "";
                MessageBox.Show(string.Format(AppResources.Properties.Resources.ImportProjectThatMatchesType + ": {0}", ProjectManager.Instance.CurrentProject.Manifest.Type), 
                    AppResources.Properties.Resources.ImportProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        private bool ChooseFileToImport()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Title = AppResources.Properties.Resources.Import;
            dialog.Filter = "Zip Files (*.zip)|*.zip";
            if (dialog.ShowDialog() == false) {
                return false;
            }

            return ValidateProjectType(dialog.FileName);
        }

        private bool Validate()
        {
            if (string.IsNullOrEmpty(ChooseFileTextBlock.Text.Trim())) {
                MessageBox.Show(AppResources.Properties.Resources.SelectProjectFileToImport + ".", AppResources.Properties.Resources.ImportProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // The check fails only when both the root and all of its applications are unticked.
            if (TreeView.Items.Count > 0)
            {
                var model = TreeView.Items[0] as ImportHeaderViewModel;
                if (!model.Selected)
                {
                    if (model.Children.All(c => !c.Selected))
                    {
                        MessageBox.Show(AppResources.Properties.Resources.SelectFilesToImport + ".", AppResources.Properties.Resources.ImportProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Setting DialogResult to false tells the caller of ShowDialog that nothing was imported.
        /// </summary>
        private void CloseWindow()
        {
            DialogResult = false;
            Close();
        }
    }
}
