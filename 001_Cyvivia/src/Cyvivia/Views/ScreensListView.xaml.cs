/*
 * Code-behind for the screen list. It creates its own ScreensListViewModel and hands search,
 * selection, file import, duplicate removal and rapid capture to it or to ProjectManager.Instance.
 * Typing drives an autocomplete list: Down moves into the suggestions, and Return, Space or a
 * double click splices the chosen name into the search text at the position stored in
 * CurrentSearchTerm. When search loses focus, a delayed close waits about a second without refocus
 * before validating and clearing the partial term; _shouldAutoCompleteClose is shared by the focus
 * handlers and that loop. Focus moves are queued on the Dispatcher so they run after the current
 * input event.
 */
using System;
using Microsoft.Win32;
using System.Text;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Cyvivia.Classes;
using Cyvivia.ViewModels;
using Dorvoza.Screen;
using Cyvivia.Views.Dialogs;
using AppResources.Properties;
using static Cyvivia.ViewModels.ScreensListViewModel;
using WpfTagControlLibrary;

namespace Cyvivia.Views
{
    public partial class ScreensListView : UserControl
    {
        /// <summary>
        /// Raised with no arguments when the capture-now button is clicked; the view does nothing
        /// else for that click.
        /// </summary>
        public event Action RapidCaptureStarted;
        /// <summary>
        /// True while a delayed autocomplete close is pending; regaining focus clears it, and the
        /// pending close then does nothing.
        /// </summary>
        private bool _shouldAutoCompleteClose = false;
        private DateTime lastSearchingFocusedTime;
        /// <summary>
        /// Milliseconds the search must stay unfocused before the partial term is validated and
        /// cleared.
        /// </summary>
        private const int DelayTimeWanted = 1000;

        public ScreensListView()
        {
            InitializeComponent();
            // ViewModel reads this back with an as cast, so a DataContext of another type makes
            // ViewModel null.
            this.DataContext = new ScreensListViewModel();
            ViewModel.AutoFillAutoCompleteList();
        }

        private void ScreenListView_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.ViewUnloaded();
        }

        private ScreensListViewModel ViewModel => DataContext as ScreensListViewModel;

        private void ClearSearchButton_Click(object sender, RoutedEventArgs e)
        {
            SearchBox.Text = "";
            SearchBox.Focus();
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Nonempty text sets Searching; emptying the box, including through the clear button,
            // resets it.
            if (string.IsNullOrEmpty((e.OriginalSource as TextBox).Text))
                ViewModel.Searching = false;
            else
                ViewModel.Searching = true;
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (ViewModel.IsAutoCompleteEmpty)
                ViewModel.AutoFillAutoCompleteList();
            // Down works only while suggestions are visible; the deferred action selects and
            // focuses the first entry, or does nothing if no container exists for index 0.
            if (e.Key == Key.Down && AutoCompletetListView.Visibility == Visibility.Visible)
            {
                var action = new Action(() => {
                    var item = AutoCompletetListView.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                    if (item != null)
                    {
                        AutoCompletetListView.SelectedIndex = 0;
                        item.Focus();
                    }
                });
                Dispatcher.BeginInvoke(DispatcherPriority.Input, action);
            }
            if (e.Key == Key.Return)
            {
                // Return appends a space to the bound search text and moves the caret to the end.
                ViewModel.SearchText += " ";
                SearchBox.CaretIndex = Int32.MaxValue;
            }
        }

