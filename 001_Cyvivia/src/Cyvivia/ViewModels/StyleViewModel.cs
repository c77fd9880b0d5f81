using System;
using System.Globalization;
using System.Windows.Media;
using Dorvoza.Keyboard;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One keyboard style (a colour scheme for keys) as the style dialog and the style combo boxes
    /// show it. The colours are edited as WPF colours and stored in the KeyboardStyle as "rrggbb"
    /// hex strings, the form keyboards.xml uses.
    /// The one entry with IsEditor set is no style: it is the "Style Editor" item at the end of
    /// KeyboardViewModel.StyleChoices, and picking it in a combo opens the style dialog.
    /// </summary>
    public class StyleViewModel : ViewModelBase
    {
        public const string FontWeightNormal = "normal";
        public const string FontWeightBold = "bold";

        private readonly KeyboardViewModel _keyboard;
        private readonly KeyboardStyle _style;
        private readonly bool _isEditor;

        /// <summary>
        /// Wraps a style of the keyboard set; edits go to that style and mark the keyboard
        /// modified.
        /// </summary>
        public StyleViewModel(KeyboardViewModel keyboard, KeyboardStyle style)
        {
            _keyboard = keyboard;
            _style = style ?? throw new ArgumentNullException(nameof(style));
        }

        private StyleViewModel(string editorName)
        {
            _style = new KeyboardStyle { Name = editorName };
            _isEditor = true;
        }

        /// <summary>
        /// The "Style Editor" entry of the style combo boxes.
        /// </summary>
        internal static StyleViewModel CreateEditorEntry(string name)
        {
            return new StyleViewModel(name);
        }

        /// <summary>
        /// The style this view model edits (null-free; the editor entry has a detached one).
        /// </summary>
        public KeyboardStyle Style
        {
            get { return _style; }
        }

        public string Name
        {
            get { return _style.Name; }
        }

        /// <summary>
        /// True only for the "Style Editor" entry.
        /// </summary>
        public bool IsEditor
        {
            get { return _isEditor; }
        }

        public Color TextColor
        {
            get { return ParseColor(_style.TextColor, Colors.White); }
            set
            {
                _style.TextColor = ToHex(value);
                Changed(nameof(TextColor), nameof(TextBrush));
            }
        }

        public Color KeyColor
        {
            get { return ParseColor(_style.KeyColor, Colors.Black); }
            set
            {
                _style.KeyColor = ToHex(value);
                Changed(nameof(KeyColor), nameof(KeyBrush));
            }
        }

        public Color PressColor
        {
            get { return ParseColor(_style.PressColor, Colors.Red); }
            set
            {
                _style.PressColor = ToHex(value);
                Changed(nameof(PressColor), nameof(PressBrush));
            }
        }

        /// <summary>
        /// Brushes of the three colours, for the swatches of the style dialog.
        /// </summary>
        public SolidColorBrush TextBrush
        {
            get { return new SolidColorBrush(TextColor); }
        }

        public SolidColorBrush KeyBrush
        {
            get { return new SolidColorBrush(KeyColor); }
        }

        public SolidColorBrush PressBrush
        {
            get { return new SolidColorBrush(PressColor); }
        }

        /// <summary>
        /// "normal" or "bold" (StyleDialogViewModel.FontWeightOptions).
        /// </summary>
        public string FontWeight
        {
            get { return _style.FontWeight; }
            set
            {
                _style.FontWeight = value;
                Changed(nameof(FontWeight));
            }
        }

        /// <summary>
        /// One of StyleDialogViewModel.FeedbackOptions.
        /// </summary>
        public string Feedback
        {
            get { return _style.Feedback; }
            set
            {
                _style.Feedback = value;
                Changed(nameof(Feedback));
            }
        }

        public bool Bloom
        {
            get { return _style.Bloom; }
            set
            {
                _style.Bloom = value;
                Changed(nameof(Bloom));
            }
        }

        /// <summary>
        /// Lists and combo boxes without a template show the name.
        /// </summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        private void Changed(params string[] propertyNames)
        {
            foreach (string name in propertyNames)
            {
                OnPropertyChanged(name);
            }
            if (_keyboard != null && !_isEditor)
            {
                _keyboard.Modified = true;
            }
        }

        /// <summary>
        /// Reads a keyboards.xml colour: "rrggbb" (the usual form), "aarrggbb", either with a
        /// leading '#', or a colour name. Anything else gives the fallback.
        /// </summary>
        internal static Color ParseColor(string text, Color fallback)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return fallback;
            }
            string hex = text.Trim().TrimStart('#');
            uint value;
            if ((hex.Length == 6 || hex.Length == 8) &&
                uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                byte a = hex.Length == 8 ? (byte)(value >> 24) : (byte)0xFF;
                return Color.FromArgb(a, (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            }
            try
            {
                object named = ColorConverter.ConvertFromString(text.Trim());
                if (named is Color)
                {
                    return (Color)named;
                }
            }
            catch (FormatException)
            {
            }
            return fallback;
        }

        /// <summary>
        /// Writes a colour the way keyboards.xml holds it: "rrggbb", lower case, alpha dropped.
        /// </summary>
        internal static string ToHex(Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }
    }
}
