using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Dorvoza.Keyboard;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The keyboard editor's model of one keyboard set (keyboards.xml): its layouts by name, its
    /// styles, the layout being edited and the key selected in it.
    /// Setting Set fills LayoutNames (Set.Layouts' names, in order, so LayoutNames[i] names
    /// Set.Layouts[i]) and Styles, and selects the first layout. LayoutPosition indexes
    /// Set.Layouts; setting it (again) builds SelectedLayout afresh from that layout.
    /// Styles mirrors Set.Styles: adding a StyleViewModel adds its KeyboardStyle to the set,
    /// removing one removes it, and a style already in Styles is not added twice.
    /// Edits made through the view models set Modified; KeyboardManager.MarkSavedState clears it.
    /// </summary>
    public class KeyboardViewModel : ViewModelBase
    {
        private KeyboardSet _set;
        private int _layoutPosition = -1;
        private LayoutViewModel _selectedLayout;
        private ButtonViewModel _selectedButton;
        private string _editMode = ButtonViewModel.EditModeNormal;
        private bool _modified;
        private bool _loadingSet;
        private readonly StyleViewModel _editorEntry;

        public KeyboardViewModel()
        {
            LayoutNames = new ObservableCollection<string>();
            Styles = new StyleCollection();
            StyleChoices = new ObservableCollection<StyleViewModel>();
            _editorEntry = StyleViewModel.CreateEditorEntry(AppResources.Properties.Resources.StyleEditor);
            StyleChoices.Add(_editorEntry);
            Styles.CollectionChanged += Styles_CollectionChanged;
        }

        /// <summary>
        /// The keyboard set being edited (null until one is given).
        /// </summary>
        public KeyboardSet Set
        {
            get { return _set; }
            set
            {
                _set = value;
                if (_set != null)
                {
                    if (_set.Layouts == null)
                    {
                        _set.Layouts = new List<KeyboardLayout>();
                    }
                    if (_set.Styles == null)
                    {
                        _set.Styles = new List<KeyboardStyle>();
                    }
                }

                _loadingSet = true;
                try
                {
                    LayoutNames.Clear();
                    Styles.Clear();
                    if (_set != null)
                    {
                        foreach (KeyboardLayout layout in _set.Layouts)
                        {
                            LayoutNames.Add(layout?.Name);
                        }
                        foreach (KeyboardStyle style in _set.Styles)
                        {
                            if (style != null)
                            {
                                Styles.Add(new StyleViewModel(this, style));
                            }
                        }
                    }
                }
                finally
                {
                    _loadingSet = false;
                }

                OnPropertyChanged();
                LayoutPosition = (_set != null && _set.Layouts.Count > 0) ? 0 : -1;
            }
        }

        /// <summary>
        /// Names of the set's layouts, in the set's order.
        /// </summary>
        public ObservableCollection<string> LayoutNames { get; }

        /// <summary>
        /// Index in Set.Layouts of the layout being edited; -1 (or any index outside the set)
        /// means none, and SelectedLayout is then null. Setting it also clears SelectedButton.
        /// </summary>
        public int LayoutPosition
        {
            get { return _layoutPosition; }
            set
            {
                _layoutPosition = value;
                List<KeyboardLayout> layouts = _set?.Layouts;
                _selectedLayout = (layouts != null && value >= 0 && value < layouts.Count && layouts[value] != null)
                    ? new LayoutViewModel(this, layouts[value], false)
                    : null;
                _selectedButton = null;
                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectedLayout));
                OnPropertyChanged(nameof(SelectedButton));
            }
        }

        /// <summary>
        /// The layout at LayoutPosition, or null.
        /// </summary>
        public LayoutViewModel SelectedLayout
        {
            get { return _selectedLayout; }
        }

        /// <summary>
        /// The key selected in the editor (KeyDetailControl edits it).
        /// </summary>
        public ButtonViewModel SelectedButton
        {
            get { return _selectedButton; }
            set
            {
                _selectedButton = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// "normal", "shift" or "*longpress*" (null means "normal"). Setting it switches every
        /// button of SelectedLayout to that mode.
        /// </summary>
        public string EditMode
        {
            get { return _editMode; }
            set
            {
                _editMode = string.IsNullOrEmpty(value) ? ButtonViewModel.EditModeNormal : value;
                if (_selectedLayout != null)
                {
                    foreach (ButtonViewModel button in _selectedLayout.Buttons)
                    {
                        button.EditMode = _editMode;
                    }
                }
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True once the keyboard was edited since it was last marked saved.
        /// </summary>
        public bool Modified
        {
            get { return _modified; }
            set
            {
                if (_modified != value)
                {
                    _modified = value;
                    OnPropertyChanged();
                }
            }
        }

        #region Styles

        /// <summary>
        /// The set's styles (see the class summary).
        /// </summary>
        public ObservableCollection<StyleViewModel> Styles { get; }

        /// <summary>
        /// Items of the style combo boxes: Styles followed by the "Style Editor" entry
        /// (StyleViewModel.IsEditor), which opens the style dialog when picked.
        /// </summary>
        public ObservableCollection<StyleViewModel> StyleChoices { get; }

        /// <summary>
        /// Adds a style with this name (white text on black keys, red when pressed, normal
        /// weight, no feedback) to the set and to Styles, and returns it. A missing Set is created
        /// first. The caller checks the name (StyleDialog refuses blank and duplicate names).
        /// </summary>
        public StyleViewModel CreateNewStyle(string name)
        {
            if (_set == null)
            {
                Set = new KeyboardSet();
            }
            KeyboardStyle style = new KeyboardStyle
            {
                Name = name,
                TextColor = "ffffff",
                KeyColor = "000000",
                PressColor = "ff0000",
                FontWeight = StyleViewModel.FontWeightNormal,
                Feedback = "none",
                Bloom = false
            };
            StyleViewModel styleModel = new StyleViewModel(this, style);
            Styles.Add(styleModel);
            return styleModel;
        }

        /// <summary>
        /// The style with exactly this name, or null.
        /// </summary>
        public StyleViewModel GetStyle(string name)
        {
            if (name == null)
            {
                return null;
            }
            return Styles.FirstOrDefault(s => name.Equals(s.Name));
        }

        /// <summary>
        /// Removes the style at this index of Styles from Styles and from the set; an index
        /// outside Styles does nothing. Keys that named the style keep the name.
        /// </summary>
        public void DeleteStyle(int index)
        {
            if (index >= 0 && index < Styles.Count)
            {
                Styles.RemoveAt(index);
            }
        }

        /// <summary>
        /// Whether Styles holds a style with exactly this name.
        /// </summary>
        public bool ContainsStyleName(string name)
        {
            return GetStyle(name) != null;
        }

        /// <summary>
        /// For importing a style whose name is taken: finds a free name, "name_1", "name_2", ...,
        /// that is neither in Styles, nor in existingStyles, nor used by any key of layouts (a
        /// style that comes with them), and renames the style in layouts (the keys' Style and the
        /// layouts' DefaultStyle). The style itself is left to the caller. Returns the new name,
        /// or null when the name is blank or renaming fails.
        /// </summary>
        public string RenameStyle(string styleName, List<KeyboardLayout> layouts, List<KeyboardStyle> existingStyles)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                return null;
            }
            try
            {
                List<KeyboardLayout> importLayouts = layouts ?? new List<KeyboardLayout>();
                List<KeyboardKey> keys = importLayouts
                    .Where(l => l != null && l.Buttons != null)
                    .SelectMany(l => l.Buttons)
                    .Where(b => b != null && b.Keys != null)
                    .SelectMany(b => b.Keys)
                    .Where(k => k != null)
                    .ToList();

                string newName;
                int number = 0;
                do
                {
                    number++;
                    newName = styleName + "_" + number;
                }
                while (ContainsStyleName(newName) ||
                       (existingStyles != null && existingStyles.Any(s => s != null && newName.Equals(s.Name))) ||
                       keys.Any(k => newName.Equals(k.Style)));

                foreach (KeyboardKey key in keys)
                {
                    if (styleName.Equals(key.Style))
                    {
                        key.Style = newName;
                    }
                }
                foreach (KeyboardLayout layout in importLayouts)
                {
                    if (layout != null && styleName.Equals(layout.DefaultStyle))
                    {
                        layout.DefaultStyle = newName;
                    }
                }
                return newName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps Set.Styles and StyleChoices in step with Styles.
        /// </summary>
        private void Styles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_loadingSet && _set != null)
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    _set.Styles.Clear();
                    _set.Styles.AddRange(Styles.Select(s => s.Style));
                }
                else
                {
                    if (e.OldItems != null && e.Action != NotifyCollectionChangedAction.Move)
                    {
                        foreach (StyleViewModel style in e.OldItems)
                        {
                            _set.Styles.Remove(style.Style);
                        }
                    }
                    if (e.NewItems != null && e.Action != NotifyCollectionChangedAction.Move)
                    {
                        foreach (StyleViewModel style in e.NewItems)
                        {
                            if (!_set.Styles.Contains(style.Style))
                            {
                                _set.Styles.Add(style.Style);
                            }
                        }
                    }
                }
                if (e.Action != NotifyCollectionChangedAction.Move)
                {
                    Modified = true;
                }
            }

            // StyleChoices is Styles plus the editor entry at the end, so the indices match.
            // It is changed item by item, so a combo box keeps its selection when another style
            // comes or goes.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        StyleChoices.Insert(e.NewStartingIndex + i, (StyleViewModel)e.NewItems[i]);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (StyleViewModel style in e.OldItems)
                    {
                        StyleChoices.Remove(style);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    StyleChoices[e.NewStartingIndex] = (StyleViewModel)e.NewItems[0];
                    break;
                case NotifyCollectionChangedAction.Move:
                    StyleChoices.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                default:
                    StyleChoices.Clear();
                    foreach (StyleViewModel style in Styles)
                    {
                        StyleChoices.Add(style);
                    }
                    StyleChoices.Add(_editorEntry);
                    break;
            }
        }

        /// <summary>
        /// An ObservableCollection that skips null and a style it already holds, so
        /// "Styles.Add(CreateNewStyle(name))" (KeyboardManager.MergeXmlFiles) keeps one entry.
        /// </summary>
        private sealed class StyleCollection : ObservableCollection<StyleViewModel>
        {
            protected override void InsertItem(int index, StyleViewModel item)
            {
                if (item == null || Contains(item))
                {
                    return;
                }
                base.InsertItem(index, item);
            }

            protected override void SetItem(int index, StyleViewModel item)
            {
                if (item == null || (Contains(item) && !ReferenceEquals(this[index], item)))
                {
                    return;
                }
                base.SetItem(index, item);
            }
        }

        #endregion
    }
}
