using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvivia.Classes;
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using Dorvoza.Keyboard;

namespace Cyvivia.Views
{
    /// <summary>
    /// The project's keyboard editor: the list of the project's keyboards (layouts), the preview
    /// of the selected one, the key pool to drag keys from, and the layout and key settings.
    /// It edits the KeyboardViewModel held by the project's KeyboardManager, so edits survive
    /// switching panels and are saved with the project.
    /// </summary>
    public partial class KeyboardEditorView : UserControl
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("velocity.console.KeyboardEditorView");

        /// <summary>
        /// When set, dropping a letter on a key also fills the key's shift state with the capital
        /// (KeyControl reads it). Kept in the keyboard editor's saved data.
        /// </summary>
        public static bool _addShiftedState;

        private static readonly string SavedDataPath = Path.Combine(KeyboardManager.AppKeyboardLibraryPath, "KeyboardEditorSavedData.txt");

        private readonly KeyboardManager _keyboardManager;
        private readonly KeyboardViewModel _keyboardModel;
        private readonly KeyboardViewModel _keypoolModel;
        private readonly Dictionary<string, LayoutViewModel> _keyPools;
        private readonly KeyboardPreviewControl _preview;
        private readonly KeyDetailControl _keyDetail;
        private LayoutViewModel _watchedLayout;
        private ButtonViewModel _watchedButton;

        public KeyboardEditorView()
        {
            InitializeComponent();

            // The project's keyboards get a view model the first time the editor opens; a project
            // without a keyboards.xml starts from the built-in starter set.
            _keyboardManager = ProjectManager.Instance.GetKeyboardManager();
            if (_keyboardManager.KeyboardViewModel == null)
            {
                if (_keyboardManager.LoadedKeyboardSet != null)
                {
                    _keyboardManager.UpdateKeyboardViewModel(new KeyboardViewModel { Set = _keyboardManager.LoadedKeyboardSet });
                }
                else
                {
                    _keyboardManager.AssignKeyboardViewModel();
                    _keyboardManager.LoadedKeyboardSet = _keyboardManager.KeyboardViewModel.Set;
                }
            }
            _keyboardModel = _keyboardManager.KeyboardViewModel;
            DataContext = _keyboardModel;

            _keypoolModel = new KeyboardViewModel();
            try
            {
                _keypoolModel.Set = KeyboardSet.Load(Path.Combine(KeyboardManager.AppKeyboardLibraryPath, KeyboardManager.KEYPOOL_LIBRARY_XML));
            }
            catch (Exception ex)
            {
                log.Error("Loading the key pool failed: " + ex.Message, ex);
            }
            if (_keypoolModel.Set == null)
            {
                _keypoolModel.Set = new KeyboardSet(KeyboardSet.Current_Version);
            }
            _keyPools = _keyboardManager.LoadKeyPool(_keypoolModel);
            KeyPoolComboBox.ItemsSource = _keyPools.Keys;

            _preview = new KeyboardPreviewControl(_keyboardModel);
            PreviewPanel.Content = _preview;

            KeyboardSettingControl settings = new KeyboardSettingControl(_keyboardModel);
            settings.SetKeyboardBackgroundHandler += SetKeyboardBackground;
            SettingPanel.Content = settings;

            _keyDetail = new KeyDetailControl(_keyboardModel, _keypoolModel);
            _keyDetail.SaveKey_Button.IsEnabled = false;
            KeyDetailPanel.Content = _keyDetail;

            _addShiftedState = _keyboardManager.getShiftState(SavedDataPath);
            AddShiftedStateCheckBox.IsChecked = _addShiftedState;
        }

        #region Loaded / Unloaded

        /// <summary>
        /// The view model outlives this view, so its events are followed only while the view is
        /// loaded.
        /// </summary>
        private void KeyboardEditorView_Loaded(object sender, RoutedEventArgs e)
        {
            _keyboardModel.PropertyChanged += KeyboardModel_PropertyChanged;
            WatchLayout();
            WatchButton();
            DrawPreview();
        }

        private void KeyboardEditorView_Unloaded(object sender, RoutedEventArgs e)
        {
            _keyboardModel.PropertyChanged -= KeyboardModel_PropertyChanged;
            Unwatch();
        }

        #endregion

        #region Preview

