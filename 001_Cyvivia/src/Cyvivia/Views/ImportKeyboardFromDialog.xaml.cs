/*
 * Lets the user pick an existing keyboard to import and shows a preview of it. This window and its
 * view model share one KeyboardViewModel. The view model raises OnClearKeyboard and
 * OnDrawKeyboard, and the window responds by emptying PreviewGrid or by drawing the selected
 * layout into it and scaling key fonts to the grid width. On Select it gathers the distinct styles
 * used by the chosen layout's keys and passes the name, layout and styles to the UserChoice
 * callback, which the caller must assign before the button is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvivia.ViewModels;
using Dorvoza.Keyboard;

namespace Cyvivia.Views
{    
    public partial class ImportKeyboardFromDialog : Window
    {
        /// <summary>
        /// Receives the selected keyboard name, its layout and its styles; the layout and styles
        /// are null when no keyboard is selected.
        /// </summary>
        public Action<string,KeyboardLayout, List<StyleViewModel>> UserChoice;

        #region Consts

        /// <summary>
        /// Divisor that turns the preview width into a key font size.
        /// </summary>
        private const int HeightPerFont = 80;
        #endregion

        #region Private variables

        private ImportKeyboardFromViewModel _viewModel;
        private KeyboardViewModel _keyboardModel;

        #endregion

        #region Constructor

        public ImportKeyboardFromDialog()
        {
            InitializeComponent();

            _keyboardModel = new KeyboardViewModel();
            _viewModel = new ImportKeyboardFromViewModel(_keyboardModel);

            _viewModel.OnClearKeyboard += OnClearKeyboard;
            _viewModel.OnDrawKeyboard += OnDrawKeyboard;  

            this.DataContext = _viewModel;
        }

        #endregion
        
        #region Even Handler
        private void OnClearKeyboard(object sender, EventArgs e)
        {
            this.PreviewGrid.Children.Clear();
            this.PreviewGrid.Background = Brushes.White;
        }

        private void OnDrawKeyboard(object sender, EventArgs e)
        {
            Drawkeyboard();
        }
        #endregion
        #region Event Handler

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                KeyboardLayout keyboardlayout = null;
                List<StyleViewModel> styleList = null;
                if (_viewModel.SelectKeyboard != null)
                {
                    keyboardlayout = _viewModel.SelectKeyboardLayout;
                    styleList = GetLayoutStyles(keyboardlayout);
                }
                // If gathering the styles or the callback throws, the empty catch ignores it and
                // Close is never reached, so the window stays open.
                UserChoice(_viewModel.SelectKeyboard,keyboardlayout, styleList);
                Close();
            }
            catch (Exception)
            {
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Close_Click(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        #endregion

        private void Drawkeyboard()
        {
            // The keys are drawn first so that the grid already holds the new key controls when
            // their fonts are set.
            _keyboardModel.SelectedLayout.DrawKeyboard(this.PreviewGrid);
            ChangeSelectedKeyboardFont();
        }
    
        public void ChangeSelectedKeyboardFont()
        {
            double dHeight = this.PreviewGrid.ActualHeight;
            double dWidth = this.PreviewGrid.ActualWidth;

            foreach (var control in this.PreviewGrid.Children)
            {
                var keycontrol = control as Cyvivia.Resources.Controls.KeyControl;
                // Font sizes follow the grid width: 800 pixels gives 800/80 = 10 for the main
                // label and 800/120 ≈ 6.67 for the long-press label.
                keycontrol.FontSize = dWidth / HeightPerFont;
                keycontrol.LongPressFontSize = dWidth / (HeightPerFont * 1.5);
            }
        }
        public List<StyleViewModel> GetLayoutStyles(KeyboardLayout keyboard)
        {
            // The HashSet keeps each style once even when many keys share it; keys whose style
            // GetStyle cannot resolve (null) are skipped.
            HashSet<StyleViewModel> oStyles = new HashSet<StyleViewModel>();
            for (int i = 0; i < keyboard.Buttons.Count; i++)
            {
                for (int j = 0; j < keyboard.Buttons[i].Keys.Count; j++)
                {
                    StyleViewModel keyViewStyle = _keyboardModel.GetStyle(keyboard.Buttons[i].Keys[j].Style);
                    if (keyViewStyle != null)
                    {
                        oStyles.Add(keyViewStyle);
                    }
                }
            }
            return oStyles.ToList();
        }
    }  
}
