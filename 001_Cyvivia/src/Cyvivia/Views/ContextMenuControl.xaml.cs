/*
 * Code-behind for a WPF user control that creates its own ContextMenuViewModel as DataContext and
 * forwards events to it. On Loaded it attaches to two static events and detaches from them on
 * Unloaded. A show request makes the context menu API show the menu, then fetches the plain and
 * voice menus from the screen service and hands both to the view model. Selecting an entry in the
 * add-item list runs the view model's AddCommand and closes the button's popup.
 */
using System.Windows;
using System.Windows.Controls;

using Cyvivia.Classes;
using Cyvivia.Classes.JavaScript;
using static Cyvivia.Resources.Controls.ConvertedScreen;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ContextMenuControl.xaml
    /// </summary>
    public partial class ContextMenuControl : UserControl
    {
        public ContextMenuControl()
        {
            InitializeComponent();
            // Every handler below casts DataContext back to ContextMenuViewModel, so the control
            // depends on this instance staying in place.
            this.DataContext = new ContextMenuViewModel();
        }

        /// <summary>
        /// Used to show the ctx menu initially
        /// </summary>
        private void PropertyElementControl_ShowContextMenu(object arg1, bool show)
        {
            var context = DataContext as ContextMenuViewModel;
            // A false flag does nothing; the view model only gets data after ShowContextMenu, and
            // both menus are passed together in one Update call.
            if (show)
            {
                Screen.ContextMenuApi.ShowContextMenu();
                var contextMenu = ScreenService.Service.GetContextMenu(false);
                var voiceContextMenu = ScreenService.Service.GetContextMenu(true);

                context.Update(contextMenu, voiceContextMenu);
            }
        }

        /// <summary>
        /// Used when a context menu button user control is right clicked
        /// </summary>
        private void ContextMenuEditApi_OnSelectContextMenuItem(object arg1, string index)
        {
            (DataContext as ContextMenuViewModel).SelectIndex = int.Parse(index);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Both events are static, so without this removal they would keep a reference to this
            // control and keep calling it after it leaves the tree.
            PropertyElementViewModel.ShowContextMenuEvent -= PropertyElementControl_ShowContextMenu;
            ContextMenuEditApi.SelectContextMenuItemEvent -= ContextMenuEditApi_OnSelectContextMenuItem;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Attaching here rather than in the constructor pairs each subscribe with the
            // unsubscribe in Unloaded, so a reload does not add the handlers twice.
            PropertyElementViewModel.ShowContextMenuEvent += PropertyElementControl_ShowContextMenu;
            ContextMenuEditApi.SelectContextMenuItemEvent += ContextMenuEditApi_OnSelectContextMenuItem;
        }

        private void DoneButton_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as ContextMenuViewModel).Done();
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that only removes items has an empty AddedItems, and null is then passed to
            // AddCommand.
            object newItem = e.AddedItems.Count > 0 ? e.AddedItems[0] : null;
            (DataContext as ContextMenuViewModel).AddCommand.Execute(newItem);
            // The popup closes after every selection change, including one that passes null.
            AddItemButton.IsOpen = false;
        }

        private void AddItemButton_Opened(object sender, RoutedEventArgs e)
        {
            // The list boxes should span to whatever the button spans except for the bounding box of 2 pixels.
            AddItemList.Width = AddItemButton.ActualWidth - 4;
        }
    }
}
