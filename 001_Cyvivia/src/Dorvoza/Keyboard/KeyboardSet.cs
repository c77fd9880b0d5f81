using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using Dorvoza.Template.IO;

namespace Dorvoza.Keyboard
{
    /// <summary>
    /// A collection of keyboards and their styles.
    /// </summary>
    [XmlRoot("keyboards")]
    public class KeyboardSet
    {
        public const int Current_Version = 1;

        /// <summary>
        /// The version number of this file's format
        /// </summary>
        [XmlAttribute("version")]
        public int Version { get; set; }

        /// <summary>
        /// A set of Keyboard Styles, makes Keyboards stored in Keyboard Sets a color pattern.
        /// </summary>
        [XmlElement("style")]
        public List<KeyboardStyle> Styles;

        /// <summary>
        /// A group of Buttons that can be arranged for key selection
        /// </summary>
        [XmlElement("layout")]
        public List<KeyboardLayout> Layouts;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardSet"/> class.
        /// </summary>
        public KeyboardSet() : 
            this(0)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardSet"/> class.
        /// </summary>
        public KeyboardSet(int version) 
        {
            Styles = new List<KeyboardStyle>();
            Layouts = new List<KeyboardLayout>();
            Version = version;
        }

        /// <summary>
        /// Deep copy: every layout, button, key and long-press key gets a new object, so editing
        /// the copy never touches the source set.
        /// </summary>
        public KeyboardSet(KeyboardSet copyKeyboardSet)
        {
            Styles = new List<KeyboardStyle>();
            Layouts = new List<KeyboardLayout>();
            foreach (KeyboardLayout keyboardLayout in copyKeyboardSet.Layouts)
            {
                Layouts.Add(new KeyboardLayout(keyboardLayout));
            }
            foreach (KeyboardStyle keyboardStyle in copyKeyboardSet.Styles)
            {
                Styles.Add(new KeyboardStyle(keyboardStyle));
            }
            Version = copyKeyboardSet.Version;

        }

        /// <summary>
        /// Loads a set of keyboards from a file.
        /// </summary>
        public static KeyboardSet Load(string file) 
        {
            using (StreamReader reader = new StreamReader(file, Encoding.UTF8))
            {
                return Load(reader);
            }
        }

        /// <summary>
        /// Loads a set of keyboard from a stream reader.
        /// </summary>
        public static KeyboardSet Load(TextReader reader) 
        {
            XmlSerializer serializer = new XmlSerializer(typeof(KeyboardSet));
            // The as cast yields null rather than throwing if the root is not a KeyboardSet, and
            // the null check below then skips the upgrade and returns null.
            KeyboardSet loadedSet = serializer.Deserialize(reader) as KeyboardSet;
            if (loadedSet != null)
            {
                // Only files whose version is below Current_Version are migrated, so a set that is
                // already at version 1 keeps its key values unchanged. A file with no version
                // attribute is migrated because it deserializes as 0.
                if (loadedSet.Version < Current_Version)
                {
                    loadedSet.UpdateFromVersion0To1();
                }
            }
            return loadedSet;
        }

        private void UpdateFromVersion0To1()
        {
            var helper = new MigrationHelper();
            foreach (KeyboardLayout layout in Layouts)
            {
                foreach (KeyboardButton button in layout.Buttons)
                {
                    foreach (KeyboardKey key in button.Keys)
                    {
                        // Only the Value fields of keys and long-press keys are rewritten.
                        // Content, Modifier and Style pass through unchanged.
                        key.Value = helper.UpdateToUnicodePrivateUse(key.Value);
                        foreach (KeyboardLongKeyPress longKey in key.LongPressKeys)
                        {
                            longKey.Value = helper.UpdateToUnicodePrivateUse(longKey.Value);
                        }
                    }
                }
            }
            // Setting the version after the loop means the upgrade runs at most once per loaded
            // set.
            Version = Current_Version;
        }

