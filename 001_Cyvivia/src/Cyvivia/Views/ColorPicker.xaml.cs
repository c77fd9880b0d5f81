/*
 * A modal colour-picking window. The constructor builds a ColorPickerViewModel from the colour
 * names in the shared resources and binds it. TheColor reads and writes straight through to that
 * view model, so a caller sets the starting colour before showing the window and reads the choice
 * afterwards. Two preview handlers filter keystrokes: one for decimal RGB fields and one for a
 * hexadecimal web field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.ViewModels;
using AppResources;
using System.Windows.Media;

namespace Cyvivia.Views
{
    public partial class ColorPicker : Window
    {
        #region Private variables

        private ColorPickerViewModel _viewModel;

        #endregion

        #region Constructor

        public ColorPicker()
        {
            InitializeComponent();

            _viewModel = new ColorPickerViewModel(GetColorNames());
            this.DataContext = _viewModel;
        }

        #endregion

        #region Public properties

        public Color TheColor
        {
            get { return _viewModel.TheColor; }
            set { _viewModel.TheColor = value; }
        }
        #endregion

        #region Private methods
        private String[] GetColorNames()
        {
            // Commas and line breaks both separate names, so the resource may list them
            // comma-separated or one per line; RemoveEmptyEntries drops the blanks left between CR
            // and LF or after a trailing comma.
            return AppResources.Properties.Resources.ColorsForPicker.Split(new char[]{ ',','\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion

        #region Event handler

        private void RGB_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = false;

            var text = e.Text;
            for (int i = 0; i < text.Length; i++)
            {
                // Setting Handled to true rejects the input, and one non-digit character rejects
                // the whole typed fragment.
                if (!Char.IsDigit(text[i]))
                {
                    e.Handled = true;
                    return;    
                }
            }
            
            if (e.Text.Length > 0)
            {
                // The fragment is read as decimal and refused outside 0–255, so "300" entered at
                // once is rejected.
                int value = Convert.ToInt32(e.Text);
                if (value < 0 || value > 255)
                { e.Handled = true; return; }                
            }
        }
        private void WEB_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = false;

            var text = e.Text;
            for (int i = 0; i < text.Length; i++)
            {
                if (!Char.IsDigit(text[i]))
                {                 
                     // A non-digit passes only if it falls in a–f or A–F.
                     if (text[i] < 'a' || text[i] > 'f')
                     {
                         if (text[i] < 'A' || text[i] > 'F')
                         {
                             e.Handled = true;
                             return;
                         }
                    }
                }
            }

            if (e.Text.Length > 0)
            {
                // The fragment is read as base 16 and capped at 0xFFFFFF, the largest 24-bit RGB
                // value.
                int value = Convert.ToInt32(e.Text,16);
                if (value < 0 || value > 0xFFFFFF)
                { e.Handled = true; return; }
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true; Cancel only closes, which gives false.
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
