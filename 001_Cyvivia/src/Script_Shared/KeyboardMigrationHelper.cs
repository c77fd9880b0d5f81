using System.Collections.Generic;
namespace Script_Shared
{
    internal class KeyboardMigrationHelper
    {
        // migration info between 1.2 and 1.3 keyboards

        //  Unicode values < 0000FFFF that are  
        //  directly equivalent to the original Velocity 
        //  CE values are directly interchangeable

        // "old" unicode Value			"new" unicode Value 
        // 0x0000CE36       Euro	        0x000020AC
        // 0x0000CE37       LogicalNOE	0x000000AC
        // 0x0000CE38       BrokenBar	0x000000A6
        // 0x0000CE39       Cent signA2	0x000000A2
        // 0x0000CE3A       Pound signA3	0x000000A3
        // 0x0000CE3B       CurrencyA4	0x000000A4
        // 0x0000CE3C       CurrencyA5	0x000000A5
        public static string UpdateKeycode(string keycode, bool unicodePrivateUse)
        {
            // Null, empty and unparseable input is returned unchanged.
            if (!string.IsNullOrEmpty(keycode))
            {
                int hexValue;
                // A "0x" prefix means hex. Without it the text is read as decimal, so "52790" and
                // "0xCE36" give the same key.
                if ((keycode.StartsWith("0x")) ?
                        int.TryParse(keycode.Substring(2),
                            System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out hexValue) :
                        int.TryParse(keycode, out hexValue))
                {
                    // The value is rendered as upper-case hex with at least four digits, e.g. 172
                    // becomes "00AC". Parsed input always comes back without its "0x" prefix.
                    return UpdateHexValueMatchEvaluator(string.Format("{0:X4}", hexValue), unicodePrivateUse);
                }
            }
            return keycode;
        }

        /// <summary>
        /// Keys must be four upper-case digits to match the "{0:X4}" output, and each pair must
        /// mirror an entry in reverseKeycodeMap.
        /// </summary>
        private static Dictionary<string, string> keycodeMap = new Dictionary<string, string>
        {

                    {"CE36", "20AC"},    //Euro
                    {"CE37", "00AC"},    //LogicalNOE
                    {"CE38", "00A6"},    //BrokenBar
                    {"CE39", "00A2"},    //Cent signA2
                    {"CE3A", "00A3"},    //Pound signA3
                    {"CE3B", "00A4"},    //CurrencyA4
                    {"CE3C", "00A5"}    //CurrencyA5
        };

        private static Dictionary<string, string> reverseKeycodeMap = new Dictionary<string, string>
        {
                    {"20AC", "CE36"},    //Euro
                    {"00AC", "CE37"},    //LogicalNOE
                    {"00A6", "CE38"},    //BrokenBar
                    {"00A2", "CE39"},    //Cent signA2
                    {"00A3", "CE3A"},    //Pound signA3
                    {"00A4", "CE3B"},    //CurrencyA4
                    {"00A5", "CE3C"}    //CurrencyA5
        };

        /// <summary>
        /// True maps old codes to new ones, false maps them back. Explicit map entries win over the
        /// pattern rules. Values longer than four digits pass through unchanged.
        /// </summary>
        private static string UpdateHexValueMatchEvaluator(string hexValue, bool unicodePrivateUse)
        {
            if (unicodePrivateUse)
            {
                if (keycodeMap.ContainsKey(hexValue))
                {
                    return keycodeMap[hexValue];
                }

                // Moves the high byte into the E0xx range, e.g. "4100" becomes "E041".
                if (hexValue.EndsWith("00") && hexValue.Length == 4)
                {
                    return "E0" + hexValue.Substring(0, 2);
                }

                // Swaps the leading C for E, e.g. "C123" becomes "E123". This runs after the map,
                // so CE36..CE3C are never rewritten here.
                if (hexValue.StartsWith("C") && hexValue.Length == 4)
                {
                    return "E" + hexValue.Substring(1, 3);
                }
            }
            else
            {
                if (reverseKeycodeMap.ContainsKey(hexValue))
                {
                    return reverseKeycodeMap[hexValue];
                }
                // This reverses the "xx00" to "E0xx" rule, e.g. "E041" becomes "4100". It must be
                // checked before the general "E" rule.
                if (hexValue.StartsWith("E0") && hexValue.Length == 4)
                {
                    return hexValue.Substring(2, 2) + "00";
                }

                // Reverses the C-to-E rule, e.g. "E123" becomes "C123".
                if (hexValue.StartsWith("E") && hexValue.Length == 4)
                {
                    return "C" + hexValue.Substring(1, 3);
                }
            }

            return hexValue;
        }
    }
}