        /// <summary>
        /// Saves this file to a file.
        /// </summary>
        public void SaveToFile(string file) 
        {
            // A save always writes Current_Version, so the written file is not upgraded again when
            // it is loaded back.
            Version = Current_Version;
            XmlSerializer serializer = new XmlSerializer(typeof(KeyboardSet));
            // The false argument overwrites any existing file instead of appending to it.
            using (var writer = new StreamWriter(file, false, Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
                writer.Close();
            }
        }

        /// <summary>
        /// Returns the index the removed layout held, so a caller can reinsert a layout at the same
        /// place.
        /// </summary>
        public int RemoveLayout(string LayoutName)
		{
            for (int i = 0; i < Layouts.Count; i++)
			{
				// Names are compared by exact ordinal match, so case and whitespace count. If a
				// layout has a null Name this throws.
				if (Layouts[i].Name.Equals(LayoutName))
				{
                    Layouts.RemoveAt(i);
                    // Only the first layout with a matching name is removed. The returned index is
                    // its old position, or -1 if no layout matched.
                    return i;
				}
			}
            return -1;
		}

        /// <summary>
        /// Returns the first layout with an exactly matching name, or null if none matches.
        /// Duplicate names beyond the first are never returned.
        /// </summary>
        public KeyboardLayout GetLayout(string NameOfLayout)
        {
            foreach (KeyboardLayout keyboardLayout in Layouts)
            {
                if (keyboardLayout.Name.Equals(NameOfLayout))
                {
                    return keyboardLayout;
                }
            }
            // Callers must handle null, because no exception is thrown for an unknown name.
            return null;
        }
    }

    /// <summary>
    /// Color scheme for keyboards.
    /// </summary>
    public class KeyboardStyle
    {
        const string FontWeightNormal  = "normal";
        const string FontWeightBold    = "bold";
        const string FeedbackNone      = "none";
        const string FeedbackVibrate   = "vibrate";
        const string FeedbackLight     = "light";

        /// <summary>
        /// The name of this style
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// The default text color.
        /// </summary>
        [XmlAttribute("textColor")]
        public string TextColor { get; set; }

        [XmlAttribute("keyColor")]
        public string KeyColor { get; set; }

        [XmlAttribute("pressColor")]
        public string PressColor { get; set; }

        [XmlAttribute("fontWeight")]
        public string FontWeight { get; set; }

        [XmlAttribute("feedback")]
        public string Feedback { get; set; }

        [XmlAttribute("bloom")]
        public bool Bloom { get; set; }

        public KeyboardStyle()
        { }

        /// <summary>
        /// Every property is a string or a bool, so copying them field by field gives a fully
        /// independent style.
        /// </summary>
        public KeyboardStyle(KeyboardStyle copyKeyboardStyle)
        {
            this.Name = copyKeyboardStyle.Name;
            this.TextColor = copyKeyboardStyle.TextColor;
            this.KeyColor = copyKeyboardStyle.KeyColor;
            this.PressColor = copyKeyboardStyle.PressColor;
            this.FontWeight = copyKeyboardStyle.FontWeight;
            this.Feedback = copyKeyboardStyle.Feedback;
            this.Bloom = copyKeyboardStyle.Bloom;
        }
    }

    /// <summary>
    /// Keyboard Definition
    /// </summary>
    public class KeyboardLayout
    {
        private const string ModifierNormal = "normal";
        private const string ModifierShift  = "shift";

        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// The modifier to activate by default.
        /// </summary>
        [XmlAttribute("defaultModifier")]
        public string DefaultModifier { get; set; }

        /// <summary>
        /// The name of the style to use for the keyboard.
        /// </summary>
        [XmlAttribute("defaultStyle")]
        public string DefaultStyle { get; set; }

        /// <summary>
        /// The percentage of the user's screen to use.
        /// </summary>
        [XmlAttribute("percentOfScreen")]
        public int PercentOfScreen { get; set; }

