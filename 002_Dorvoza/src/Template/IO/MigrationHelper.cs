using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Dorvoza.Template.IO
{
    public class MigrationHelper
    {
        private Regex hexRegex;
        private Dictionary<string, string> keycodeMap;

        public MigrationHelper()
        {
            // Case-insensitive on both the word "hex" and the digits, e.g. "{HEX:ce36}" matches.
            hexRegex = new Regex("\\{[Hh][Ee][Xx]:([0-9A-Fa-f]+)\\}");
            var keys = new Dictionary<string, string>
            {
                {"CE36", "20AC"},
                {"CE37", "00AC"},
                {"CE38", "00A6"},
                {"CE39", "00A2"},
                {"CE3A", "00A3"},
                {"CE3B", "00A4"},
                {"CE3C", "00A5"}
            };
            this.keycodeMap = keys;
        }

        /// <summary>
        /// Replace instances of legacy host-exchange hex notation with UTF16 with keycode values
        /// 
        /// According to http://www.ibm.com/support/knowledgecenter/api/content/SSAW57_6.0.0/com.ibm.help.he.doc/config4.html
        /// The default Host Exchange SpecialKeyCodes.XML maps non printable UTF16 values to these 
        /// custom private use values. Migrating to Atom environments, we want to store specifically
        /// UTF16 private use area, but also to take advantage of the fact that the emulator (legacy or Atom)
        /// will covert back to the appropriate keycode.
        /// </summary>
        public string UpdateToUnicodePrivateUse(string macro)
        {            
            if (!string.IsNullOrEmpty(macro))
            {
                return hexRegex.Replace(macro, UpdateHexValueMatchEvaluator);
            }
            return macro;
        }

        /// <summary>
        /// Order matters: explicit table entries win over the two general rules below.
        /// </summary>
        private string UpdateHexValueMatchEvaluator(Match match)
        {
            if (match.Groups.Count != 2)
            {
                throw new System.InvalidOperationException("expected capture");
            }

            // Upper-cased so table lookups and prefix checks work for lower-case input.
            var hexValue = match.Groups[1].Value.ToUpper();

            if (keycodeMap.ContainsKey(hexValue))
            {
                return MakeHexSequence(keycodeMap[hexValue]);
            }

            // Four digits ending in "00" move their first byte to the E0 range, e.g. "4100"
            // becomes "E041".
            if (hexValue.EndsWith("00") && hexValue.Length == 4)
            {
                return MakeHexSequence("E0" + hexValue.Substring(0,2));
            }

            // Four digits starting with C become E plus the last three digits, e.g. "C123" becomes
            // "E123".
            if (hexValue.StartsWith("C") && hexValue.Length == 4)
            {
                return MakeHexSequence("E" + hexValue.Substring(1, 3));
            }

            // Anything else is left as written, keeping its original casing.
            return match.Value;
        }

        public static string MakeHexSequence(string hexDigits)
        {
            // Always writes lower-case "hex", whatever case the input used.
            return $"{{{"hex"}:{hexDigits}}}";
        }
    }
}
