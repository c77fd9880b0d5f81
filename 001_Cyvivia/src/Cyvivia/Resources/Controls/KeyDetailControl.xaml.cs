/*
 * Edits the selected key of a keyboard layout, bound to the keyboard model. A style combo box has
 * an editor entry that opens the style dialog and then restores the entry chosen before the
 * drop-down opened. Importing a custom image copies a PNG into the app's image library and assigns
 * its file name to the selected button, according to the edit mode. Saving trims the keypool
 * layout names and writes the keypool set to the library XML file.
 */
using AppResources;
using Cyvivia.Classes;
using Cyvivia.ViewModels;
using Cyvivia.Views;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.IO;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for KeyDetailControl.xaml
    /// </summary>
    public partial class KeyDetailControl : UserControl
    {
        private KeyboardViewModel _keyboardModel;
        private KeyboardViewModel _keypoolModel;
        /// <summary>
        /// Recorded when the style drop-down opens, so picking the editor entry can be undone
        /// afterwards.
        /// </summary>
        private int prevExampleIndex;
        public Button SaveKey_Button
        {
            get { return saveKey_Button; }
            set { saveKey_Button = value; }
        }

        public KeyDetailControl(KeyboardViewModel keyboardModel, KeyboardViewModel keypoolModel)
        {
            this.InitializeComponent();            
            _keyboardModel = keyboardModel;
            _keypoolModel = keypoolModel;
            DataContext = _keyboardModel;
        }

        private void Styles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = sender as ComboBox;
            StyleViewModel styleVM = combo.SelectedValue as StyleViewModel;
            if (styleVM != null && styleVM.IsEditor) {
                ViewStyles();
                // Puts the combo back on the previous style so the editor entry never stays
                // selected.
                combo.SelectedIndex = prevExampleIndex;
            }
        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            prevExampleIndex = (sender as ComboBox).SelectedIndex;
        }

        private void ImportCustomImage_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = KeyboardManager.AppImageLibraryPath;
            ofd.DefaultExt = ".png";
            ofd.Filter = "PNG | *.png";
            if (ofd.ShowDialog() == true) {
                string selectedPath = ofd.FileName;
                string imageName = System.IO.Path.GetFileName(selectedPath);
                // A file picked from inside the library folder is used in place, without copying.
                if (!selectedPath.Equals(Path.Combine(KeyboardManager.AppImageLibraryPath, imageName)))
                {
                    try
                    {
                        // Overwrite is off, so an existing file with the same name throws. Every
                        // exception here shows the "file already exists" message and returns
                        // before the image is assigned.
                        System.IO.File.Copy(selectedPath, Path.Combine(KeyboardManager.AppImageLibraryPath, imageName), false);
                    }
                    catch
                    {
                        string message = AppResources.Properties.Resources.FileAlreadyExists;
                        string title = AppResources.Properties.Resources.Error;
                        System.Windows.MessageBox.Show(message, title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                }
                // "normal" and "shift" both set the regular image, and "*longpress*" is compared
                // as a literal string. In any other mode the file is copied but nothing is
                // assigned.
                if (_keyboardModel.EditMode.Equals("normal") || _keyboardModel.EditMode.Equals("shift"))
                {
                    _keyboardModel.SelectedButton.CustomImage = imageName;
                }
                else if (_keyboardModel.EditMode.Equals("*longpress*"))
                {
                    _keyboardModel.SelectedButton.LongPressCustomImage = imageName;
                }
            }
        }

        private void SaveCustomKey_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the text before the first asterisk, so "Numeric*2" becomes "Numeric". Names
            // with no asterisk are unchanged.
            _keypoolModel.Set.Layouts.ForEach(p => p.Name = Regex.Split(p.Name, @"\*")[0]);
            _keypoolModel.Set.SaveToFile(System.IO.Path.Combine(KeyboardManager.AppKeyboardLibraryPath, KeyboardManager.KEYPOOL_LIBRARY_XML));
        }

        private void ViewStyles()
        {
            // Without a selected layout the dialog is skipped, and the combo is still reset by the
            // caller.
            if (_keyboardModel.SelectedLayout != null) {
                StyleDialog styles = new StyleDialog(_keyboardModel);
                styles.ShowDialog();
            }
        }
    }
}
