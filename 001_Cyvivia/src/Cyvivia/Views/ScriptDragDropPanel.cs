/*
 * Lets the user reorder the current project's scripts by dragging items in a list view. BeginDrag
 * resolves the dragged container to its ScriptWithScope, selects it through the
 * ScriptMainViewModel and starts a Move drag carrying that script. OnDragOver refuses any payload
 * without a script. OnDrop moves the script in ProjectManager's Scripts list, either to the end or
 * in front of the item dropped on, then refreshes the view model, reselects the script and marks
 * the project changed. Indices read from the list view's Items are applied directly to Scripts, so
 * the two must share the same order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Cyvivia.Classes;

using Dorvoza.ScriptFramework;

using Cursors = System.Windows.Input.Cursors;
using DataObject = System.Windows.DataObject;

namespace Cyvivia.Views
{
    public class ScriptDragDropPanel : DragDropPanel
    {
        public ScriptDragDropPanel()
        {
        }

        /// <summary>
        /// Drag and drop below assume the DataContext is a ScriptMainViewModel.
        /// </summary>
        protected Cyvivia.ViewModels.ScriptMainViewModel viewModel =>
            DataContext as Cyvivia.ViewModels.ScriptMainViewModel;

        protected override void OnDragOver(DragEventArgs e)
        {
            // Only ScriptWithScope payloads go on to the base handler; anything else also sets
            // AllowDrop to false on this panel.
            if (!e.Data.GetDataPresent(typeof (ScriptWithScope)))
            {
                AllowDrop = false;
                e.Effects = DragDropEffects.None;
                return;
            }

            base.OnDragOver(e);
            e.Handled = true;
        }

        protected override void BeginDrag(object e)
        {
            // A drag starts only from a mouse event and only when the base class has recorded both
            // the dragged container and its list view.
            if (!(e is MouseEventArgs) || _draggedListViewItem == null || ListViewAncestor == null)
                return;

            ScriptWithScope selected = null;
            try
            {
                // If the container's item is not a ScriptWithScope, the cast throws and the catch
                // below drops the drag silently.
                selected =
                    (ScriptWithScope)
                    ListViewAncestor.ItemContainerGenerator.ItemFromContainer(_draggedListViewItem);
                ListViewAncestor.SelectedItems.Clear();

                viewModel.SelectedScript = selected;

                var dataObj = new DataObject(typeof(ScriptWithScope), selected);
                // DoDragDrop blocks until the drag ends, so OnDrop runs inside this call.
                DragDrop.DoDragDrop(ListViewAncestor, dataObj, DragDropEffects.Move);
            }
            catch (InvalidCastException)
            {
                return;
            }
        }


        protected override void OnDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ScriptWithScope)))
            {
                ScriptWithScope selected = e.Data.GetData(typeof(ScriptWithScope)) as ScriptWithScope;

                // Walks up from the element under the pointer to its ListViewItem; the result is
                // null over empty space.
                ListViewItem listViewItemAncestor = Helpers.FindAnchestor<ListViewItem>(e.OriginalSource as DependencyObject);

                if (selected == null || ListViewAncestor == null)
                    return;

                // get dragged item index, assume name is unique
                int draggedItemIndex = ListViewAncestor.Items.IndexOf(selected);

                // moved item to very end
                if (DraggedToEnd)
                {
                    // remove from old
                    ProjectManager.Instance.CurrentProject.Scripts.RemoveAt(draggedItemIndex);
                    // add to end
                    ProjectManager.Instance.CurrentProject.Scripts.Add(selected);
                    // refresh items so it is rerendered
                    viewModel.RefreshScripts();
                    viewModel.SelectedScript = selected;
                    Cyvivia.Classes.ProjectManager.Instance.ProjectChanged = true;
                    // Resetting the flag makes the next drop use the positional path unless the
                    // flag is set again.
                    DraggedToEnd = false;
                    return;
                }

                // however if we cannot find the item under mouse
                // we do not proceed
                if (listViewItemAncestor == null)
                    return;

                ScriptWithScope dropTarget =
                    (ScriptWithScope)
                    ListViewAncestor.ItemContainerGenerator.ItemFromContainer(listViewItemAncestor);

                // get destination index by its name
                // assume name is unique
                int destinationIndex = ListViewAncestor.Items.IndexOf(dropTarget);

                // restrict range
                if (destinationIndex < 0 || destinationIndex == (draggedItemIndex + 1))
                    return;

                // Example: dragging index 1 onto index 4 removes it first, so the target shifts to
                // 3 and the script is inserted at 3, just before it; a drop onto index 2 was
                // rejected above because it would change nothing.
                if (draggedItemIndex == -1)
                    return;

                // remove from old
                ProjectManager.Instance.CurrentProject.Scripts.RemoveAt(draggedItemIndex);

                // adjust index
                if (destinationIndex > draggedItemIndex)
                    destinationIndex--;

                // re-insert
                ProjectManager.Instance.CurrentProject.Scripts.Insert(destinationIndex, selected);

                // refresh items so it is rerendered
                viewModel.RefreshScripts();
                viewModel.SelectedScript = selected;
                // The change flag is set only after a real move, never on the early returns.
                Cyvivia.Classes.ProjectManager.Instance.ProjectChanged = true;
            }

            // Reached after a positional move or when the payload holds no script, but not after
            // any early return.
            base.OnDrop(e);
        }
    }
}
