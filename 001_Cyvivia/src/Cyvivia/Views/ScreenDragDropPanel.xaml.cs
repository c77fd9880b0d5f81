/*
 * Specialises the drag panel to reorder ScreenListInfo items in a screens list. BeginDrag selects
 * the pressed item and starts a Move drag carrying it, and OnDragOver rejects any other data.
 * OnDrop asks ScreenService to move the screen, then selects the moved entry, refreshes the list
 * and marks the project changed.
 */
using Cyvivia.Classes;
using Cyvivia.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Views
{
  public class ScreenDragDropPanel : DragDropPanel
  {

    public ScreenDragDropPanel()
    {
    }
    /// <summary>
    /// Null when DataContext is not a ScreensListViewModel.
    /// </summary>
    protected ScreensListViewModel viewModel => DataContext as ScreensListViewModel;

    protected override void OnDragOver(DragEventArgs e)
    {
      // Foreign data disables dropping and shows the no-drop cursor; DoDrag sets AllowDrop back to
      // true when this panel next starts a drag.
      if (!e.Data.GetDataPresent(typeof(ScreensListViewModel.ScreenListInfo)))
      {
        AllowDrop = false;
        e.Effects = DragDropEffects.None;
        return;
      }
      base.OnDragOver(e);
      // Marking it handled stops routing after the base auto-scroll has run.
      e.Handled = true;
    }

    protected override void BeginDrag(object e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null || _draggedListViewItem == null || ListViewAncestor == null)
        return;
      // Maps the container recorded at mouse-down back to its data item and selects it before the
      // drag begins.
      ScreensListViewModel.ScreenListInfo source = (ScreensListViewModel.ScreenListInfo)ListViewAncestor.ItemContainerGenerator.ItemFromContainer(_draggedListViewItem);
      viewModel.SelectedItem = source;
      DataObject data = new DataObject(typeof(ScreensListViewModel.ScreenListInfo), source);
      // DoDragDrop blocks until the drop completes or is cancelled, which is why DoDrag's
      // IsDragging stays true for the whole drag.
      DragDrop.DoDragDrop(ListViewAncestor, data, DragDropEffects.Move);
    }

    protected override void OnDrop(DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(ScreensListViewModel.ScreenListInfo)))
      {
        ScreensListViewModel.ScreenListInfo data = e.Data.GetData(typeof(ScreensListViewModel.ScreenListInfo)) as ScreensListViewModel.ScreenListInfo;
        ListViewItem listViewItem = ((DependencyObject)e.OriginalSource).FindAnchestor<ListViewItem>();
        if (data == null || ListViewAncestor == null)
          return;
        int sourceIndex = ListViewAncestor.Items.IndexOf(data);
        // A drop past the last item moves the screen to index Count, after every existing screen,
        // and selects the new last entry; ProjectChanged is set here whether or not the move
        // succeeded.
        if (DraggedToEnd)
        {
          if (ScreenService.Service.ReArrangeExistingScreen(sourceIndex, viewModel.ScreenList.Count))
          {
            viewModel.SelectedItem = viewModel.ScreenList.ElementAt<ScreensListViewModel.ScreenListInfo>(viewModel.ScreenList.Count - 1);
            viewModel.RefreshList(false);
          }
          ProjectManager.Instance.ProjectChanged = true;
          DraggedToEnd = false;
        }
        else if (listViewItem != null)
        {
          ScreensListViewModel.ScreenListInfo to = (ScreensListViewModel.ScreenListInfo)ListViewAncestor.ItemContainerGenerator.ItemFromContainer(listViewItem);
          int targetIndex = ListViewAncestor.Items.IndexOf(to);
          // A drop onto the item right after the source is skipped, since the screen already sits
          // just before it; e.g. dragging index 2 onto index 3 does nothing.
          if (targetIndex >= 0 && targetIndex != sourceIndex + 1)
          {
            if (ScreenService.Service.ReArrangeExistingScreen(sourceIndex, targetIndex))
            {
              // When moving forward the selection index is decremented, e.g. source 1 and target 4
              // select index 3.
              if (targetIndex > sourceIndex)
                --targetIndex;
              viewModel.SelectedItem = viewModel.ScreenList.ElementAt<ScreensListViewModel.ScreenListInfo>(targetIndex);
              viewModel.RefreshList(false);
              ProjectManager.Instance.ProjectChanged = true;
            }
            DraggedToEnd = false;
          }
        }
      }
      base.OnDrop(e);
    }
  }
}
