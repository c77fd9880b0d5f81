using System.Collections.Generic;
using System.Linq;
using Dorvoza.Keyboard;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One button of a keyboard layout. Row, Column, Width and Height are the button's cells;
    /// Content and Value are the key that the button shows in the current EditMode, and
    /// LongPressContent and LongPressValue that key's (first) long-press key. Every edit is
    /// written straight into the wrapped KeyboardButton (keyboardButton), which is the object held
    /// in the keyboard set, so saving the set saves the edit.
    /// Edit modes: "normal" and "shift" (and any other modifier name) pick the key with that
    /// modifier; "*longpress*" picks the normal key, whose long-press key is then the one edited.
    /// A key with modifier "*" serves every mode that has no key of its own.
    /// </summary>
    public class ButtonViewModel : ViewModelBase
    {
        public const string EditModeNormal = "normal";
        public const string EditModeShift = "shift";
        public const string EditModeLongPress = "*longpress*";
        public const string AnyModifier = "*";

        private readonly KeyboardViewModel _keyboard;
        private readonly string _style;
        private string _editMode;
        private bool _customKey;
        private bool _isDraggableButton = true;

        /// <summary>
        /// style: the style name given to a key this button has to create (when a mode that has
        /// no key yet is edited and the button has no key to take the style from).
        /// </summary>
        public ButtonViewModel(KeyboardViewModel keyboard, KeyboardButton button, string style)
        {
            _keyboard = keyboard;
            keyboardButton = button ?? new KeyboardButton();
            if (keyboardButton.Keys == null)
            {
                keyboardButton.Keys = new List<KeyboardKey>();
            }
            _style = string.IsNullOrEmpty(style) ? StyleDialogViewModel.DEFAULT_STYLE_NAME : style;
            _editMode = keyboard != null ? keyboard.EditMode : EditModeNormal;
        }

        /// <summary>
        /// The button of the keyboard set that this view model edits.
        /// </summary>
        public KeyboardButton keyboardButton { get; }

        #region Position and size (cells)

        public int Row
        {
            get { return keyboardButton.Row; }
            set
            {
                if (keyboardButton.Row != value)
                {
                    keyboardButton.Row = value;
                    Changed(nameof(Row));
                }
            }
        }

        public int Column
        {
            get { return keyboardButton.Column; }
            set
            {
                if (keyboardButton.Column != value)
                {
                    keyboardButton.Column = value;
                    Changed(nameof(Column));
                }
            }
        }

        public int Width
        {
            get { return keyboardButton.Width; }
            set
            {
                if (keyboardButton.Width != value)
                {
                    keyboardButton.Width = value;
                    Changed(nameof(Width));
                }
            }
        }

        public int Height
        {
            get { return keyboardButton.Height; }
            set
            {
                if (keyboardButton.Height != value)
                {
                    keyboardButton.Height = value;
                    Changed(nameof(Height));
                }
            }
        }

        #endregion

        #region Flags

        /// <summary>
        /// The button belongs to the custom key pool: dropping one custom key on another swaps
        /// them (KeyControl).
        /// </summary>
        public bool CustomKey
        {
            get { return _customKey; }
            set
            {
                _customKey = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The key can be dragged onto another key (key pool keys). Keys of the edited keyboard
        /// and new template keys are not.
        /// </summary>
        public bool isDraggableButton
        {
            get { return _isDraggableButton; }
            set
            {
                _isDraggableButton = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// "normal", "shift", "*longpress*" or another modifier name; null means "normal".
        /// </summary>
        public string EditMode
        {
            get { return _editMode; }
            set
            {
                string mode = string.IsNullOrEmpty(value) ? EditModeNormal : value;
                if (mode != _editMode)
                {
                    _editMode = mode;
                    OnPropertyChanged();
                    RaiseKeyChanged();
                }
            }
        }

        #region The key of the current edit mode

        public string Content
        {
            get { return CurrentKey?.Content ?? string.Empty; }
            set
            {
                GetOrCreateKey().Content = value ?? string.Empty;
                Changed(nameof(Content), nameof(CustomImage));
            }
        }

        public string Value
        {
            get { return CurrentKey?.Value ?? string.Empty; }
            set
            {
                GetOrCreateKey().Value = value ?? string.Empty;
                Changed(nameof(Value));
            }
        }

        public string LongPressContent
        {
            get { return CurrentLongPressKey?.Content ?? string.Empty; }
            set
            {
                SetLongPress(value, null);
                Changed(nameof(LongPressContent), nameof(LongPressCustomImage));
            }
        }

        public string LongPressValue
        {
            get { return CurrentLongPressKey?.Value ?? string.Empty; }
            set
            {
                SetLongPress(null, value);
                Changed(nameof(LongPressValue));
            }
        }

        /// <summary>
        /// The image file name when Content is an image ("{image:name.png}"), else "". Setting a
        /// name makes Content that image; setting "" or null clears Content.
        /// </summary>
        public string CustomImage
        {
            get { return ImageName(Content); }
            set { Content = ImageContent(value); }
        }

        /// <summary>
        /// As CustomImage, for the long-press key.
        /// </summary>
        public string LongPressCustomImage
        {
            get { return ImageName(LongPressContent); }
            set { LongPressContent = ImageContent(value); }
        }

        /// <summary>
        /// The style of the key of the current edit mode, one of the keyboard's Styles (null when
        /// the key has none or names a style the keyboard lacks). Null and the editor entry are
        /// ignored when set.
        /// </summary>
        public StyleViewModel Style
        {
            get { return _keyboard?.GetStyle(StyleName); }
            set
            {
                if (value == null || value.IsEditor)
                {
                    return;
                }
                GetOrCreateKey().Style = value.Name;
                Changed(nameof(Style));
            }
        }

        /// <summary>
        /// Style name of the key of the current edit mode (null without a key).
        /// </summary>
        internal string StyleName
        {
            get { return CurrentKey?.Style; }
        }

        #endregion

        #region Helpers

        private bool IsLongPressMode
        {
            get { return _editMode != null && _editMode.Contains("longpress"); }
        }

        /// <summary>
        /// The modifier of the key edited in the current mode.
        /// </summary>
        private string Modifier
        {
            get { return IsLongPressMode ? EditModeNormal : _editMode; }
        }

        /// <summary>
        /// The key with the mode's modifier, else the first "*" key, else null.
        /// </summary>
        private KeyboardKey CurrentKey
        {
            get
            {
                string modifier = Modifier;
                KeyboardKey anyKey = null;
                foreach (KeyboardKey key in keyboardButton.Keys)
                {
                    if (key == null)
                    {
                        continue;
                    }
                    if (key.Modifier == modifier)
                    {
                        return key;
                    }
                    if (anyKey == null && key.Modifier == AnyModifier)
                    {
                        anyKey = key;
                    }
                }
                return anyKey;
            }
        }

        private KeyboardLongKeyPress CurrentLongPressKey
        {
            get { return CurrentKey?.LongPressKeys?.FirstOrDefault(); }
        }

        private KeyboardKey GetOrCreateKey()
        {
            KeyboardKey key = CurrentKey;
            if (key == null)
            {
                // A new key takes the style of the button's other keys, so a shift key added to a
                // styled button looks like its normal key.
                string style = keyboardButton.Keys.Where(k => k != null && !string.IsNullOrEmpty(k.Style))
                    .Select(k => k.Style).FirstOrDefault() ?? _style;
                key = new KeyboardKey { Modifier = Modifier, Style = style };
                keyboardButton.Keys.Add(key);
            }
            return key;
        }

        /// <summary>
        /// Sets the content and/or value (null leaves it) of the first long-press key, creating
        /// it if needed. A long-press key left with neither content nor value is removed, so a
        /// cleared long press is not saved as an empty one.
        /// </summary>
        private void SetLongPress(string content, string value)
        {
            KeyboardKey key = GetOrCreateKey();
            if (key.LongPressKeys == null)
            {
                key.LongPressKeys = new List<KeyboardLongKeyPress>();
            }
            KeyboardLongKeyPress longPress = key.LongPressKeys.FirstOrDefault();
            if (longPress == null)
            {
                longPress = new KeyboardLongKeyPress { Content = string.Empty, Value = string.Empty };
                key.LongPressKeys.Add(longPress);
            }
            if (content != null)
            {
                longPress.Content = content;
            }
            if (value != null)
            {
                longPress.Value = value;
            }
            if (string.IsNullOrEmpty(longPress.Content) && string.IsNullOrEmpty(longPress.Value))
            {
                key.LongPressKeys.Remove(longPress);
            }
        }

        private static string ImageName(string content)
        {
            if (content != null && content.StartsWith(KeyboardKey.ContentImagePrefix) &&
                content.EndsWith(KeyboardKey.ValueTerminator))
            {
                return content.Substring(KeyboardKey.ContentImagePrefix.Length,
                    content.Length - KeyboardKey.ContentImagePrefix.Length - KeyboardKey.ValueTerminator.Length);
            }
            return string.Empty;
        }

        private static string ImageContent(string imageName)
        {
            return string.IsNullOrEmpty(imageName)
                ? string.Empty
                : KeyboardKey.ContentImagePrefix + imageName + KeyboardKey.ValueTerminator;
        }

        private void RaiseKeyChanged()
        {
            OnPropertyChanged(nameof(Content));
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(LongPressContent));
            OnPropertyChanged(nameof(LongPressValue));
            OnPropertyChanged(nameof(CustomImage));
            OnPropertyChanged(nameof(LongPressCustomImage));
            OnPropertyChanged(nameof(Style));
        }

        private void Changed(params string[] propertyNames)
        {
            foreach (string name in propertyNames)
            {
                OnPropertyChanged(name);
            }
            if (_keyboard != null)
            {
                _keyboard.Modified = true;
            }
        }

        #endregion
    }
}
