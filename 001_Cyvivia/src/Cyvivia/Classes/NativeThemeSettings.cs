/*
 * Holds the colours and font size for native-mode screens, writes them as a CSS rule, and
 * validates the font size through IDataErrorInfo. It starts with a black background, green text
 * and a 12-point font.
 */
using System;
using System.ComponentModel;
using System.IO;
using Cyvivia.Util;

namespace Cyvivia.Classes
{
    [Serializable]
    public class NativeThemeSettings : IDataErrorInfo
    {
        public const string DEFAULT_BACKGROUND = "#000000";
        public const string DEFAULT_COLOR = "#00C000";
        public const string DEFAULT_FONT_SIZE = "12";

        public string NativeFontSize { get; set; }

        public string NativeBackground { get; set; }

        public string NativeColor { get; set; }

        public bool AreCustomColorsEnabled { get; set; }

        public NativeThemeSettings()
        {
            NativeFontSize = DEFAULT_FONT_SIZE;
            NativeBackground = DEFAULT_BACKGROUND;
            NativeColor = DEFAULT_COLOR;
            AreCustomColorsEnabled = false;
        }

        /// <summary>
        /// Values are written without checks. With the defaults, this produces ".NativeMode {",
        /// "background: #000000;", "color: #00C000;", "font-size: 12pt;" and "}".
        /// </summary>
        public void BuildNativeCss(StreamWriter stream)
        {
            stream.WriteLine(@".NativeMode {");
            stream.WriteLine(@"background: " + NativeBackground + @";");
            stream.WriteLine(@"color: " + NativeColor + @";");
            stream.WriteLine(@"font-size: " + NativeFontSize + @"pt;");
            stream.WriteLine(@"}");
        }

        #region IDataErrorInfo Members

        public string Error => null;
        /// <summary>
        /// Only the name "NewFontSize" gets a check. Every other name, including the property names
        /// of this class, returns null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                if (columnName == "NewFontSize")
                {
                    result = ValidateFontSize();
                }
                return result;
            }
        }

        /// <summary>
        /// Returns an empty string when the size is accepted, or the range message when it is
        /// empty, not a number, or rejected by Utils.IsValidFontSize.
        /// </summary>
        private string ValidateFontSize()
        {
            int fontSize;

            string result = "";

            // A failed parse leaves fontSize at 0, which falls below the minimum and so is reported as
            // out of range.
            int.TryParse(NativeFontSize, out fontSize);

            if (string.IsNullOrEmpty(NativeFontSize) || !Utils.IsValidFontSize(fontSize))
            {
                result = "Font size must be between 2 and 400";
            }

            return result;
        }
        #endregion
    
    }
}
