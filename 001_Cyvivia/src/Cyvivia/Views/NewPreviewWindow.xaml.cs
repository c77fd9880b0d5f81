/*
 * Lets the user pick a keyboard layout from two lists, preview it, and hand the chosen layout name
 * back to the caller. The constructor sorts the incoming names. Names found in defaultKeyboards go
 * to BasicListBox under a localized display name, which is recorded in BasicKeyboardNameKeys so it
 * can be mapped back. All other names go to CustomListBox under their own text. Selecting in
 * either list clears the other, maps the shown text to a layout name, sets the view model's
 * LayoutPosition, redraws PreviewGrid and resizes the key fonts. Import repeats the mapping on the
 * last-used list, passes the name to Selection and closes the window.
 */
using AppResources.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvoza.Keyboard;

namespace Cyvivia.Views
{
    public partial class NewPreviewWindow : Window
    {
        List<string> _list;
        public delegate string SelectionMade(string s);
        /// <summary>
        /// Receives the layout name on import; the caller must assign it, since a null delegate
        /// throws inside ImportButton_Click and the empty catch leaves the window open.
        /// </summary>
        public Action<string> Selection;

        Cyvivia.ViewModels.KeyboardViewModel _keyboardModel;
        /// <summary>
        /// The list box that last raised a selection change, read by ImportButton_Click; it stays
        /// null until the user selects something.
        /// </summary>
        ListBox listbox;
        /// <summary>
        /// Maps the text shown in BasicListBox back to the layout name that came in the list, e.g.
        /// the resource text for key Grid back to "Grid".
        /// </summary>
        Dictionary<string, string> BasicKeyboardNameKeys;
        /// <summary>
        /// Divisor turning the preview grid's width into a key font size: a 600-pixel-wide grid
        /// gives 600 / 60 = 10.
        /// </summary>
        const int HeightPerFont = 60;
       

        /// <summary>
        /// Keys are the layout names treated as built-in keyboards; values are resource keys whose
        /// localized string becomes the display name.
        /// </summary>
        readonly Dictionary<string, string> defaultKeyboards = new Dictionary<string, string>
        {
            {"Grid", "Grid"},
            {"QWERTY", "Qwerty"},
            {"Pre-populated QWERTY", "PrePopulatedQWERTY"},
            {"VT_control_land", "vt_control_land"},
            {"VT_symbol_land", "vt_symbol_land"},
            {"VT_alphabet_land", "vt_alphabet_land"},
            {"VT_function_land", "vt_function_land"},
            {"VT_control_port", "vt_control_port"},
            {"VT_numeric_port", "vt_numeric_port"},
            {"VT_function_port", "vt_function_port"},
            {"VT_symbol_port", "vt_symbol_port"},
            {"VT_alphabet_port", "vt_alphabet_port"},
            {"3270_command_land", "command_land_3270"},
            {"3270_symbol_land", "symbol_land_3270"},
            {"3270_alphabet_land", "alphabet_land_3270"},
            {"3270_command_port", "command_port_3270"},
            {"3270_function_port", "function_port_3270"},
            {"3270_symbol_port", "symbol_port_3270"},
            {"3270_alphabet_port", "alphabet_port_3270"},
            {"5250_symbol_land", "symbol_land_5250"},
            {"5250_function_land", "function_land_5250"},
            {"5250_alphanum_land", "alphanum_land_5250"},
            {"5250_command_port", "command_port_5250"},
            {"5250_symbol_port", "symbol_port_5250"},
            {"5250_function_port", "function_port_5250"},
            {"5250_numeric_port", "numeric_port_5250"},
            {"5250_alphabet_port", "alphabet_port_5250"},
            {"WEB_alphabet_port", "web_alphabet_port"},
            {"WEB_numeric_port", "web_numeric_port"},
            {"WEB_symbol_port", "web_symbol_port"},
            {"WEB_function_port", "web_function_port"},
            {"WEB_alphabet_land", "web_alphabet_land"},
            {"WEB_symbol_land", "web_symbol_land"},
            {"WEB_function_land", "web_function_land"},
            {"ORACLE_alphanum_port", "oracle_alphanum_port"},
            {"ORACLE_alphanum_land", "oracle_alphanum_land"},
            {"ORACLE_numeric_port", "oracle_numeric_port"},
         };


