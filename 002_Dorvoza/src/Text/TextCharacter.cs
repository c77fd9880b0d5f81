namespace Dorvoza.Text
{
    /// <summary>
    /// Marker characters that a capture puts in the cell after a double-wide character or at the
    /// end of a double-wide or double-high line.
    /// </summary>
    public static class TextCharacter
    {
        public const char DoubleWideEndCharacter = '\u00FF';
        public const char DoubleWideSingleLineEnd = '\u009C';
        public const char DoubleWideTopLineEnd = '\u009D';
        public const char DoubleWideBottomLineEnd = '\u009E';

        public static bool IsDoubleWideEndCharacter(char c)
        {
            return c == DoubleWideEndCharacter || c == DoubleWideSingleLineEnd
                || c == DoubleWideTopLineEnd || c == DoubleWideBottomLineEnd;
        }

        /// <summary>
        /// A character that XML 1.0 cannot hold (a control character other than tab, line feed and
        /// carriage return, a lone surrogate, U+FFFE or U+FFFF) becomes a blank.
        /// </summary>
        public static char GetXMLSafeCharacter(char c)
        {
            if ((c < ' ' && c != '\t' && c != '\n' && c != '\r') || char.IsSurrogate(c) || c == '\uFFFE' || c == '\uFFFF')
            {
                return ' ';
            }
            return c;
        }
    }
}
