using Cyvivia.Classes;
using Cyvivia.Util;
using Cyvivia.ViewModels;
using AppResources.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Cyvivia.Resources.Controls;
using Dorvoza.ScriptFramework;

namespace Cyvivia.Views
{
    using Resources = AppResources.Properties.Resources;

    public partial class ScriptMainView : UserControl
    {
        private static readonly string ScriptFileDialogFilter = "Script File (*.wlxjs) | *.wlxjs";

        /// <summary>
        /// Built in the constructor from the current project's script list; the callback marks the
        /// project as changed whenever the view model reports an edit.
        /// </summary>
        private ScriptMainViewModel viewModel;

        public ScriptMainView()
        {
            InitializeComponent();

            // Reads ProjectManager.Instance.CurrentProject at construction, so a project must
            // already be open before this view is created.
            viewModel = new ScriptMainViewModel(
                ProjectManager.Instance.CurrentProject.Scripts,
                () =>
                {
                    ProjectManager.Instance.ProjectChanged = true;
                }
                );

            DataContext = viewModel;
            // The view model keeps a reference back to this view; set it after DataContext so both
            // are ready before any command runs.
            viewModel.View = this;
            // Continue lets Tab move out of the parameter list into the next control instead of
            // cycling inside it.
            KeyboardNavigation.SetTabNavigation(ParametersListView, KeyboardNavigationMode.Continue);
        }

        #region Controls

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The filter is attached to the default view of the list's source, so every control
            // bound to that same collection sees the tag filter too.
            CollectionView itemSource = (CollectionView)CollectionViewSource.GetDefaultView(ScriptListView.ItemsSource);
            if (itemSource != null) {
                itemSource.Filter += TagFilter;
            }
        }

