using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The colour picker dialog: a list of named colours to pick from, the red, green and blue
    /// parts (0-255) and the web form ("RRGGBB") of the chosen colour. All of them read and write
    /// TheColor, which starts black.
    /// </summary>
    public class ColorPickerViewModel : ViewModelBase
    {
        /// <summary>
        /// One colour of the list: its name, the colour and a brush to show it.
        /// </summary>
        public class NamedColor
        {
            public NamedColor(string name, Color color)
            {
                Name = name;
                Color = color;
                Brush = new SolidColorBrush(color);
                Brush.Freeze();
            }

            public string Name { get; }
            public Color Color { get; }
            public SolidColorBrush Brush { get; }

            public override string ToString()
            {
                return Name;
            }
        }

        private Color _theColor = Colors.Black;
        private NamedColor _selectedNamedColor;

        /// <summary>
        /// colorNames: WPF colour names ("Black", "DarkGray", ...); names WPF does not know are
        /// left out of the list.
        /// </summary>
        public ColorPickerViewModel(string[] colorNames)
        {
            NamedColors = new ObservableCollection<NamedColor>();
            foreach (string entry in colorNames ?? new string[0])
            {
                string name = entry?.Trim();
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }
                try
                {
                    object color = ColorConverter.ConvertFromString(name);
                    if (color is Color)
                    {
                        NamedColors.Add(new NamedColor(name, (Color)color));
                    }
                }
                catch (FormatException)
                {
                }
            }
            _selectedNamedColor = FindNamedColor(_theColor);
        }

        public ObservableCollection<NamedColor> NamedColors { get; }

        /// <summary>
        /// The list entry of TheColor (null when TheColor is in no entry); picking one sets
        /// TheColor.
        /// </summary>
        public NamedColor SelectedNamedColor
        {
            get { return _selectedNamedColor; }
            set
            {
                if (value != null)
                {
                    _selectedNamedColor = value;
                    TheColor = value.Color;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The chosen colour.
        /// </summary>
        public Color TheColor
        {
            get { return _theColor; }
            set
            {
                _theColor = value;
                if (_selectedNamedColor == null || _selectedNamedColor.Color != value)
                {
                    _selectedNamedColor = FindNamedColor(value);
                    OnPropertyChanged(nameof(SelectedNamedColor));
                }
                OnPropertyChanged();
                OnPropertyChanged(nameof(Red));
                OnPropertyChanged(nameof(Green));
                OnPropertyChanged(nameof(Blue));
                OnPropertyChanged(nameof(WebColor));
                OnPropertyChanged(nameof(Brush));
            }
        }

        /// <summary>
        /// Red part, 0-255 (values outside are clamped).
        /// </summary>
        public int Red
        {
            get { return _theColor.R; }
            set { TheColor = Color.FromArgb(_theColor.A, Clamp(value), _theColor.G, _theColor.B); }
        }

        public int Green
        {
            get { return _theColor.G; }
            set { TheColor = Color.FromArgb(_theColor.A, _theColor.R, Clamp(value), _theColor.B); }
        }

        public int Blue
        {
            get { return _theColor.B; }
            set { TheColor = Color.FromArgb(_theColor.A, _theColor.R, _theColor.G, Clamp(value)); }
        }

        /// <summary>
        /// "RRGGBB" (a leading '#' is accepted when set); text that is not six hex digits is
        /// ignored.
        /// </summary>
        public string WebColor
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}", _theColor.R, _theColor.G, _theColor.B); }
            set
            {
                string hex = (value ?? string.Empty).Trim().TrimStart('#');
                int rgb;
                if (hex.Length == 6 && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                {
                    TheColor = Color.FromRgb((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
                }
            }
        }

        /// <summary>
        /// A brush of TheColor, for the preview.
        /// </summary>
        public SolidColorBrush Brush
        {
            get { return new SolidColorBrush(_theColor); }
        }

        private NamedColor FindNamedColor(Color color)
        {
            return NamedColors.FirstOrDefault(c => c.Color == color);
        }

        private static byte Clamp(int value)
        {
            return (byte)Math.Max(0, Math.Min(255, value));
        }
    }
}
