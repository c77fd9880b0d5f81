using System.Linq;
using System.Text.RegularExpressions;

namespace Cyvivia.Util
{
    /// <summary>
    /// Checks of values the user types into project and host profile settings.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The characters the error message lists: \ / : * ? " &lt; &gt; |.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        public static bool IsValidPort(int port)
        {
            return port >= 1 && port <= 65535;
        }

        /// <summary>
        /// Not blank, and free of control characters and of the characters Windows forbids in a
        /// file name.
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                && name.IndexOfAny(InvalidFileNameChars) < 0
                && !name.Any(char.IsControl);
        }

        /// <summary>
        /// At least one hex digit and nothing else.
        /// </summary>
        public static bool IsValidHexString(string text)
        {
            return text != null && Regex.IsMatch(text, "^[0-9A-Fa-f]+$");
        }

        /// <summary>
        /// 2 to 400, the range the error message gives.
        /// </summary>
        public static bool IsValidFontSize(int size)
        {
            return size >= 2 && size <= 400;
        }

        /// <summary>
        /// 10 to 100 percent of the screen; an opaque keyboard (transparency 0) may cover at most
        /// 60 percent, so part of the host screen stays in sight.
        /// </summary>
        public static bool IsValidKeyboardHeight(int height, int transparency)
        {
            return height >= 10 && height <= (transparency > 0 ? 100 : 60);
        }

        /// <summary>
        /// 0 to 90 percent; a fully transparent keyboard could not be seen.
        /// </summary>
        public static bool IsValidKeyboardTransparency(int transparency)
        {
            return transparency >= 0 && transparency <= 90;
        }

        /// <summary>
        /// 1 to 10240 kilobytes.
        /// </summary>
        public static bool IsValidLogSize(int kilobytes)
        {
            return kilobytes >= 1 && kilobytes <= 10240;
        }

        /// <summary>
        /// Empty, or escapes of the two keys a scan may end with: "\0d" (carriage return, either
        /// case) and "\09" (tab), the characters the scan terminator box lets through.
        /// </summary>
        public static bool IsValidScanTerminator(string terminator)
        {
            return terminator != null && Regex.IsMatch(terminator, @"^(\\0[dD9])*$");
        }
    }
}
