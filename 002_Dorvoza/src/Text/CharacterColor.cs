namespace Dorvoza.Text
{
    /// <summary>
    /// The 16 terminal colours as 0xRRGGBB values, and their HTML forms.
    /// </summary>
    public static class CharacterColor
    {
        public const uint RGB_Black = 0x000000;
        public const uint RGB_White = 0xE5E5E5;
        public const uint RGB_BrightWhite = 0xFFFFFF;

        /// <summary>
        /// Indexed by colour number: black, red, green, yellow, blue, magenta, cyan and white, then
        /// their bright forms.
        /// </summary>
        internal static readonly uint[] Palette =
        {
            RGB_Black, 0xCD0000, 0x00CD00, 0xCDCD00, 0x0000EE, 0xCD00CD, 0x00CDCD, RGB_White,
            0x7F7F7F, 0xFF0000, 0x00FF00, 0xFFFF00, 0x5C5CFF, 0xFF00FF, 0x00FFFF, RGB_BrightWhite
        };

        /// <summary>
        /// For example 0xCD0000 gives "#CD0000".
        /// </summary>
        public static string CharacterColorToHTMLColor(uint rgb)
        {
            return "#" + (rgb & 0xFFFFFF).ToString("X6");
        }

        /// <summary>
        /// The brightness of the colour from 0 to 255, weighting green most and blue least.
        /// </summary>
        public static int CharacterColorGrayLevel(uint rgb)
        {
            uint r = (rgb >> 16) & 0xFF, g = (rgb >> 8) & 0xFF, b = rgb & 0xFF;
            return (int)((r * 299 + g * 587 + b * 114) / 1000);
        }
    }
}
