/*
 * Keyboard settings panel bound to a KeyboardViewModel. It lets only digits into the
 * percent-of-screen box and raises SetKeyboardBackgroundHandler when the background color is
 * clicked. It treats an editor entry in the style combo box as a command: it opens StyleDialog and
 * then restores the earlier choice. The index is stored when the drop-down opens, so it holds the
 * entry from before the user's pick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.ViewModels;
using Cyvivia.Views;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// KeyboardSettingControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class KeyboardSettingControl : UserControl
    {
        private KeyboardViewModel _keyboardModel;
        /// <summary>
        /// Index selected when the style drop-down last opened; 0 until it has opened once.
        /// </summary>
        private int prevExampleIndex = 0;

        public KeyboardSettingControl(KeyboardViewModel keyboardModel)
        {
            InitializeComponent();

            _keyboardModel = keyboardModel;
            this.DataContext = _keyboardModel;
        }

        private void PercentOfScreen_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = false;
            string text = e.Text;

            // One non-digit anywhere rejects the whole input, so "5a" adds neither character.
            for (int index = 0; index < text.Length; index++)
            {
                if (!Char.IsDigit(text[index]))
                    e.Handled = true;
            }
        }

        public event EventHandler SetKeyboardBackgroundHandler;
        private void BackgroundColor_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetKeyboardBackgroundHandler(this, EventArgs.Empty);
        }

        private void Styles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            StyleViewModel selectedStyle = cb.SelectedValue as StyleViewModel;
            if (selectedStyle != null && selectedStyle.IsEditor)
            {
                ViewStyles();
                // Setting SelectedIndex raises this handler again; it ends there unless the
                // restored entry is itself an editor entry.
                cb.SelectedIndex = prevExampleIndex;
            }
        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            prevExampleIndex = cb.SelectedIndex;
        }

        private void ViewStyles()
        {
            // Without a selected layout no dialog opens, but the caller still restores the earlier
            // style choice.
            if (_keyboardModel.SelectedLayout != null)
            {
                StyleDialog styleDialog = new StyleDialog(_keyboardModel);
                styleDialog.ShowDialog();
            }
        }
    }
}
