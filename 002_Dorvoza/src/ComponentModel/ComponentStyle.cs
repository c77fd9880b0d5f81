/*
 * Reads and writes single CSS properties inside the inline Style string of an IHtmlTag, kept as
 * name:value pairs that each end in a semicolon. GetStyle, SetStyle and RemoveStyle do the parsing
 * and rebuilding. The typed helpers below only pick a property name and convert values: colors
 * become packed ARGB integers through the rgba() text form, and font sizes become whole points.
 * Name matching is exact and case sensitive after trimming, and a Style with no properties left
 * becomes null rather than an empty string.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Dorvoza.ComponentModel
{
    public static class ComponentStyle
    {
        public const string StyleColor = "color";
        public const string StyleBackground = "background-color";
        public const string StyleFontSize = "font-size";
        public const string StyleFontFamily = "font-family";
        public const string StyleFontWeight = "font-weight";
        public const string StyleFontStyle = "font-style";
        public const string StyleFontDecoration = "text-decoration";
        public const string StyleVisibility = "display";
        public const string StyleTextAlign = "text-align";

        public const string StyleFontSizeUnits = "pt";
        public const string StyleFontFamilySerif = "serif";
        public const string StyleFontFamilySansSerif = "sans-serif";
        public const string StyleFontFamilyMonospace = "monospace";

        public const string StyleFontWeightNormal = "normal";
        public const string StyleFontWeightBold = "bold";

        public const string StyleFontStyleNormal = "normal";
        public const string StyleFontStyleItalic = "italic";

        public const string StyleFontDecorationNone = "none";
        public const string StyleFontDecorationUnderline = "underline";

        public const string StyleVisible = "block";
        public const string StyleHidden = "none";

        public const string TextAlignLeft = "left";
        public const string TextAlignRight = "right";
        public const string TextAlignCenter = "center";

        private static readonly char[] CSSPropertiesSplit = new[] { ';' };

        private const char CSSPropertyTerminatorChar = ';';
        private const string CSSPropertyTerminatorString = ";";
        private const char CSSValueSeparatorChar = ':';
        private const string CSSPropertyFormat = "{0}:{1}";

        /// <summary>
        /// Returns the trimmed text after the first colon of the first property whose trimmed name
        /// equals style. It returns defaultValue when the tag, its Style or the property is
        /// missing. For Style "color: red; font-size:10pt;", asking for font-size yields "10pt".
        /// </summary>
        public static string GetStyle(this IHtmlTag self, string style, string defaultValue = null)
        {
            if (self == null || self.Style == null)
            {
                return defaultValue;
            }
            // RemoveEmptyEntries drops the empty piece that follows the trailing semicolon.
            string[] properties = self.Style.Split(CSSPropertiesSplit,
                StringSplitOptions.RemoveEmptyEntries);
            foreach (string property in properties)
            {
                string[] values = property.Split(CSSValueSeparatorChar);
                if (values[0].Trim().Equals(style))
                {
                    return values[1].Trim();
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// A null value removes the property; otherwise it is written as name:value with no spaces.
        /// An existing property is replaced in place, and only its first occurrence is touched. A
        /// new one goes in front: Style "color:red;" with font-size set to 10pt becomes
        /// "font-size:10pt;color:red;".
        /// </summary>
        public static void SetStyle(this IHtmlTag self, string style, string value)
        {
            string newValue = null;
            if (value != null)
            {
                newValue = string.Format(CSSPropertyFormat, style, value);
            }
            // With no Style yet, a null value has nothing to remove and the tag is left unchanged.
            if (self.Style == null)
            {
                if (newValue != null)
                {
                    self.Style = newValue + CSSPropertyTerminatorChar;
                }
                return;
            }
            string[] properties = self.Style.Split(CSSPropertiesSplit,
                StringSplitOptions.RemoveEmptyEntries);
            List<string> list = new List<string>(properties);
            for (int i = 0; i < list.Count; i++)
            {
                string[] propertyvalues = list[i].Split(CSSValueSeparatorChar);
                if (propertyvalues[0].Trim().Equals(style))
                {
                    if (newValue != null)
                    {
                        list[i] = newValue;
                    }
                    else
                    {
                        list.RemoveAt(i);
                    }
                    // Rebuilding joins the remaining entries and restores the trailing semicolon;
                    // removing the last property leaves Style null.
                    if (list.Count > 0)
                    {
                        self.Style = string.Join(CSSPropertyTerminatorString, list) +
                                     CSSPropertyTerminatorChar;
                    }
                    else
                    {
                        self.Style = null;
                    }
                    return;
                }
            }
            if (newValue != null)
            {
                self.Style = newValue + CSSPropertyTerminatorChar + self.Style;
            }
        }

        /// <summary>
        /// Unlike SetStyle with null, this removes every entry with a matching name, not just the
        /// first, and Style is rewritten after each removal.
        /// </summary>
        public static void RemoveStyle(this IHtmlTag self, string style)
        {
            if (string.IsNullOrEmpty(style) || string.IsNullOrEmpty(self.Style))
            {
                return;
            }
            string[] properties = self.Style.Split(CSSPropertiesSplit,
                StringSplitOptions.RemoveEmptyEntries);
            List<string> list = new List<string>(properties);
            for (int i = 0; i < list.Count; i++)
            {
                string[] propertyvalues = list[i].Split(CSSValueSeparatorChar);
                if (propertyvalues[0].Trim().Equals(style))
                {
                    // The index steps back so that the property moved into this slot is checked.
                    list.RemoveAt(i--);
                    if (list.Count > 0)
                    {
                        self.Style = string.Join(CSSPropertyTerminatorString, list) +
                                     CSSPropertyTerminatorChar;
                    }
                    else
                    {
                        self.Style = null;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only the form rgba(r,g,b,a), with alpha from 0 to 1, and packs alpha into the
        /// top byte, then red, green and blue. The alpha is multiplied by 255 and truncated:
        /// rgba(255,0,0,0.5) gives alpha 127 and the value 0x7FFF0000. An alpha of 1 puts 255 in
        /// the top byte, so opaque colors come out as negative integers.
        /// </summary>
        public static int? ToArgbInt(string color)
        {
            if (color != null && color.StartsWith("rgba(") && color.EndsWith(")"))
            {
                color = color.Substring(5, color.Length - 6);
                string[] values = color.Split(',');
                // Text that Convert cannot parse throws FormatException, which ends in a null
                // result.
                try
                {
                    int r = Convert.ToInt32(values[0]);
                    int g = Convert.ToInt32(values[1]);
                    int b = Convert.ToInt32(values[2]);
                    // The cast applies before the shift, so the truncated alpha byte is what lands
                    // in bits 24 to 31.
                    int a =
                        (int)(Convert.ToSingle(values[3], CultureInfo.InvariantCulture)
                            * 255) << 24;
                    return a | (r << 16) | (g << 8) | b;
                }
                catch (FormatException)
                {
                    //NOP: return null
                }
            }
            return null;
        }

        /// <summary>
        /// Unpacks the four bytes and writes alpha as a fraction with three decimals in the
        /// invariant culture, so the decimal separator is a dot. 0x7FFF0000 becomes
        /// rgba(255,0,0,0.498). Parsing that back with ToArgbInt gives alpha 126, because 0.498
        /// times 255 is truncated.
        /// </summary>
        public static string ToRgbaString(int argbColor)
        {
            int a = (argbColor >> 24) & 0xFF;
            int r = (argbColor >> 16) & 0xFF;
            int g = (argbColor >> 8) & 0xFF;
            int b = argbColor & 0xFF;
            float alpha = a / 255f;
            return string.Format(CultureInfo.InvariantCulture,
                "rgba({0},{1},{2},{3:F3})", r, g, b, alpha);
        }

        /// <summary>
        /// Returns null when the color is not in rgba() form. Otherwise it returns true only when
        /// the alpha byte is 0, so rgba(0,0,0,0.001) counts as transparent because 0.001 times 255
        /// truncates to 0.
        /// </summary>
        public static bool? IsTransparent(string color)
        {
            int? argbColor = ToArgbInt(color);
            if (argbColor != null)
            {
                return ((argbColor.Value >> 24) & 0xFF) == 0;
            }
            return null;
        }

        /// <summary>
        /// Yields null when the color property is missing or not written as rgba(), so a value such
        /// as red reads as null.
        /// </summary>
        public static int? GetStyleColor(this IHtmlTag self)
        {
            return ToArgbInt(self.GetStyle(StyleColor, null));
        }

        /// <summary>
        /// Null removes the color property instead of writing an empty value.
        /// </summary>
        public static void SetStyleColor(this IHtmlTag self, int? argbColor)
        {
            self.SetStyle(StyleColor, argbColor != null
                ? ToRgbaString(argbColor.Value) : null);
        }

        public static int? GetStyleBackground(this IHtmlTag self)
        {
            return ToArgbInt(self.GetStyle(StyleBackground, null));
        }

        public static void SetStyleBackground(this IHtmlTag self, int? argbColor)
        {
            string rgbaString = argbColor != null ? ToRgbaString(argbColor.Value) : null;
            self.SetStyle(StyleBackground, rgbaString);
        }

        /// <summary>
        /// Only values ending in pt with a whole number before the unit are read: 12pt gives 12,
        /// while 12px and 12.5pt give null.
        /// </summary>
        public static int? GetStyleFontSize(this IHtmlTag self)
        {
            var value = self.GetStyle(StyleFontSize, null);
            if (value != null && value.EndsWith(StyleFontSizeUnits))
            {
                value = value.Substring(0, value.Length - StyleFontSizeUnits.Length);
                try
                {
                    return int.Parse(value);
                }
                catch (FormatException)
                {
                    //NOP: return null
                }
            }
            return null;
        }

        public static void SetStyleFontSize(this IHtmlTag self, int? size)
        {
            if (size == null)
            {
                self.SetStyle(StyleFontSize, null);
                return;
            }
            // The int is turned into text and gains the unit, so 12 is stored as font-size:12pt.
            self.SetStyle(StyleFontSize, size + StyleFontSizeUnits);
        }

        /// <summary>
        /// Returns whatever precedes the pt suffix without checking that it is a number, so 12.5pt
        /// gives 12.5.
        /// </summary>
        public static string GetStyleFontSizeString(this IHtmlTag self)
        {
            var value = self.GetStyle(StyleFontSize, null);
            if (value != null && value.EndsWith(StyleFontSizeUnits))
            {
                value = value.Substring(0, value.Length - StyleFontSizeUnits.Length);
                return value;
            }
            return null;
        }

        /// <summary>
        /// The caller passes the number alone; the pt unit is appended here.
        /// </summary>
        public static void SetStyleFontSizeString(this IHtmlTag self, string size)
        {
            if (size == null)
            {
                self.SetStyle(StyleFontSize, null);
                return;
            }
            self.SetStyle(StyleFontSize, size + StyleFontSizeUnits);
        }

        public static string GetStyleFontFamily(this IHtmlTag self)
        {
            return self.GetStyle(StyleFontFamily, null);
        }

        public static void SetStyleFontFamily(this IHtmlTag self, string family)
        {
            self.SetStyle(StyleFontFamily, family);
        }

        public static string GetStyleFontWeight(this IHtmlTag self)
        {
            return self.GetStyle(StyleFontWeight, null);
        }

        public static void SetStyleFontWeight(this IHtmlTag self, string weight)
        {
            self.SetStyle(StyleFontWeight, weight);
        }

        public static string GetStyleFontStyle(this IHtmlTag self)
        {
            return self.GetStyle(StyleFontStyle, null);
        }

        public static void SetStyleFontStyle(this IHtmlTag self, string style)
        {
            self.SetStyle(StyleFontStyle, style);
        }

        public static string GetStyleFontDecoration(this IHtmlTag self)
        {
            return self.GetStyle(StyleFontDecoration, null);
        }

        public static void SetStyleFontDecoration(this IHtmlTag self, string decoration)
        {
            self.SetStyle(StyleFontDecoration, decoration);
        }

        /// <summary>
        /// A missing display property reads as block, so an unset tag counts as visible.
        /// </summary>
        public static string GetStyleVisibility(this IHtmlTag self)
        {
            return self.GetStyle(StyleVisibility, StyleVisible);
        }

        public static void SetStyleVisibility(this IHtmlTag self, string visibility)
        {
            self.SetStyle(StyleVisibility, visibility);
        }

        public static string GetStyleTextAlign(this IHtmlTag self)
        {
            return self.GetStyle(StyleTextAlign, null);
        }

        /// <summary>
        /// Empty text goes through RemoveStyle because SetStyle treats only null as removal and
        /// would otherwise store text-align with an empty value.
        /// </summary>
        public static void SetStyleTextAlign(this IHtmlTag self, string textAlign)
        {
            if (!string.IsNullOrEmpty(textAlign))
            {
                self.SetStyle(StyleTextAlign, textAlign);
            }
            else
            {
                self.RemoveStyle(StyleTextAlign);
            }
        }
    }
}