        /// <summary>
        /// A new layout is drawn afresh; the key colours are drawn once, so the preview is redrawn
        /// when the layout's background or default style or the selected key's style changes.
        /// Any edit marks the project changed.
        /// </summary>
        private void KeyboardModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(KeyboardViewModel.SelectedLayout):
                    WatchLayout();
                    DrawPreview();
                    break;
                case nameof(KeyboardViewModel.SelectedButton):
                    WatchButton();
                    break;
                case nameof(KeyboardViewModel.Modified):
                    if (_keyboardModel.Modified)
                    {
                        ProjectManager.Instance.ProjectChanged = true;
                    }
                    break;
            }
        }

        private void Watched_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LayoutViewModel.Background) ||
                e.PropertyName == nameof(LayoutViewModel.DefaultStyle) ||
                e.PropertyName == nameof(ButtonViewModel.Style))
            {
                DrawPreview();
            }
        }

        private void WatchLayout()
        {
            if (_watchedLayout != null)
            {
                _watchedLayout.PropertyChanged -= Watched_PropertyChanged;
            }
            _watchedLayout = _keyboardModel.SelectedLayout;
            if (_watchedLayout != null)
            {
                _watchedLayout.PropertyChanged += Watched_PropertyChanged;
            }
        }

        private void WatchButton()
        {
            if (_watchedButton != null)
            {
                _watchedButton.PropertyChanged -= Watched_PropertyChanged;
            }
            _watchedButton = _keyboardModel.SelectedButton;
            if (_watchedButton != null)
            {
                _watchedButton.PropertyChanged += Watched_PropertyChanged;
            }
        }

        private void Unwatch()
        {
            if (_watchedLayout != null)
            {
                _watchedLayout.PropertyChanged -= Watched_PropertyChanged;
                _watchedLayout = null;
            }
            if (_watchedButton != null)
            {
                _watchedButton.PropertyChanged -= Watched_PropertyChanged;
                _watchedButton = null;
            }
        }

        /// <summary>
        /// Draws the selected layout in both orientations of the preview (or clears them).
        /// </summary>
        private void DrawPreview()
        {
            _preview.Portrait.Children.Clear();
            _preview.Landscape.Children.Clear();
            _preview.Portrait.Background = null;
            _preview.Landscape.Background = null;
            if (_keyboardModel.SelectedLayout != null)
            {
                _keyboardModel.SelectedLayout.DrawKeyboard(_preview.Portrait);
                _keyboardModel.SelectedLayout.DrawKeyboard(_preview.Landscape);
            }
        }

        /// <summary>
        /// A key clicked in the preview or the key pool becomes the key the detail panel edits;
        /// only a key pool key can be saved back to the key pool.
        /// </summary>
        private void SelectKey_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ButtonViewModel button = e.Parameter as ButtonViewModel;
            if (button == null)
            {
                return;
            }
            _keyboardModel.SelectedButton = button;
            _keyDetail.SaveKey_Button.IsEnabled = KeyPoolGrid.Children.Contains(e.OriginalSource as UIElement);
        }

        private void KeyPool_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KeyPoolGrid.Children.Clear();
            string name = KeyPoolComboBox.SelectedItem as string;
            if (name != null)
            {
                _keyPools[name].DrawKeyboard(KeyPoolGrid);
            }
        }

        #endregion

        #region Settings

        private void SetKeyboardBackground(object sender, EventArgs e)
        {
            LayoutViewModel layout = _keyboardModel.SelectedLayout;
            if (layout == null)
            {
                return;
            }
            ColorPicker picker = new ColorPicker { Owner = Window.GetWindow(this) };
            picker.TheColor = StyleViewModel.ParseColor(layout.Background, Colors.Black);
            if (picker.ShowDialog() == true)
            {
                layout.Background = StyleViewModel.ToHex(picker.TheColor);
            }
        }

        private void AddShiftedState_Click(object sender, RoutedEventArgs e)
        {
            _addShiftedState = AddShiftedStateCheckBox.IsChecked == true;
            try
            {
                _keyboardManager.setShiftState(SavedDataPath, _addShiftedState);
            }
            catch (Exception ex)
            {
                log.Error("Saving the shift state setting failed: " + ex.Message, ex);
            }
        }

        #endregion

        #region Keyboards

        /// <summary>
        /// Adds a keyboard of the keyboard library.
        /// </summary>
        private void NewKeyboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _keyboardManager.LoadNamesOfKeyboards(Path.Combine(KeyboardManager.AppKeyboardLibraryPath, KeyboardManager.KEYBOARD_LIBRARY_XML));
            }
            catch (Exception ex)
            {
                log.Error("Loading the keyboard library failed: " + ex.Message, ex);
                MessageBox.Show(ex.Message, AppResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            string selection = null;
            NewPreviewWindow window = new NewPreviewWindow(_keyboardManager.libraryKeyboardSet, _keyboardManager.LayoutNames);
            window.Owner = Window.GetWindow(this);
            window.Selection = name => selection = name;
            window.ShowDialog();

            if (selection != null)
            {
                KeyboardLayout layout = _keyboardManager.GetDeepCopyOfXml(selection);
                AddKeyboard(layout, UsedStyles(layout, _keyboardManager.libraryKeyboardSet.Styles));
            }
        }

        /// <summary>
        /// Adds a keyboard of another project, with the styles its keys use.
        /// </summary>
        private void ImportKeyboard_Click(object sender, RoutedEventArgs e)
        {
            KeyboardLayout layout = null;
            List<StyleViewModel> styles = null;
            ImportKeyboardFromDialog dialog = new ImportKeyboardFromDialog();
            dialog.Owner = Window.GetWindow(this);
            dialog.UserChoice = (name, chosenLayout, chosenStyles) =>
            {
                layout = chosenLayout;
                styles = chosenStyles;
            };
            dialog.ShowDialog();

            if (layout != null)
            {
                AddKeyboard(layout, styles.Select(s => s.Style));
            }
        }

        private void RenameKeyboard_Click(object sender, RoutedEventArgs e)
        {
            LayoutViewModel layout = _keyboardModel.SelectedLayout;
            if (layout == null)
            {
                return;
            }
            int position = _keyboardModel.LayoutPosition;
            RenameDialog dialog = new RenameDialog(ValidateKeyboardName);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                _keyboardManager.RenameKeyboard(layout.Name, dialog.RenameResult);
                // Renaming replaces the name in the list, which drops the list's selection.
                _keyboardModel.LayoutPosition = position;
                MarkChanged();
            }
        }

        private void DeleteKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (_keyboardModel.SelectedLayout == null)
            {
                return;
            }
            if (MessageBox.Show(AppResources.Properties.Resources.DoYouWantToDeleteThisKeyboard, AppResources.Properties.Resources.Confirm, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            int position = _keyboardModel.LayoutPosition;
            _keyboardModel.Set.Layouts.RemoveAt(position);
            RefreshKeyboards(Math.Min(position, _keyboardModel.Set.Layouts.Count - 1));
        }

        /// <summary>
        /// Puts the layouts in the order the dialog gives their names in; the selected layout
        /// stays selected.
        /// </summary>
        private void ReorderKeyboards_Click(object sender, RoutedEventArgs e)
        {
            List<string> order = null;
            ReorderKeyboards dialog = new ReorderKeyboards(_keyboardModel.LayoutNames);
            dialog.Owner = Window.GetWindow(this);
            dialog.ReorderedList = names => order = names;
            dialog.ShowDialog();

            if (order == null)
            {
                return;
            }
            KeyboardLayout selected = _keyboardModel.SelectedLayout?.Layout;
            List<KeyboardLayout> remaining = new List<KeyboardLayout>(_keyboardModel.Set.Layouts);
            List<KeyboardLayout> ordered = new List<KeyboardLayout>();
            foreach (string name in order)
            {
                KeyboardLayout layout = remaining.FirstOrDefault(l => l.Name == name);
                if (layout != null)
                {
                    remaining.Remove(layout);
                    ordered.Add(layout);
                }
            }
            ordered.AddRange(remaining);
            _keyboardModel.Set.Layouts = ordered;
            RefreshKeyboards(ordered.IndexOf(selected));
        }

        /// <summary>
        /// Opens the template editor on the selected layout. Save gives the layout the edited
        /// buttons; Save As New adds a copy of the layout with them under a new name.
        /// </summary>
        private void EditTemplate_Click(object sender, RoutedEventArgs e)
        {
            LayoutViewModel selected = _keyboardModel.SelectedLayout;
            if (selected == null || selected.Buttons.Count == 0)
            {
                return;
            }
            int position = _keyboardModel.LayoutPosition;
            EditTemplate editor = new EditTemplate(_keyboardModel);
            editor.Owner = Window.GetWindow(this);
            editor.SaveTemplate = (buttons, keyboardButtons) =>
            {
                _keyboardModel.Set.Layouts[position].keyboardLayoutButtons(keyboardButtons);
                _keyboardModel.LayoutPosition = position;
                MarkChanged();
            };
            editor.SaveTemplateAsNew = (buttons, keyboardButtons) =>
            {
                RenameDialog dialog = new RenameDialog(ValidateKeyboardName, RenameDialog.TitleType.NewKeyboard);
                dialog.Owner = editor;
                if (dialog.ShowDialog() == true)
                {
                    KeyboardLayout layout = new KeyboardLayout(_keyboardModel.Set.Layouts[position]);
                    layout.Name = dialog.RenameResult;
                    layout.keyboardLayoutButtons(keyboardButtons);
                    _keyboardModel.Set.Layouts.Add(layout);
                    RefreshKeyboards(_keyboardModel.Set.Layouts.Count - 1);
                }
            };
            editor.ShowDialog();
        }

        /// <summary>
        /// Adds the layout and the given styles the set lacks (by name; a style of the same name
        /// is kept as the set has it). A layout whose name is taken can be renamed, can replace
        /// the keyboard of that name, or is not added.
        /// </summary>
        private void AddKeyboard(KeyboardLayout layout, IEnumerable<KeyboardStyle> styles)
        {
            int position = _keyboardModel.LayoutNames.IndexOf(layout.Name);
            if (position >= 0)
            {
                string choice = "<Cancel>%%";
                ImportKeyboardDialog dialog = new ImportKeyboardDialog(ValidateKeyboardName);
                dialog.Owner = Window.GetWindow(this);
                dialog.UserClicked += s => choice = s;
                dialog.ShowDialog();

                if (choice.StartsWith("<Rename>%%"))
                {
                    layout.Name = choice.Substring("<Rename>%%".Length);
                    position = -1;
                }
                else if (choice.StartsWith("<Overwrite>%%"))
                {
                    _keyboardModel.Set.Layouts.RemoveAt(position);
                }
                else
                {
                    return;
                }
            }

            foreach (KeyboardStyle style in styles)
            {
                if (!_keyboardModel.Set.Styles.Any(s => s.Name == style.Name))
                {
                    _keyboardModel.Set.Styles.Add(new KeyboardStyle(style));
                }
            }
            if (position < 0)
            {
                position = _keyboardModel.Set.Layouts.Count;
            }
            _keyboardModel.Set.Layouts.Insert(position, layout);
            RefreshKeyboards(position);
        }

        /// <summary>
        /// The styles that the layout's keys or its default style name.
        /// </summary>
        private static IEnumerable<KeyboardStyle> UsedStyles(KeyboardLayout layout, IEnumerable<KeyboardStyle> styles)
        {
            HashSet<string> names = new HashSet<string>(layout.Buttons.SelectMany(b => b.Keys).Select(k => k.Style));
            names.Add(layout.DefaultStyle);
            return styles.Where(s => names.Contains(s.Name)).ToList();
        }

        /// <summary>
        /// After the set's layouts or styles were changed directly: the view model reads the set
        /// again, and the layout at this position is selected.
        /// </summary>
        private void RefreshKeyboards(int position)
        {
            _keyboardModel.Set = _keyboardModel.Set;
            _keyboardModel.LayoutPosition = position;
            MarkChanged();
        }

        private void MarkChanged()
        {
            _keyboardModel.Modified = true;
            ProjectManager.Instance.ProjectChanged = true;
        }

        /// <summary>
        /// A keyboard name must not be blank or the name of another keyboard of the set.
        /// </summary>
        private string ValidateKeyboardName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return AppResources.Properties.Resources.BlankName;
            }
            if (_keyboardModel.LayoutNames.Contains(name))
            {
                return AppResources.Properties.Resources.DuplicateName;
            }
            return null;
        }

        #endregion
    }
}
