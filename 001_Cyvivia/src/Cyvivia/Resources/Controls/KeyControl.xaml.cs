/*
 * Single on-screen keyboard key for an editor, bound to a ButtonViewModel. Mouse down, Space or
 * Return selects the key through KeyboardCommands.SelectKey, and mouse down on a draggable key
 * also starts a drag that carries its view model and the control. Drop handlers are attached only
 * when Key_Drop and Key_DragEnter are called. A drop either swaps two custom keys, fills the
 * long-press slot, or copies the dragged label and value, optionally adding an uppercase shift
 * state through the _alphas table.
 */
using Cyvivia.ViewModels;
using Cyvivia.Views;
using log4net.Config;
using Dorvoza.Keyboard;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for KeyControl.xaml
    /// </summary>
    public partial class KeyControl : Border
    {
        /// <summary>
        /// Lowercase-to-uppercase table for the 26 ASCII letters, used only to derive shift states;
        /// content outside it gets no shift state.
        /// </summary>
        private Dictionary<string,string> _alphas;

        public KeyControl()
        {
            _alphas = new Dictionary<string, string>();
            _alphas.Add("a", "A");
            _alphas.Add("b", "B");
            _alphas.Add("c", "C");
            _alphas.Add("d", "D");
            _alphas.Add("e", "E");
            _alphas.Add("f", "F");
            _alphas.Add("g", "G");
            _alphas.Add("h", "H");
            _alphas.Add("i", "I");
            _alphas.Add("j", "J");
            _alphas.Add("k", "K");
            _alphas.Add("l", "L");
            _alphas.Add("m", "M");
            _alphas.Add("n", "N");
            _alphas.Add("o", "O");
            _alphas.Add("p", "P");
            _alphas.Add("q", "Q");
            _alphas.Add("r", "R");
            _alphas.Add("s", "S");
            _alphas.Add("t", "T");
            _alphas.Add("u", "U");
            _alphas.Add("v", "V");
            _alphas.Add("w", "W");
            _alphas.Add("x", "X");
            _alphas.Add("y", "Y");
            _alphas.Add("z", "Z");
            InitializeComponent();
        }

        public int KeyControlRow { get; set; }
        public int KeyControlCol { get; set; }

        /// <summary>
        /// Forwards to the inner TContent text, so callers size the key label directly;
        /// LongPressFontSize does the same for the long-press label.
        /// </summary>
        public double FontSize
        {
            get { return TContent.FontSize; }
            set
            {
                TContent.FontSize = value;
            }
        }

        public double LongPressFontSize
        {
            get { return LongPressContent.FontSize; }
            set
            {
                LongPressContent.FontSize = value;
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Selection happens before any drag starts, so a click without moving still selects
            // the key.
            KeyboardCommands.SelectKey.Execute(this.DataContext, this);

            ButtonViewModel draggedButton = (ButtonViewModel)viewBox.DataContext;
            // Both the view model and the control go into the drag data under the keys ButtonModel
            // and KeyControl; keyControl_Drop reads ButtonModel.
            DataObject data = new DataObject();
            data.SetData("ButtonModel", ((ButtonViewModel)viewBox.DataContext));
            data.SetData("KeyControl", (KeyControl)sender);

            try
            {
                // Custom draggable keys keep accepting drops, while other draggable keys turn off
                // AllowDrop on viewBox once DoDragDrop returns, which is only after the drag ends.
                if (draggedButton.isDraggableButton && draggedButton.CustomKey)
                {
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
                }
                else if (draggedButton.isDraggableButton)
                {
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
                    viewBox.AllowDrop = false;
                }
            }
            catch
            {
                // A failed drag returns before Focus is called, so the key is not focused in that
                // case.
                return;
            }

            this.Focus();
        }

        /// <summary>
        /// Each call adds another Drop handler, so calling it twice runs keyControl_Drop twice per
        /// drop.
        /// </summary>
        public void Key_Drop()
        {
            this.Drop += new DragEventHandler(keyControl_Drop);
        }

        public void Key_DragEnter()
        {
            viewBox.DragEnter += new DragEventHandler(keyControl_DragEnter);
        }

        private void keyControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Return)
            {
                KeyboardCommands.SelectKey.Execute(this.DataContext, this);
            }
        }

        /// <summary>
        /// Only string payloads get the copy effect; any other data gets no drop effect.
        /// </summary>
        private void keyControl_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void keyControl_Drop(object sender, DragEventArgs e)
        {
            // Drops without ButtonModel data are ignored.
            if (e.Data.GetDataPresent("ButtonModel"))
            {
                ButtonViewModel draggedButton = (ButtonViewModel)e.Data.GetData("ButtonModel");
                ButtonViewModel currentButton = (ButtonViewModel)this.DataContext;

                // Two custom keys swap all four fields; otherwise the target's EditMode chooses
                // between the long-press and main fields, and only the main path may add a shift
                // state, when the editor's static _addShiftedState flag is on.
                if (draggedButton.CustomKey && currentButton.CustomKey)
                {
                    setKeyData(currentButton, draggedButton);
                }

                else if (currentButton.EditMode.Equals("*longpress*"))
                {
                    ((ButtonViewModel)viewBox.DataContext).LongPressContent = draggedButton.Content;
                    ((ButtonViewModel)viewBox.DataContext).LongPressValue = draggedButton.Value;
                }
                else
                {
                    ((ButtonViewModel)viewBox.DataContext).Content = draggedButton.Content;
                    ((ButtonViewModel)viewBox.DataContext).Value = draggedButton.Value;

                    if (KeyboardEditorView._addShiftedState == true)
                    {
                        this.addShiftedState((ButtonViewModel)viewBox.DataContext, draggedButton);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the main label, then fills only the first key whose Modifier is exactly "shift";
        /// e.g. dragging a key with content and value a gives that shift key A and A, while content
        /// 1 leaves it untouched.
        /// </summary>
        private void addShiftedState(ButtonViewModel currentButton, ButtonViewModel draggedButton)
        {
            currentButton.Content = draggedButton.Content;
            foreach (KeyboardKey key in currentButton.keyboardButton.Keys)
            {
                if (key.Modifier.CompareTo("shift") == 0)
                {
                    if (!_alphas.ContainsKey(draggedButton.Content))
                        break;

                    key.Content = _alphas[draggedButton.Content];
                    key.Value = _alphas[draggedButton.Value];
                    break;
                }
            }
        }

        /// <summary>
        /// Swaps content, value, long-press content and long-press value between two keys; e.g.
        /// keys showing a and b end up showing b and a.
        /// </summary>
        private void setKeyData(ButtonViewModel bm, ButtonViewModel b)
        {
            string current = bm.Content;
            bm.Content = b.Content;
            b.Content = current;

            current = bm.Value;
            bm.Value = b.Value;
            b.Value = current;


            current = bm.LongPressContent;
            bm.LongPressContent = b.LongPressContent;
            b.LongPressContent = current;

            current = bm.LongPressValue;
            bm.LongPressValue = b.LongPressValue;
            b.LongPressValue = current;
        }
    }
}