        /// <summary>
        /// Short text used for a layout specific selector
        /// </summary>
        [XmlAttribute("selectorText")]
        public string SelectorText { get; set; }

        /// <summary>
        /// If non-empty, this should be the full path of another layout file that this layout should redirect to.
        /// </summary>
        [XmlAttribute("rotateTo")]
        public string RotateTo { get; set; }

        /// <summary>
        /// Whether to return to the prior layout after button press.
        /// </summary>
        [XmlAttribute("autoReturn")]
        public bool AutoReturn { get; set; }

        /// <summary>
        /// Path to optional picture
        /// </summary>
        [XmlAttribute("background")]
        public string Background { get; set; }

        [XmlAttribute("tags")]
        public string Tags { get; set; }

        /// <summary>
        /// true/false list indicating which layouts the keyboard should
        /// show and interact with.
        /// </summary>
        [XmlAttribute("modes")]
        public string Modes { get; set; }


        /// <summary>
        /// List of buttons
        /// </summary>
        [XmlElement("button")]
        public List<KeyboardButton> Buttons;

        public KeyboardLayout()
        {
            Buttons = new List<KeyboardButton>();
        }

        /// <summary>
        /// Copies the buttons deeply through KeyboardButton's copy constructor, while the string
        /// fields are shared references to immutable strings.
        /// </summary>
        public KeyboardLayout(KeyboardLayout copykeyboardLayout)
        {
            Name = copykeyboardLayout.Name;
            DefaultModifier = copykeyboardLayout.DefaultModifier;
            DefaultStyle = copykeyboardLayout.DefaultStyle;
            PercentOfScreen = copykeyboardLayout.PercentOfScreen;
            SelectorText = copykeyboardLayout.SelectorText;
            RotateTo = copykeyboardLayout.RotateTo;
            AutoReturn = copykeyboardLayout.AutoReturn;
            Background = copykeyboardLayout.Background;
            Modes = copykeyboardLayout.Modes;
            Tags = copykeyboardLayout.Tags;
            Buttons = new List<KeyboardButton>();
            foreach(KeyboardButton button in copykeyboardLayout.Buttons)
            {
                this.Buttons.Add(new KeyboardButton(button));
            }
        }

        /// <summary>
        /// Replaces this layout's Buttons with deep copies of the given list and returns the new
        /// list, not the argument.
        /// </summary>
        public List<KeyboardButton> keyboardLayoutButtons(List<KeyboardButton> copyKBB)
		{
            Buttons = new List<KeyboardButton>();
            foreach (KeyboardButton button in copyKBB)
            {
                this.Buttons.Add(new KeyboardButton(button));
            }
            return Buttons;
        }

        /// <summary>
        /// Blanks the Content and Value of every key and long-press key, but keeps positions, sizes
        /// and modifiers, so the grid can be refilled.
        /// </summary>
        public void ClearKeyboardKeys()
        {
            foreach (var button in Buttons)
            {
                button.ClearValues();
            }
        }
    }

    /// <summary>
    /// Definition of a button in a Keyboard.
    /// </summary>
    public class KeyboardButton
    {
        [XmlAttribute("x")]
        public int Column { get; set; }

        [XmlAttribute("y")]
        public int Row { get; set; }

        [XmlAttribute("h")]
        public int Height { get; set; }

        [XmlAttribute("w")]
        public int Width { get; set; }

        /// <summary>
        /// Keys that can be bound to a button.
        /// </summary>
        [XmlElement("key")]
        public List<KeyboardKey> Keys;

        public KeyboardButton()
        {
            Keys = new List<KeyboardKey>();
        }

        /// <summary>
        /// Position, size and keys are copied. Each key is duplicated so the two buttons hold no
        /// shared KeyboardKey.
        /// </summary>
        public KeyboardButton(KeyboardButton copyKeyboardButton)
        {
            Column = copyKeyboardButton.Column;
            Row = copyKeyboardButton.Row;
            Height = copyKeyboardButton.Height;
            Width = copyKeyboardButton.Width;
            Keys = new List<KeyboardKey>();
            foreach (KeyboardKey key in copyKeyboardButton.Keys)
            {
                Keys.Add(new KeyboardKey(key));
            }
        }

