using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvivia.Views;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The reorder keyboards dialog: one draggable KeyboardListItem per keyboard name, kept in a
    /// linked list that the items reorder when one is dropped on another. KeyboardItems shows the
    /// list's order (the dialog's list box shows it) and KeyboardStringList gives the names in
    /// that order.
    /// </summary>
    public class ReorderKeyboardsViewModel : ViewModelBase
    {
        public ReorderKeyboardsViewModel()
        {
            KeyboardList = new LinkedList<KeyboardListItem>();
            KeyboardItems = new ObservableCollection<KeyboardListItem>();
        }

        /// <summary>
        /// The items in their current order; the items move their nodes here on a drop.
        /// </summary>
        public LinkedList<KeyboardListItem> KeyboardList { get; }

        /// <summary>
        /// The items in KeyboardList's order, for the list box (UpdateObservableList brings it in
        /// step).
        /// </summary>
        public ObservableCollection<KeyboardListItem> KeyboardItems { get; }

        /// <summary>
        /// The keyboard names in KeyboardList's order.
        /// </summary>
        public List<string> KeyboardStringList
        {
            get { return KeyboardList.Select(item => item.Content).ToList(); }
        }

        /// <summary>
        /// Makes one item per name, in the given order, replacing any earlier list.
        /// </summary>
        public void setList(ObservableCollection<string> keyboardNames)
        {
            KeyboardList.Clear();
            if (keyboardNames != null)
            {
                foreach (string name in keyboardNames)
                {
                    KeyboardListItem item = new KeyboardListItem(this);
                    item.Content = name ?? string.Empty;
                    KeyboardList.AddLast(item);
                }
            }
            UpdateObservableList();
        }

        /// <summary>
        /// The node holding this item, or null.
        /// </summary>
        public LinkedListNode<KeyboardListItem> FindNode(KeyboardListItem item)
        {
            return item == null ? null : KeyboardList.Find(item);
        }

        /// <summary>
        /// Whether node comes before other in KeyboardList (false if either is null or not in the
        /// list, or they are the same node).
        /// </summary>
        public bool NodeComesBefore(LinkedListNode<KeyboardListItem> node, LinkedListNode<KeyboardListItem> other)
        {
            if (node == null || other == null || node == other ||
                node.List != KeyboardList || other.List != KeyboardList)
            {
                return false;
            }
            for (LinkedListNode<KeyboardListItem> next = node.Next; next != null; next = next.Next)
            {
                if (next == other)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Brings KeyboardItems into KeyboardList's order. Items are moved, not removed and added
        /// again, so the list box keeps their containers.
        /// </summary>
        public void UpdateObservableList()
        {
            List<KeyboardListItem> ordered = KeyboardList.ToList();
            for (int i = KeyboardItems.Count - 1; i >= 0; i--)
            {
                if (!ordered.Contains(KeyboardItems[i]))
                {
                    KeyboardItems.RemoveAt(i);
                }
            }
            for (int i = 0; i < ordered.Count; i++)
            {
                int index = KeyboardItems.IndexOf(ordered[i]);
                if (index < 0)
                {
                    KeyboardItems.Insert(i, ordered[i]);
                }
                else if (index != i)
                {
                    KeyboardItems.Move(index, i);
                }
            }
            OnPropertyChanged(nameof(KeyboardStringList));
        }

        /// <summary>
        /// Finds the first item showing this name and gives its node and the nodes before and
        /// after it (null where there is none; all null if no item shows the name).
        /// </summary>
        public void setCurrentAndPrevNode(string content,
            out LinkedListNode<KeyboardListItem> current,
            out LinkedListNode<KeyboardListItem> prevNode,
            out LinkedListNode<KeyboardListItem> nextNode)
        {
            current = null;
            for (LinkedListNode<KeyboardListItem> node = KeyboardList.First; node != null; node = node.Next)
            {
                if (node.Value.Content == content)
                {
                    current = node;
                    break;
                }
            }
            prevNode = current?.Previous;
            nextNode = current?.Next;
        }
    }
}
