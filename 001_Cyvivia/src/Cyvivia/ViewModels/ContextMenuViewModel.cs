using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Classes.JavaScript;
using Cyvivia.Resources.Controls;
using Dorvoza.ComponentModel;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Edits the context menu of the current screen and the global one, both taken from
    /// ScreenService, and shows their items in the menu of the converted screen's page.
    /// </summary>
    public class ContextMenuViewModel : ViewModelBase
    {
        private ContextMenu _menu;
        private ContextMenu _globalMenu;
        private int _selectIndex = -1;
        private ICommand _addCommand;

        /// <summary>
        /// The screen's items, then the global ones; the page numbers its items in this order.
        /// </summary>
        public ObservableCollection<ShortcutComponent> Items { get; } = new ObservableCollection<ShortcutComponent>();

        /// <summary>
        /// What the add list offers: a shortcut for each button of the current screen, with the
        /// button's text as its label and the key it sends.
        /// </summary>
        public ObservableCollection<ShortcutComponent> AddItems { get; } = new ObservableCollection<ShortcutComponent>();

        public int SelectIndex
        {
            get { return _selectIndex; }
            set
            {
                _selectIndex = value;
                if (SelectedItem != null)
                {
                    Api.ChangeContextMenuItemBorder(value);
                    Api.ScrollToContextMenuItem(value);
                }
                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ShortcutComponent SelectedItem
        {
            get { return _selectIndex >= 0 && _selectIndex < Items.Count ? Items[_selectIndex] : null; }
        }

        /// <summary>
        /// Adds the chosen item, a shortcut (copied) or a key name, to the global menu when the
        /// shortcut is global and to the screen's menu otherwise. Null is ignored.
        /// </summary>
        public ICommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add)); }
        }

        private static ContextMenuEditApi Api
        {
            get { return ConvertedScreen.Screen.ContextMenuApi; }
        }

        public void Update(ContextMenu menu, ContextMenu globalMenu)
        {
            _menu = menu;
            _globalMenu = globalMenu;
            Items.Clear();
            foreach (var contextMenu in new[] { menu, globalMenu })
            {
                contextMenu?.FindComponents<ShortcutComponent>(false).ForEach(Items.Add);
            }

            Api.RemoveAllItems();
            foreach (var item in Items)
            {
                Api.CreateContextMenuItem(item.Label, item.Key, item.IsHide);
            }
            SelectIndex = -1;

            AddItems.Clear();
            ScreenService.Service.CurrentScreenTemplate?.FindComponents<ButtonComponent>(true)
                .Where(b => !string.IsNullOrEmpty(b.OnClick))
                .ToList().ForEach(b => AddItems.Add(new ShortcutComponent { Key = b.OnClick, Label = b.Value }));
        }

        private void Add(object newItem)
        {
            var item = (newItem as ShortcutComponent)?.CopyComponent() as ShortcutComponent;
            if (item == null && newItem is string key)
            {
                item = new ShortcutComponent { Key = key, Label = key };
            }
            var menu = item != null && item.IsGlobal ? _globalMenu : _menu;
            if (item == null || menu == null)
            {
                return;
            }

            menu.SmartAdd(item);
            Update(_menu, _globalMenu);
            SelectIndex = Items.IndexOf(item);
            MenuEdited(menu);
        }

        /// <summary>
        /// Removes the selected item, if any, from its menu and from the page's menu.
        /// </summary>
        public void RemoveSelected()
        {
            var item = SelectedItem;
            if (item == null)
            {
                return;
            }
            var menu = new[] { _menu, _globalMenu }.First(m => m != null && m.Remove(item));
            Api.RemoveContextMenuItem(_selectIndex);
            Items.RemoveAt(_selectIndex);
            SelectIndex = -1;
            MenuEdited(menu);
        }

        private void MenuEdited(ContextMenu menu)
        {
            // A screen's menu belongs to its template, which is kept once it is edited.
            if (menu == _menu && ScreenService.Service.CurrentScreenTemplate != null)
            {
                ScreenService.Service.UpdateScreenTemplate(false);
            }
            else
            {
                ProjectManager.Instance.ProjectChanged = true;
            }
        }

        /// <summary>
        /// Closes the page's menu; the edits are already in the templates.
        /// </summary>
        public void Done()
        {
            Api.HideContextMenu();
            SelectIndex = -1;
        }
    }
}
