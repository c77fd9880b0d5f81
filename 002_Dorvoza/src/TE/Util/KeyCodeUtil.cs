using System;

namespace Dorvoza.TE.Util
{
    public static class KeyCodeUtil
    {
        /// <summary>
        /// True when the text is not empty and every character is a hex digit.
        /// </summary>
        public static bool IsHex(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (char c in text)
            {
                if (!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
