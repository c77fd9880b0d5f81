/*
 * Edits a keyboard's styles in a dialog whose data context is a StyleDialogViewModel filled from
 * the given keyboard view model. The colour handlers open a modal ColorPicker on the selected
 * style. Adding and removing styles go through the keyboard view model. The new name comes from a
 * StyleNameDialog through a callback that stores it in a field before the checks run.
 */
using Cyvivia.ViewModels;
using AppResources.Properties;
using System;
using System.Windows;
using System.Windows.Input;

namespace Cyvivia.Views
{
    using Resources = AppResources.Properties.Resources;

    public partial class StyleDialog : Window
    {
        /// <summary>
        /// Receives the style creation and deletion requests made from this dialog.
        /// </summary>
        private KeyboardViewModel _keyboardModel;
        private StyleDialogViewModel _styleDialogViewModel;
        /// <summary>
        /// Name last passed back by StyleNameDialog; null until a name has been submitted.
        /// </summary>
        private String _newStyleName;


        public StyleDialog(KeyboardViewModel k)
        {
            InitializeComponent();
            _keyboardModel = k;
            _styleDialogViewModel = new StyleDialogViewModel();
            _styleDialogViewModel.InitialKeyboarStyle(k);
            DataContext = _styleDialogViewModel;
        }

        private void TextColor_MouseDown(Object sender, MouseButtonEventArgs e)
        {
            ColorPicker popUp = new ColorPicker();
            // Seeds the picker with the current colour; the style changes only when the picker
            // returns true, so cancelling leaves it as it was.
            popUp.TheColor = _styleDialogViewModel.Selected.TextColor;
            if (popUp.ShowDialog() == true)
            {
                _styleDialogViewModel.Selected.TextColor = popUp.TheColor;
            }

        }

        private void KeyColor_MouseDown(Object sender, MouseButtonEventArgs e)
        {
            ColorPicker popUp = new ColorPicker();
            popUp.TheColor = _styleDialogViewModel.Selected.KeyColor;
            if (popUp.ShowDialog() == true)
            {
                _styleDialogViewModel.Selected.KeyColor = popUp.TheColor;
            }
        }

        private void PressColor_MouseDown(Object sender, MouseButtonEventArgs e)
        {
            ColorPicker popUp = new ColorPicker();
            popUp.TheColor = _styleDialogViewModel.Selected.PressColor;
            if (popUp.ShowDialog() == true)
            {
                _styleDialogViewModel.Selected.PressColor = popUp.TheColor;
            }
        }

        private void AddNewStyle_MouseDown(Object sender, MouseButtonEventArgs e)
        {
            // Adding is offered only when at least one style is already listed.
            if (_styleDialogViewModel.Styles.Count > 0) {
                StyleNameDialog dialog = new StyleNameDialog();
                // The dialog is modal, so the callback has stored the name by the time ShowDialog
                // returns.
                dialog.StyleName += NewStyleNameReceived;
                dialog.ShowDialog();

                //Null check just in case the popup window fails to input text for name.
                if (_newStyleName != null)
                {
                    // A name equal to the localized Normal text is refused with the duplicate-name
                    // message.
                    if (_newStyleName.Equals(AppResources.Properties.Resources.Normal)) //requirement document states user cannot create a style named Normal
                    {
                        String title = AppResources.Properties.Resources.DuplicateName;
                        MessageBox.Show(this, title, AppResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // Trim also rejects names made only of whitespace, such as "   ".
                    if (_newStyleName.Equals("") || _newStyleName.Trim().Equals(""))
                    {
                        String title = AppResources.Properties.Resources.BlankName;
                        MessageBox.Show(this, title, AppResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    foreach (StyleViewModel style in _styleDialogViewModel.Styles)
                    {
                        // Equals is case-sensitive, so "Bold" and "bold" count as different names.
                        if (style.Name.Equals(_newStyleName)) //requirement document states user cannot create a style with a duplicate name
                        {
                            String title = AppResources.Properties.Resources.DuplicateName;
                            MessageBox.Show(this, title, AppResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    // The new style is selected right after it is created.
                    StyleViewModel viewStyle = _keyboardModel.CreateNewStyle(_newStyleName);
                    _styleDialogViewModel.Selected = viewStyle;
                }
            }
        }

        public void NewStyleNameReceived(String NewName)
        {
            _newStyleName = NewName;
        }

        private void RemoveStyle_MouseDown(Object sender, MouseButtonEventArgs e)
        {
            int selectedIndex = StyleListBox.SelectedIndex;
            // Index 0 is never removed, and -1 (no selection) is skipped; removing index 3, for
            // example, then selects index 2.
            if(selectedIndex > 0) {
                _keyboardModel.DeleteStyle(selectedIndex);
                StyleListBox.SelectedIndex = selectedIndex-1;
            }
        }
    }
}
