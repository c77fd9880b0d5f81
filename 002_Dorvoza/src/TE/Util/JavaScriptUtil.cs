using System.Text;

namespace Dorvoza.TE.Util
{
    public static class JavaScriptUtil
    {
        /// <summary>
        /// Escapes text for a JavaScript string literal: backslash, both quotes, line breaks and
        /// other control characters. With addQuotes the result is wrapped in double quotes; without,
        /// it can go inside either kind of quotes. escapeNonAscii also writes every character above
        /// U+007E as \uXXXX.
        /// </summary>
        public static string EncodeJsString(string text, bool addQuotes = false, bool escapeNonAscii = false)
        {
            var sb = new StringBuilder();
            if (addQuotes) sb.Append('"');
            foreach (char c in text ?? "")
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\'': sb.Append("\\'"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ' || (escapeNonAscii && c > '~') || c == '\u2028' || c == '\u2029')
                        {
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            if (addQuotes) sb.Append('"');
            return sb.ToString();
        }
    }
}