        /// <summary>
        /// Clears every key on this button, which in turn clears each key's long-press keys.
        /// </summary>
        internal void ClearValues()
        {
            foreach (var key in Keys)
            {
                key.ClearValues();
            }
        }
    }

    /// <summary>
    /// Key used for a key to be pressed.
    /// </summary>
    public class KeyboardKey
    {
        /// <summary>
        /// The modifier this key appears in.
        /// </summary>
        [XmlAttribute("modifier")]
        public string Modifier { get; set; }

        /// <summary>
        /// A Content value starting with this prefix names an image rather than literal text.
        /// </summary>
        public const string ContentImagePrefix         = "{image:";

        /// <summary>
        /// Name of the image to show on a key.
        /// </summary>
        [XmlAttribute("content")]
        public string Content { get; set; }

        /// <summary>
        /// The prefixes below are markers that can appear inside a key's Value. Each one that opens
        /// with a brace is closed by ValueTerminator.
        /// </summary>
        public const string ValueHexPrefix                 = "{hex:";
        /// <summary>
        /// Name of the keyboard to show when pressed.
        /// </summary>
        public const string ValueSpecialKeyboardKey        = "{special:keyboard}";
        public const string ValueSpecialHide               = "{special:hide}";
        public const string ValueModifierPrefix            = "{modifier:";
        public const string ValueLayoutPrefix              = "{layout:";
        public const string ValueTerminator                = "}";

        /// <summary>
        /// What you want the key to do when pressed
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }

        /// <summary>
        /// DO NOT USE OR MODIFY
        /// </summary>
        [XmlAttribute("style")]
        public string Style { get; set; }

        /// <summary>
        /// DO NOT USE OR MODIFY 
        /// </summary>
        [XmlAttribute("feedback")]
        public string Feedback { get; set; }

        /// <summary>
        /// Things to do on long presses.
        /// </summary>
        [XmlElement("longPressKey")]
        public List<KeyboardLongKeyPress> LongPressKeys;

        /// <summary>
        /// These defaults give a key created in code non-null strings and an empty long-press list.
        /// </summary>
        public KeyboardKey()
        {
            Modifier = "normal";
            Content = "";
            Value = "";
            Style = "normal";
            Feedback = "";
            LongPressKeys = new List<KeyboardLongKeyPress>();
        }

        /// <summary>
        /// Feedback is not copied, so a copied key has a null Feedback rather than the default
        /// empty string.
        /// </summary>
        public KeyboardKey(KeyboardKey CopyKeyboardKey)
        {
            Modifier = CopyKeyboardKey.Modifier;
            Content = CopyKeyboardKey.Content;
            Value = CopyKeyboardKey.Value;
            Style = CopyKeyboardKey.Style;
            LongPressKeys = new List<KeyboardLongKeyPress>();
            foreach (KeyboardLongKeyPress LongKey in CopyKeyboardKey.LongPressKeys)
            {
                // Long-press keys are rebuilt field by field, because KeyboardLongKeyPress has no
                // copy constructor.
                LongPressKeys.Add(new KeyboardLongKeyPress() { Content = LongKey.Content, Value = LongKey.Value });
            }
        }

        /// <summary>
        /// Modifier and Style are kept, so the key stays in the same modifier group after it is
        /// cleared.
        /// </summary>
        internal void ClearValues()
        {
            Content = "";
            Value = "";
            foreach (var key in LongPressKeys)
            {
                key.ClearValues();
            }
        }
    }

    public class KeyboardLongKeyPress
    {
        [XmlAttribute("content")]
        public string Content { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        internal void ClearValues()
        {
            Content = "";
            Value = "";
        }
    }
}
