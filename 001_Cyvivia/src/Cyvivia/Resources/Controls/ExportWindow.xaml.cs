/*
 * Lets the user choose which applications and files of the current project go into a zip bundle.
 * On initialization it builds a selection tree from the current project and binds it. On load it
 * asks for a save path and closes if the user cancels. Export validates the path and selection,
 * refreshes the keyboard manager's file list, forces a ".zip" ending, and hands the tree to the
 * bundle service as a resource filter. It then shows a toast on success or an error box on
 * failure, and closes in both cases.
 */
using AppResources;
using Cyvivia.Classes;
using Cyvivia.Models;
using Cyvivia.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public partial class ExportWindow : Window
    {
        public ExportViewModel Project { get; set; }

        private string choosenFilePath;

        public ExportWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!ChooseFileToExport()) {
                Close();
            }
        }

        private void ExportWindow_OnInitialized(object sender, EventArgs e)
        {
            var pm = ProjectManager.Instance;
            var applications = ModelBuilder.BuildApplicationSelector(pm.CurrentProject);

            // For this project type the "rules.xml" entry is dropped from the tree, so it cannot
            // be selected and is left out of the export filter.
            if (pm.CurrentProject.Manifest.Type == "Oracle SIM") {
                var rulesModel = applications.Children.Where(v => v.File.Path == "rules.xml").FirstOrDefault();
                if (rulesModel != null) {
                    applications.Children.Remove(rulesModel);
                }
            }

            TreeView.Items.Add(applications);
            // Kept so the export button can build the resource filter from the same tree the user
            // has been ticking.
            Project = applications;

            DataContext = applications;
        }

        private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Pushes the clicked box's state down two levels, to every application and every file
        /// under it. The root model is taken from the checkbox's Tag.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb == null) {
                return;
            }

            var project = cb.Tag as ExportViewModel;
            var isChecked = cb.IsChecked == true;
            foreach (var app in project.Children) {
                app.Selected = isChecked;
                foreach (var files in app.Children) {
                    files.Selected = isChecked;
                }
            }
        }

        private void ExportButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!ValidateForExport()) {
                return;
            }

            var pm = ProjectManager.Instance;
            choosenFilePath = ChooseFileToExportTextBlock.Text.Trim();

            // 1. refresh XML content
            pm.GetKeyboardManager().refreshFileListForExportOrDeploy();

            // 2. export
            var isSuccessful = true;            
            // Any exception from path handling or the bundle export lands in the catch below, and
            // the window still closes afterwards.
            try {
                // For "C:\out\proj" the extension is "", so ".zip" is appended. For
                // "C:\out\proj.ZIP" the check ignores case and the path is kept as is.
                var extension = System.IO.Path.GetExtension(choosenFilePath);                
                // add "zip" suffix if missing
                string newFilePath = choosenFilePath;
                if (!extension.Equals(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    newFilePath = choosenFilePath + ".zip";
                }

                // The dialog's path is already rooted, so Combine returns the second argument
                // unchanged. "C:\out\proj.zip" stays "C:\out\proj.zip".
                var finalFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(choosenFilePath), newFilePath);
                BundleService.ExportProject(pm.CurrentProject, finalFilePath, new ProjectResourceFilter(pm.CurrentProject, Project));
            }
            catch (Exception ex) {
                isSuccessful = false;
                MessageBox.Show(ex.Message, AppResources.Properties.Resources.ExportFailed, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (isSuccessful) {
                var toast = new ToastNotification();
                var message = new ToastMessage { Notification = AppResources.Properties.Resources.ExportSuccessful };
                toast.NotificationGrid.DataContext = message;
                toast.NotificationTextBlock.Text = message.Notification;
                toast.Show();
            }

            // Runs after both success and failure, so a failed export does not leave the window
            // open for a retry.
            Close();
        }

        /// <summary>
        /// Returns false when the dialog is dismissed, which makes Window_Loaded close the window
        /// before anything is shown.
        /// </summary>
        private bool ChooseFileToExport()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Title = AppResources.Properties.Resources.Export;
            dialog.Filter = "Zip Files (*.zip)|*.zip";
            dialog.ValidateNames = true;
            if (dialog.ShowDialog() == true) {
                // FileName from the save dialog is a full path, so combining it with
                // InitialDirectory yields FileName itself.
                ChooseFileToExportTextBlock.Text = System.IO.Path.Combine(dialog.InitialDirectory, dialog.FileName);
                return true;
            }

            return false;
        }

        private bool ValidateForExport()
        {
            if (string.IsNullOrEmpty(ChooseFileToExportTextBlock.Text.Trim())) {
                MessageBox.Show(AppResources.Properties.Resources.SelectDestinationToExport + ".", AppResources.Properties.Resources.ExportProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Selection passes if the root is ticked or at least one application is ticked. With
            // an unticked root and no children, All returns true, so the error is shown.
            if (TreeView.Items.Count > 0)
            {
                var model = TreeView.Items[0] as ExportViewModel;
                if (!model.Selected)
                {
                    if (model.Children.All(c => !c.Selected))
                    {
                        MessageBox.Show(AppResources.Properties.Resources.SelectFilesToExport + ".", AppResources.Properties.Resources.ExportProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