        /// <summary>
        /// The view's filter reads FilterTag, so a new tag takes effect only when the view is refreshed.
        /// </summary>
        private void FilterTag_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CollectionViewSource.GetDefaultView(ScriptListView.ItemsSource)?.Refresh();
        }

        private void ScriptListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on empty space or a header has no ListViewItem ancestor; only clicks
            // on a row open the script.
            ListViewItem item = Helpers.FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
            if (item == null)
            {
                //this is a pretty cheesy way of knowing that the doubleclick did not involve an item, but it's best I could find
                return;
            }

            ScriptWithScope selectedItem = (ScriptWithScope)(ScriptListView.ItemContainerGenerator.ItemFromContainer(item));
            if (selectedItem != null)
            {
                // The selection is set before the command runs because EditScriptCommand is
                // executed with a null parameter.
                viewModel.SelectedScript = selectedItem;
                viewModel.EditScriptCommand.Execute(null);
            }
        }

        private void ScopeListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListViewItem item = Helpers.FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
            if (item != null)
            {
                ScriptScope selectedItem = (ScriptScope)(ScopeListView.ItemContainerGenerator.ItemFromContainer(item));
                if (selectedItem != null)
                {
                    viewModel.EditLinkCommand.Execute(selectedItem);
                }
            }
        }

        private void ScriptListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // True only when exactly one script is selected; with none or several, linking and
            // scope editing are switched off.
            bool selectedAScript = ScriptListView.SelectedItems.Count <= 1 && ScriptListView.SelectedItems.Count != 0 && ScriptListView.SelectedItem != null;
            if (selectedAScript) {
                ScriptWithScope selected = ScriptListView.SelectedItem as ScriptWithScope;
                // Scripts that ignore scope cannot be linked, so the link buttons and both scope
                // lists follow this flag.
                bool linkBtnEnabled = !selected.IgnoreScope;
                LinkBtn.IsEnabled = linkBtnEnabled;
                UnlinkBtn.IsEnabled = linkBtnEnabled;
                bool scopeListEnabled = linkBtnEnabled;
                ScopeListView.IsEnabled = scopeListEnabled;
                ParametersListView.IsEnabled = scopeListEnabled;
            }
            else {
                bool scopeListDisabled = false;
                LinkBtn.IsEnabled = scopeListDisabled;
                UnlinkBtn.IsEnabled = scopeListDisabled;
                ScopeListView.IsEnabled = scopeListDisabled;
                ParametersListView.IsEnabled = scopeListDisabled;
            }

            EditButton.IsEnabled = selectedAScript;
            // Export accepts any number of selected scripts, unlike Edit, which needs exactly one.
            ExportButton.IsEnabled = ScriptListView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Handles clicking the Script Details button on the list of scripts.
        /// This must live in code behind, as the Script Library DataGrid DataContext is not the ViewModel, as documented here:
        /// https://stackoverflow.com/questions/1858167/wpf-button-click-in-datagrid-with-mvvm
        /// </summary>
        private void ScriptDetailsBtn_Click(Object sender, RoutedEventArgs e)
        {
            //The Button DataContext is the clicked button's script
            var script = (ScriptWithScope)((Button)sender)?.DataContext;
            // If the sender is not a Button the cast yields a null script, and Reset is given
            // null.
            viewModel.ScriptViewModel.Reset(script);
            viewModel.ScriptViewModel.ScriptDetailsViewVisibility = Visibility.Visible;
        }

        #endregion

        #region Library Controls

        private void Library_Button_Click(Object sender, RoutedEventArgs e)
        {
            viewModel.ScriptLibraryViewModel.ScriptLibraryViewVisibility = Visibility.Visible;
        }

        #endregion

        #region Import/Export Controls

        // This method handles manually setting the isChecked property for only the import/export toggle button.
        // This is required because the isOpen property is set through XAML but fails to set the toggle button.
        private void ImportExportToggleButton_Click(Object sender, RoutedEventArgs e)
        {
            ImportExportPopup.IsOpen = true;

            // A new Closed handler is added on every click, so handlers pile up; each only
            // unchecks the toggle, so repeats do no harm.
            ImportExportPopup.Closed += (senderClosed, eClosed) => 
            {
                ImportExportToggleButton.IsChecked = false;
            };
        }

        private void ImportScriptsDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Lists to separate valid and invalid scripts from the Import Dialog
            List<string> invalidScriptFiles = new List<string>();
            List<Script> validScripts = new List<Script>();

            // For each file selected, attempt to import as a script or list of scripts and add them to the validScripts list
            foreach (string path in (sender as OpenFileDialog).FileNames) {
                // A null result marks the whole file as invalid; a file may also hold several
                // scripts.
                var multipleScriptTest = ScriptLogic.DeserializeLibraryToList(path);

                if (multipleScriptTest != null) {
                    validScripts.AddRange(multipleScriptTest);
                }
                else {
                    invalidScriptFiles.Add(path);
                }

                // Only one queued XML error is shown per file; any further errors stay in the
                // shared queue.
                if (XmlSerialize.Errors.Count > 0) {
                    XmlSerialize.XmlError deserializationError = XmlSerialize.Errors.Dequeue();
                    string errString = deserializationError.ToString();
                    MessageBox.Show(errString, AppResources.Properties.Resources.Import + " " + deserializationError.Name, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            // If the invalidScriptFiles list is not empty, there are one or more failures in the selection and the user should be informed which files failed
            if (invalidScriptFiles.Count > 0) {
                string invalidFilesWarningTitle = AppResources.Properties.Resources.InvalidFiles;
                string invalidFilesWarningMessage = AppResources.Properties.Resources.TheseFilesFailedToImport + ":\n\n";
                foreach (string filePath in invalidScriptFiles) {
                    invalidFilesWarningMessage += System.IO.Path.GetFileName(filePath) + "\n";
                }

                // The success note is added only when at least one selected file imported.
                if (invalidScriptFiles.Count < (sender as OpenFileDialog).FileNames.Length) {
                    invalidFilesWarningMessage += "\n" + AppResources.Properties.Resources.AllOtherSelectionsWereSuccessful;
                }

                MessageBox.Show(invalidFilesWarningMessage, invalidFilesWarningTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Import the valid scripts
            ExtractScripts(validScripts);
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.Filter = ScriptFileDialogFilter;
            dialog.Multiselect = true;

            //Register the dialog for file loaded event
            dialog.FileOk += ImportScriptsDialog_FileOk;

            // Importing happens inside the FileOk handler, so it runs before ShowDialog returns;
            // the result is not checked here.
            dialog.ShowDialog();
        }

        
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Guards against a click arriving while the button is still enabled but nothing is
            // selected.
            if (ScriptListView.SelectedItems.Count < 1) {
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = ScriptFileDialogFilter;

            if (dialog.ShowDialog() == true) {
                viewModel.ExportScripts(ScriptListView.SelectedItems, dialog.FileName);
            }
        }
        #endregion

        #region Dialog Close Mouse Down Handlers

        private void LibraryBackgroundGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var clickedElementName = GetClickedElementName(e);
            // Comparing by name closes the overlay only when the click hits the background grid
            // itself, not a child inside it.
            if (clickedElementName == "LibraryBackgroundGrid")
            {
                viewModel.ScriptLibraryViewModel.ScriptViewModel.CloseScriptDetailsCommand.Execute(null);
            }
        }

        private void LinkScriptGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var clickedElementName = GetClickedElementName(e);
            if (clickedElementName == "LinkScriptGrid") 
            {
                viewModel.CancelLinkScriptCommand.Execute(null);
            }
        }

        private void ScriptDetailsGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var clickedElementName = GetClickedElementName(e);
            if (clickedElementName == "ScriptDetailsGrid")
            {
                viewModel.ScriptViewModel.CloseScriptDetailsCommand.Execute(null);
            }
        }
        #endregion

        #region Private Functions
        private bool TagFilter(object item)
        {
            return viewModel.TagFilter(item);
        }

        private void SelectCurrentItem(object sender, KeyboardFocusChangedEventArgs e)
        {
            (sender as ListViewItem).IsSelected = true;
        }
        #endregion

        #region Import Helper Functions
        /// <summary>
        /// Non-clashing scripts are added first, so later clash checks compare against the library
        /// that now includes them.
        /// </summary>
        internal void ExtractScripts(List<Script> scripts)
        {
            //List of Scripts that have the same function names as ones we have
            List<Script> duplicateScripts = new List<Script>();
            //If the function name does not match another function in the library, we add that script and move on.
            foreach (Script script in scripts) {

                // The found name is not used; only whether a clash exists matters here.
                string ignoreMe = "";
                if (ScriptLogic.Exists(script, null, viewModel.Scripts, out ignoreMe)) {
                    duplicateScripts.Add(script);
                }
                else {
                    viewModel.AddScript(new ScriptWithScope(script));
                }
            }
            //Resolve the same function name scripts.
            foreach (Script script in duplicateScripts) {
                ResolveDuplicateScript(new ScriptWithScope(script));
            }
        }

        private void ResolveDuplicateScript(ScriptWithScope incomingScript, ScriptWithScope originalScript = null)
        {
            //When importing a library, you have a script that has duplicate elements with another script already in the library.
            //When that happens, we display a dialog that allows you to rename the incoming script, overwrite the current script,
            //or cancel, which causes the script to stop importing without completing the operation.
            string prop = "";
            ScriptWithScope scriptToOverwrite = null;
            // Loops until the incoming script clashes with nothing; a rename can still clash with
            // another script, which reopens the dialog.
            while (ScriptLogic.Exists(incomingScript, originalScript, viewModel.Scripts, out scriptToOverwrite, out prop))
            {
                ScriptImportExistingDialog seDialog = new ScriptImportExistingDialog(prop, incomingScript.FunctionName,
                                                                                     incomingScript.DisplayName, incomingScript.Description);
                bool? dialogResult = seDialog.ShowDialog();
                if (dialogResult == true) {
                    if (seDialog.ScriptUpdated)
                    {
                        incomingScript.FunctionName = seDialog.FunctionName;
                        incomingScript.DisplayName = seDialog.DisplayName;
                    }
                    else {
                        //if the dialog was completed with "Overwrite" button selected
                        viewModel.DeleteScripts(new List<Script>() { scriptToOverwrite });
                        // Cleared so the add step below runs once the overwritten script has been
                        // removed.
                        scriptToOverwrite = null;
                    }
                }
                else {
                    // On cancel, scriptToOverwrite still holds the clashing script, so the import
                    // of this script is skipped.
                    break;
                }
            }
            // Also true when no clash existed from the start, since Exists then leaves the out
            // value null.
            if (scriptToOverwrite == null)
            {
                //The duplicate version from the library was deleted, so replace it with the imported version
                if (originalScript == null)
                {
                    viewModel.AddScript(incomingScript);
                } else {
                    viewModel.ReplaceScript(originalScript, incomingScript);
                }
            }
        }
        #endregion

        #region MouseDown Functions
        private void ShowScriptToast(String message)
        {
            ToastNotification toast = new ToastNotification();
            ToastMessage notification = new ToastMessage() { Notification = message };
            toast.NotificationGrid.DataContext = notification;
            toast.NotificationTextBlock.Text = notification.Notification;
            toast.Show();
        }

        /// <summary>
        /// A null Source gives null, which matches none of the grid names, so nothing closes.
        /// </summary>
        private String GetClickedElementName(MouseButtonEventArgs e)
        {
            var element = (FrameworkElement)e.Source;
            if (element == null)
            {
                return null;
            }
            return element.Name;
        }
        #endregion
    }
}
