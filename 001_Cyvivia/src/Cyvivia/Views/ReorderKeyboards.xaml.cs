/*
 * Lets the user reorder keyboard names by dragging list items onto each other. The view model
 * holds a LinkedList of KeyboardListItem controls. Pressing the mouse on an item packs its node
 * and its neighbours into a DataObject and starts a move drag. Dropping on another item relinks
 * the dragged node before or after the target, then asks the view model to rebuild its observable
 * list. OK passes the view model's string list to the ReorderedList callback and closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for reorderkeyboards.xaml
    /// </summary>
    public partial class ReorderKeyboards : Window
    {
        /// <summary>
        /// Must be assigned by the caller before OK is clicked, because OK_Click invokes it
        /// directly.
        /// </summary>
        public Action<List<string>> ReorderedList;
        private ReorderKeyboardsViewModel _reorderKeyboardsViewModel;

        public ReorderKeyboards(System.Collections.ObjectModel.ObservableCollection<string> keyboardNames)
        {
            InitializeComponent();
            _reorderKeyboardsViewModel = new ReorderKeyboardsViewModel();
            DataContext = _reorderKeyboardsViewModel;
            _reorderKeyboardsViewModel.setList(keyboardNames);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            ReorderedList(_reorderKeyboardsViewModel.KeyboardStringList);
            this.Close();
        }
    }

    public class KeyboardListItem : Grid
    {
        private Label _label;
        private LinkedList<KeyboardListItem> _keyboardList;
        private ReorderKeyboardsViewModel m;
        public KeyboardListItem(ReorderKeyboardsViewModel _m)
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler(KeyboardListItem_MouseLeftButtonDown);
            AllowDrop = true;
            this.Drop += new DragEventHandler(KeyboardListItem_Drop);
            m = _m;
            // Shares the view model's LinkedList, so relinking nodes here changes the order the
            // view model reports.
            _keyboardList = m.KeyboardList;
            _label = new Label();
            this.Children.Add(_label);
        }

        void KeyboardListItem_Drop(object sender, DragEventArgs e)
        {
            // These keys match the ones set in the mouse-down handler. prevNode and nextNode are
            // optional because the first and last items have no neighbour on one side.
            if (e.Data.GetDataPresent("label") && e.Data.GetDataPresent("currentNode"))
            {
                var sourceLabel = e.Data.GetData("label");
                object prevNodeBefore = null;
                if (e.Data.GetDataPresent("prevNode"))
                {
                    prevNodeBefore = e.Data.GetData("prevNode");
                }
                object nextNodeBefore = null;
                if (e.Data.GetDataPresent("nextNode"))
                {
                    nextNodeBefore = e.Data.GetData("nextNode");
                }
                LinkedListNode<KeyboardListItem> current = e.Data.GetData("currentNode") as LinkedListNode<KeyboardListItem>;
                LinkedListNode<KeyboardListItem> newPosition = m.FindNode(this);

                // If the target comes before the dragged node, the node is inserted before the
                // target; otherwise it goes after it. With A B C D, dropping D on B gives A D B C,
                // and dropping A on C gives B C A D.
                bool goingUp = m.NodeComesBefore(newPosition, current);
                if (newPosition != null && current != null && newPosition != current)
                {
                    try
                    {
                        if (goingUp)
                        {
                            _keyboardList.Remove(current);
                            _keyboardList.AddBefore(newPosition, current);
                        }
                        else
                        {
                            _keyboardList.Remove(current);
                            _keyboardList.AddAfter(newPosition, current);
                        }
                    }
                    catch
                    {
                        // If the relink throws, the removed node is added back next to the
                        // neighbour recorded when the drag started.
                        if (goingUp)
                        {
                            LinkedListNode<KeyboardListItem> prevNodeCast = prevNodeBefore as LinkedListNode<KeyboardListItem>;
                            _keyboardList.AddAfter(prevNodeCast, current);
                        }
                        else
                        {
                            LinkedListNode<KeyboardListItem> nextNodeCast = nextNodeBefore as LinkedListNode<KeyboardListItem>;
                            _keyboardList.AddBefore(nextNodeCast, current);
                        }
                    }
                }
                // Runs after every drop that carries the expected data, even when the node did not
                // move.
                m.UpdateObservableList();
            }
        }

        public string Content
        {
            get
            {
                return _label.Content.ToString();
            }
            set
            {
                _label.Content = value;
            }
        }

        void KeyboardListItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            DataObject dragData = new DataObject();

            LinkedListNode<KeyboardListItem> prevNode = null;
            LinkedListNode<KeyboardListItem> current = null;
            LinkedListNode<KeyboardListItem> nextNode = null;

            // The view model finds the nodes by the item's label text.
            m.setCurrentAndPrevNode(((KeyboardListItem)sender).Content, out current, out prevNode, out nextNode);
            if (_label != null && current != null)
            {
                dragData.SetData("label", _label);
                // Data is only added when a current node was found; otherwise the drag carries an
                // empty DataObject and drops ignore it.
                if (current != null) { dragData.SetData("currentNode", current); }
                if (prevNode != null) { dragData.SetData("prevNode", prevNode); }
                if (nextNode != null) { dragData.SetData("nextNode", nextNode); }
            }
            DataContext = dragData;
            // DoDragDrop blocks until the drop finishes or is cancelled, so the target's Drop
            // handler runs within this call.
            DragDrop.DoDragDrop(this, DataContext, DragDropEffects.Move);
        }
    }
}
