using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Dorvoza.ScriptFramework;
using Cyvivia.ViewModels;
using Cyvivia.Views;

namespace Cyvivia.Views
{
    /// <summary>
    /// Lets users reorder a script's scopes by dragging within the list view, and keeps the view
    /// model and the saved script in step.
    /// </summary>
    public class ScopeDragDropPanel : DragDropPanel
    {
        #region Class Properties / Initializers
        public ScopeDragDropPanel()
        {
        }

        protected ScriptMainViewModel viewModel
        {
            get
            {
                return this.DataContext as ScriptMainViewModel;
            }
        }


        #endregion

        #region Drag Drop Event Handlers
        /// <summary>
        /// Rejecting data that is not a ScriptScope also sets AllowDrop to false on the panel, and
        /// nothing shown here sets it back to true.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ScriptScope)))
            {
                e.Effects = DragDropEffects.None;
                this.AllowDrop = false;
                return;
            }
            base.OnDragOver(e);
            e.Handled = true;
        }

        /// <summary>
        /// Drag starts only from a mouse gesture on a known item container. The dragged item
        /// becomes the selected scope before DoDragDrop blocks until the drop.
        /// </summary>
        protected override void BeginDrag(object e)
        {
            if (!(e is MouseEventArgs) || _draggedListViewItem == null || ListViewAncestor == null)
            {
                return;
            }
            try
            {
                ScriptScope draggedScope = (ScriptScope)ListViewAncestor.ItemContainerGenerator.ItemFromContainer(_draggedListViewItem);
                viewModel.SelectedScope = draggedScope;
                DataObject dataObject = new DataObject(typeof(ScriptScope), draggedScope);
                DragDrop.DoDragDrop(ListViewAncestor, dataObject, DragDropEffects.Move);
            }
            catch (InvalidCastException) { }
        }

        /// <summary>
        /// Drops without a ScriptScope payload skip the reorder but still reach the base handler.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ScriptScope)))
            {
                ScriptScope source = e.Data.GetData(typeof(ScriptScope)) as ScriptScope;

                ListViewItem listViewElement = Cyvivia.Classes.Helpers.FindAnchestor<System.Windows.Controls.ListViewItem>((DependencyObject)e.OriginalSource);

                if (source == null || ListViewAncestor == null)
                    return;

                // what index did we drag it from?
                int sourceListIndex = ListViewAncestor.Items.IndexOf(source);

                // A drop past the last row moves the item to the end. The flag is cleared here so
                // the next drop starts from a clean state.
                if (DraggedToEnd)
                {
                    // remove the item from the old spot and add it to the end
                    viewModel.Scopes.RemoveAt(sourceListIndex);
                    // The script gets a copy of the list after the move, so later edits to the
                    // view collection do not reach the saved list until the next copy.
                    viewModel.Scopes.Add(source);
                    // update the script object's scope list to make sure it is up to date for saving
                    viewModel.SelectedScript.Scopes = new List<ScriptScope>(viewModel.Scopes);
                    viewModel.SelectedScope = source;
                    Cyvivia.Classes.ProjectManager.Instance.ProjectChanged = true;
                    DraggedToEnd = false;
                }
                else if (listViewElement != null)
                {
                    // what index did we drop it on?
                    ScriptScope target = (ScriptScope)ListViewAncestor.ItemContainerGenerator.ItemFromContainer(listViewElement);
                    // Example: moving from 1 to 4 removes index 1, then inserts at 3, so the item
                    // lands just before the original target. A target of source+1 would place it
                    // where it already is, so it is skipped.
                    int targetListIndex = ListViewAncestor.Items.IndexOf(target);

                    // This check is to see if we are able to move the item, otherwise the following
                    //  operations would result in the same position
                    if ((targetListIndex >= 0) && (targetListIndex != sourceListIndex + 1) && (sourceListIndex != -1))
                    {
                        // remove the item from the old spot
                        viewModel.Scopes.RemoveAt(sourceListIndex);

                        // if we are moving it down the line we need to decrement it
                        // removing the item above pushes everything down by 1
                        if (targetListIndex > sourceListIndex)
                            targetListIndex--;

                        viewModel.Scopes.Insert(targetListIndex, source);

                        // update the script object's scope list to make sure it is up to date for saving
                        viewModel.SelectedScript.Scopes = new List<ScriptScope>(viewModel.Scopes);
                        // Reselecting the moved scope keeps it highlighted, and setting the
                        // project-changed flag marks the new order as unsaved.
                        viewModel.SelectedScope = source;
                        Cyvivia.Classes.ProjectManager.Instance.ProjectChanged = true;
                    }
                }
            }

            base.OnDrop(e);
        }
        #endregion
    }
}
