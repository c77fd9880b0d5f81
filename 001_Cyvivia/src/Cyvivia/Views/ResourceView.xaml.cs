/*
 * Lets the user add files to the resource list and delete resources from it, passing the work to
 * the view model's add and delete commands through DataContext. Adding opens a multi-select file
 * dialog and asks about each chosen file whose name is already in the list. Deleting works from a
 * button or the Delete key. After a delete, selection and focus move back to a row near the old
 * position.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AppResources.Properties;
using Cyvivia.Classes;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ResourceView.xaml
    /// </summary>
    public partial class ResourceView : UserControl
    {
        /// <summary>
        /// Filter strings use the OpenFileDialog "description|pattern;pattern" format.
        /// </summary>
        private static readonly string TEFilterOptions = "Resources|*.mp3;*.mid;*.midi;*.wav;";
        private static readonly string WebFilterOptions = "Resources|*.js;*.css;*.html;*.htm";

        private static readonly string AllFilesAllowed = "All files (*.*)|*.*";

        /// <summary>
        /// The {0} placeholder is filled with the file name in PromptOverwriteDuplicate.
        /// </summary>
        private static readonly string OverwriteExistingMsg = "{0} " + AppResources.Properties.Resources.AlreadyExistsInTheProject + "." + AppResources.Properties.Resources.OverwriteIt;

        private static readonly string OverwriteExistingCaption = AppResources.Properties.Resources.OverwriteExistingFile;

        /// <summary>
        /// Filter for the add dialog; the constructor sets it to all files before any dialog can
        /// open.
        /// </summary>
        public string ResourceOpenFileDialogFilter;

        public ResourceView()
        {
            ResourceOpenFileDialogFilter = AllFilesAllowed;
            
            InitializeComponent();

            var resourceListViewModel = new ResourceListViewModel();

            DataContext = resourceListViewModel;            
        }

        private void AddResourcesButton_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = ResourceOpenFileDialogFilter,
                Multiselect = true
            };
            var result = dlg.ShowDialog();

            if (result == true)
            {
                // A separate list is used so that removing declined files does not change
                // dlg.FileNames while it is being looped over.
                var paths = dlg.FileNames.ToList();

                foreach (var fileName in dlg.FileNames)
                {
                    var name = Path.GetFileName(fileName);

                    // Duplicates are matched by file name alone, so "C:\a\x.wav" and "D:\b\x.wav"
                    // both match a resource named "x.wav".
                    if ((DataContext as ResourceListViewModel).ResourcesData.Select(x => x.Name).Contains(name))
                    {
                        MessageBoxResult resultMessage = PromptOverwriteDuplicate(name);
                        // The prompt offers only OK and Cancel, and closing the box also gives
                        // Cancel, so only OK keeps a duplicate in the list.
                        if (resultMessage != MessageBoxResult.OK)
                        {
                            if (resultMessage == MessageBoxResult.Cancel)
                            {
                                paths.Remove(fileName);
                            }
                        }
                    }
                }

                // If every chosen file was declined, the add command is not run.
                if (paths.Count > 0)
                {
                    (DataContext as ResourceListViewModel)?.AddResourcesCommand.Execute(paths);
                }
            }
        }

        private void DeleteResourcesButton_Click(object sender, RoutedEventArgs e)
        {
            int lastSelectedIndex = ResourcesGrid.SelectedIndex;

            // SelectedIndex is -1 when no row is selected, so there is nothing to delete.
            if (lastSelectedIndex == -1)
            {
                return;
            }

            (DataContext as ResourceListViewModel)?.DeleteResourcesCommand.Execute(ResourcesGrid.SelectedItems);

            if (ResourcesGrid.HasItems)
            {
                ChangeFocusInResourcesGrid(lastSelectedIndex);
            }
        }

        private System.Windows.MessageBoxResult PromptOverwriteDuplicate(string fileName)
        {
            return MessageBox.Show(string.Format(OverwriteExistingMsg, fileName),
                OverwriteExistingCaption, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// We need only one selected item in the grid after the click on another item after deleting items
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void ChangeFocusInResourcesGrid(int selectedIndex)
        {
            // Clamps the index when the deleted rows were at the end: deleting row 4 of 5 leaves 4
            // rows, so index 4 becomes 3.
            if (selectedIndex >= ResourcesGrid.Items.Count)
            {
                selectedIndex = ResourcesGrid.Items.Count - 1;
            }

            // Rows are created lazily, so the row is scrolled into view and laid out again first,
            // or ContainerFromIndex can return null.
            ResourcesGrid.UpdateLayout();
            ResourcesGrid.ScrollIntoView(ResourcesGrid.Items[selectedIndex]);
            ResourcesGrid.UpdateLayout();

            var selectedRow = (DataGridRow) ResourcesGrid.ItemContainerGenerator.ContainerFromIndex(selectedIndex);
            selectedRow.IsSelected = true;
            selectedRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));            
        }

        private void ResourcesGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Without rows or a selection there is nothing to delete or refocus, so every key is
            // left unhandled.
            if (!ResourcesGrid.HasItems || ResourcesGrid.SelectedItem == null)
            {
                return;
            }

            // Delete uses the same steps as the delete button; other keys pass through to the
            // grid.
            if (e.Key == Key.Delete)
            {
                var lastSelectedIndex = ResourcesGrid.SelectedIndex;

                (DataContext as ResourceListViewModel)?.DeleteResourcesCommand.Execute(ResourcesGrid.SelectedItems);

                if (ResourcesGrid.HasItems)
                {
                    ChangeFocusInResourcesGrid(lastSelectedIndex);
                }
            }
        }
    }
}