        private void ListView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SetKeyboardFocus();
        }

        private void ListView_KeyUp(object sender, KeyEventArgs e)
        {
            // With several screens selected, the event is left unhandled; otherwise KeyUp is
            // always marked handled, and only arrow and page keys also move focus.
            if(ViewModel.AreMultipleItemsSelected)
                return;

            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                SetKeyboardFocus();
            }
            e.Handled = true;
        }

        private void SetKeyboardFocus()
        {
            // Acts only when a list item has keyboard focus, queuing a move to the next focusable
            // element in tab order.
            var item = Keyboard.FocusedElement as IInputElement;
            if (item is ListViewItem)
            {
                var action = new Action(() => {
                    (item as ListViewItem).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                });
                Dispatcher.BeginInvoke(DispatcherPriority.Input,action);
            }
        }

        /// <summary>
        /// The sender must be a Key. Up and Down shift the selection by one and any other key keeps
        /// it; with 5 items at index 4, Down gives 5 and fails the bounds check, as Up from 0 gives
        /// -1.
        /// </summary>
        public void ChangeCurrentScreen(object sender, EventArgs e)
        {
            var key = (Key)sender;
            var destinationScreen = ScreenListView.SelectedIndex;
            if (key == Key.Up || key == Key.Down)
            {
                destinationScreen = key == Key.Up ? destinationScreen - 1 : destinationScreen + 1;
            }
            if (destinationScreen < ScreenListView.Items.Count && destinationScreen > -1)
            {
                ScreenListView.SelectedIndex = destinationScreen;
                // Focus moves on from the selected item's container; with no container, only the
                // selection changes.
                var item = ScreenListView.ItemContainerGenerator.ContainerFromItem(ScreenListView.SelectedItem);
                if (item is ListViewItem)
                {
                    var action = new Action(() => {
                        (item as ListViewItem).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    });
                    Dispatcher.BeginInvoke(DispatcherPriority.Input, action);
                }
            }
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            ScreenListView.SelectAll();
        }

        private void AddScreensButton_Click(object sender, RoutedEventArgs e)
        {
            // Multiselect allows several .wltsc files at once, and all chosen paths go to the view
            // model together.
            var fileDialog = new OpenFileDialog
            {
                Filter = AppResources.Properties.Resources.ScreenCapture + " (*.wltsc)|*.wltsc",
                FilterIndex = 1,
                Multiselect = true
            };
            var result = fileDialog.ShowDialog();
            // ShowDialog returns bool?; only an explicit true imports, so cancelling does nothing.
            if (result == true)
            {
                ViewModel.AddScreensFromFile(fileDialog.FileNames);
            }
        }

        private void AutoCompletetListView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(AutoCompletetListView.Visibility == Visibility.Visible)
                ViewModel.AutoFillAutoCompleteList();
        }

        private void AutoCompletetListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Return and Space accept the selection and are marked handled so the list does not
            // act on them too.
            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                ReturnAutoCompleteSelection();
                e.Handled = true;
            }
        }

        private void AutoCompletetListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ReturnAutoCompleteSelection();
            e.Handled = true;
        }

        private void Searching_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only the first loss of focus starts a delay loop; while one is pending, further
            // losses start none.
            if (!_shouldAutoCompleteClose)
            {
                _shouldAutoCompleteClose = true;
                DelayAutoCompleteClose();
            }
        }
        private void Searching_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_shouldAutoCompleteClose)
            {
                _shouldAutoCompleteClose = false;
            }
        }
        private void RemoveDuplicatesButton_Click(object sender, RoutedEventArgs e)
        {
            List<IScreenData> duplicateScreensData;
            // The wait cursor covers only the duplicate search and ends before any message box
            // appears.
            using (new WaitCursor())
            {
                duplicateScreensData = ViewModel.GetDuplicateScreens();
            }
            var screenDuplicatesCount = duplicateScreensData.Count;
            // An empty result only informs; otherwise removal needs an explicit Yes.
            if (!duplicateScreensData.Any())
            {
                MessageBox.Show(AppResources.Properties.Resources.NoDuplicateScreensFound, AppResources.Properties.Resources.Info, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (PromptUserForDeletingScreens(screenDuplicatesCount) == MessageBoxResult.Yes)
            {
                ViewModel.RemoveDuplicateScreens(duplicateScreensData);
            }
        }

        private void CaptureNow_OnClick(object sender, RoutedEventArgs e)
        {
            RapidCaptureStarted?.Invoke();
        }

        private void ReturnAutoCompleteSelection()
        {
            var selectedItem = AutoCompletetListView.SelectedItem as AutoCompleteItem;
            if (selectedItem == null)
                return;
            // Example: with text "abc de" and the term "de" at position 4, two characters are
            // removed to leave "abc ", and the selected name is formatted in at index 4.
            var position = ViewModel.CurrentSearchTerm.Position;
            var query = new StringBuilder(ViewModel.SearchText);
            InsertSelectedName(selectedItem, query, position);
            SearchBox.Text = query.ToString();
            // Reset the term so the next keystroke starts a new partial term.
            ViewModel.CurrentSearchTerm = PartialSearchTerm.Empty;
            SearchBox.Focus();
            SetKeyboardFocus();
            SearchBox.CaretIndex = SearchBox.Text.Length;
        }

        private void InsertSelectedName(AutoCompleteItem selectedItem, StringBuilder aStringBuilder, int position)
        {
            // A position at or past the end removes and inserts nothing, so the text is written
            // back unchanged.
            if (aStringBuilder.Length <= position)
                return;
            aStringBuilder.Remove(position, ViewModel.CurrentSearchTerm.SearchTerm.Length);
            SearchCommand.FormatAutoCompleteSelection(position, aStringBuilder, selectedItem.Name, selectedItem.IsTag);
        }

        /// <summary>
        /// Checks the flag before each wait and stops once DelayTimeWanted milliseconds have passed
        /// since the start. The first pass waits the full 1000; if only 995 have elapsed
        /// afterwards, the next pass waits the remaining 5.
        /// </summary>
        private async void DelayAutoCompleteClose()
        {
            lastSearchingFocusedTime = DateTime.Now;
            var timeSinceLastFocus = 0;
            do {
                if (!_shouldAutoCompleteClose)
                    return;
                var delayTime = DelayTimeWanted - timeSinceLastFocus;
                if (delayTime < 0)
                    delayTime = 1;
                await Task.Delay(delayTime);
                timeSinceLastFocus = (int)(DateTime.Now - lastSearchingFocusedTime).TotalMilliseconds;
            } while (timeSinceLastFocus < DelayTimeWanted);

            // Closes only if focus did not return during the wait, then validates and clears the
            // unfinished term.
            if (_shouldAutoCompleteClose)
            {
                _shouldAutoCompleteClose = false;
                ViewModel.ValidateUnfinishedTerm();
                ViewModel.CurrentSearchTerm = PartialSearchTerm.Empty;
            }
        }

        private MessageBoxResult PromptUserForDeletingScreens(int screenDuplicatesCount)
        {
            // The duplicate count fills the prompt's placeholder, and No is the default button, so
            // pressing Enter declines.
            return MessageBox.Show(string.Format(AppResources.Properties.Resources.DoYouWantToRemoveDuplicateScreens, screenDuplicatesCount), AppResources.Properties.Resources.Confirm, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
        }

        public void OnCanStartRapidScreenCaptureChanged(bool value)
        {
            (DataContext as ScreensListViewModel).CanStartRapidScreenCaptureNow = value;
        }

        private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If this change left nothing selected, the first removed item is added back so one
            // screen stays selected.
            if (ScreenListView.SelectedItems.Count == 0)
            {
                ScreenListView.SelectedItems.Add(e.RemovedItems[0]);
            }

            if (ScreenListView.SelectedItems.Count > 1)
            {
                var addedItems = (sender as ListView)?.SelectedItems;
                ViewModel.AreMultipleItemsSelected = true;
                // Each selected item is cast with as, so any item that is not a ScreenListInfo
                // appears as null in the list.
                var selectedItems = addedItems.Cast<object>().Select(addedItem => addedItem as ScreenListInfo).ToList();
                ProjectManager.Instance.MultipleScreensSelected(true);
                ProjectManager.Instance.UpdateSelectedScreens(selectedItems);
            }
            else
            {
                ProjectManager.Instance.MultipleScreensSelected(false);
                ViewModel.AreMultipleItemsSelected = false;
            }
        }

        private void TagsListBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A in the tags list box drops keyboard focus and selects every screen; the event
            // is not marked handled.
            if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                Keyboard.ClearFocus();
                ScreenListView.SelectAll();
            }
        }
    }
}