        public NewPreviewWindow(KeyboardSet kbs, List<string> list)
        {
            InitializeComponent();
            _list = list;
            BasicKeyboardNameKeys = new Dictionary<string, string>();
            foreach (string item in list)
            {
                // Null names are skipped and appear in neither list.
                if (item != null)
                {
                    //check if it is default keyboard
                    if (defaultKeyboards.ContainsKey(item))
                    {
                        // The pre-populated QWERTY entry takes its label from a typed resource
                        // property instead of the ResourceManager lookup below.
                        if (!item.Equals("Pre-populated QWERTY"))
                        {
                            //Convert File name to display name
                            string displayName = "";
                            string key = "";
                            defaultKeyboards.TryGetValue(item, out key);
                            if (!string.IsNullOrEmpty(key))
                            {
                                // The localized resource text replaces the key, and the item is
                                // shown under that text.
                                key = AppResources.Properties.Resources.ResourceManager.GetString(key);
                                displayName = key;
                            }
                            else
                            {
                                displayName = item;
                            }
                            BasicListBox.Items.Add(new ListBoxItem { Content = displayName });
                            // If two built-in names share the same display text, both appear in
                            // the list but only the first is mapped back, so selecting either
                            // resolves to the first name.
                            if (!BasicKeyboardNameKeys.Keys.Contains(displayName))
                            {
                                BasicKeyboardNameKeys.Add(displayName, item);
                            }
                        }
                        else
                        {
                            string qwertyLabel = AppResources.Properties.Resources.PrePopulatedQWERTY;
                            BasicListBox.Items.Add(new ListBoxItem { Content = qwertyLabel });
                            if (!BasicKeyboardNameKeys.Keys.Contains("prePopulatedQwerty"))
                            {

                                // Dictionary.Add throws on a duplicate label; the empty catch
                                // keeps the entry in the list while the mapping stays with the
                                // name added first.
                                try
                                {
                                    BasicKeyboardNameKeys.Add(qwertyLabel, item);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    else
                    {
                        //Enterprise Keyboards
                        CustomListBox.Items.Add(new ListBoxItem { Content = item });
                    }

                }
            }
            // Drawing and position lookup go through this view model, which wraps the supplied
            // keyboard set.
            _keyboardModel = new Cyvivia.ViewModels.KeyboardViewModel { Set = kbs };
        }
        private void BasicList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting the other list's SelectedIndex to -1 re-enters that list's handler; this
            // guard makes that call return without clearing or redrawing.
            if (BasicListBox.SelectedIndex > -1)
            {
                PreviewGrid.Children.Clear();
                listbox = (ListBox)sender;
                string selectedKeyboard = "";
                try
                {
                    // If the selected item is not a ListBoxItem or its Content is null, the cast
                    // or ToString throws and the handler returns with PreviewGrid already cleared.
                    selectedKeyboard = ((ListBoxItem)((ListBox)sender).SelectedItem).Content.ToString();
                }
                catch
                {
                    return;
                }

                // Clearing the custom list keeps one selection across both lists, so listbox and
                // the preview refer to the same item.
                if (BasicListBox.SelectedIndex != -1)
                    CustomListBox.SelectedIndex = -1;
                DrawSelectedKeyboardOnPreviewScreen(selectedKeyboard);
            }
        }
        /// <summary>
        /// Mirrors BasicList_SelectionChanged with the lists swapped; custom names have no entry in
        /// BasicKeyboardNameKeys, so they are looked up under their own text.
        /// </summary>
        private void CustomListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CustomListBox.SelectedIndex > -1)
            {
                PreviewGrid.Children.Clear();
                listbox = (ListBox)sender;
                string selectedKeyboard = "";
                try
                {
                    selectedKeyboard = ((ListBoxItem)((ListBox)sender).SelectedItem).Content.ToString();
                }

                catch
                {
                    return;
                }

                if (CustomListBox.SelectedIndex != -1)
                    BasicListBox.SelectedIndex = -1;
                DrawSelectedKeyboardOnPreviewScreen(selectedKeyboard);
            }
        }
        private void DrawSelectedKeyboardOnPreviewScreen(string SelectedItem)
        {
            // Display text from BasicListBox is turned back into the layout name; custom names
            // pass through unchanged.
            if (BasicKeyboardNameKeys.Keys.Contains(SelectedItem))
                SelectedItem = BasicKeyboardNameKeys[SelectedItem];
            _ = _keyboardModel.LayoutNames.IndexOf(SelectedItem);
            // IndexOf gives -1 when the name is not among LayoutNames, and that value is assigned
            // as is.
            _keyboardModel.LayoutPosition = _keyboardModel.LayoutNames.IndexOf(SelectedItem);
            Drawkeyboard();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When no list has been selected yet, listbox is null, this call throws, and the
                // empty catch makes the click do nothing.
                listbox.Name.ToString();
                if (listbox != null && listbox.SelectedItem != null)
                {
                    string SelectedItem = (listbox.SelectedItem as ListBoxItem).Content.ToString();
                    // The else branch reads the same content again, so custom names reach
                    // Selection exactly as shown.
                    if (BasicKeyboardNameKeys.Keys.Contains(SelectedItem))
                        SelectedItem = BasicKeyboardNameKeys[SelectedItem];
                    else
                        SelectedItem = ((ListBoxItem)listbox.SelectedItem).Content.ToString();
                    // Close runs only after the callback returns without throwing.
                    Selection(SelectedItem);
                    Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes the window on a mouse event without invoking Selection.
        /// </summary>
        private void Close_Click(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void Drawkeyboard()
        {
            // The keyboard is drawn into PreviewGrid first so that the font pass below finds the
            // new key controls.
            _keyboardModel.SelectedLayout.DrawKeyboard(PreviewGrid);
            this.ChangeSelectedKeyboardFont();
        }
        public void ChangeSelectedKeyboardFont()
        {
            _ = this.PreviewGrid.ActualHeight;
            // Font size follows the grid's width: a 480-pixel-wide grid gives keys of size 480 /
            // 60 = 8.
            double actualHeight = this.PreviewGrid.ActualWidth;
            // Each child is cast to KeyControl, so any other element placed in PreviewGrid would
            // throw InvalidCastException.
            foreach (var keycontrol in PreviewGrid.Children)
            {
                ((Cyvivia.Resources.Controls.KeyControl)keycontrol).FontSize = (actualHeight / HeightPerFont);
            }
        }
    }

}
