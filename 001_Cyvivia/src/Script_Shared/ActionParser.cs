using System;

namespace Script_Shared
{
    /// <summary>
    /// ActionParser converts URIs from internal commands or hyperlinks
    /// into executable actions using Velocity Script API.
    /// </summary>
    public class ActionParser
    {
        /// <summary>
        /// The platform is not needed to parse; the console passes null.
        /// </summary>
        public ActionParser(IOCRegistry.Client.Interfaces.IPlatformContext platformContext = null)
        {
        }

        /// <summary>
        /// Parse application level protocol uris into Javascript.
        /// Supports http, intent, and ida protocols.
        /// Example intents:
        ///   ida:IDA_SESSION_DISCONNECT
        ///   IDA_HOME_DISABLE
        ///   IDA_BACK_ENABLE
        ///   http://somedomain/signin?token=$TOKEN$#_ACTION_AJP_SESSION_DISCONNECT
        ///   
        ///  Note: legacy unqualified action urls carry deprecated #_ACTION_AJP_ prefix.
        /// </summary>
        /// <param name="input">String uri.</param>
        /// <returns>IActionScript implementation of action.</returns>
        public IActionScript Parse(string input)
        {
            // Null or empty input yields no action at all, not an unknown action.
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            // Only unprefixed input, or input prefixed ida or http (any case), is parsed; any
            // other scheme returns null.
            if (MatchPrefix(input))
            {
                string label = ParseLabel(input);
                // Labels are matched case-sensitively, so ida:idа_beep style lowercase labels fall
                // to the default branch.
                switch (label)
                {
                    case "IDA_BEEP":
                        return new ActionBeep();

                    case "IDA_ERROR_BEEP":
                        return new ActionErrorBeep();

                    case "IDA_SCAN_ENABLE":
                        return new ActionScanEnable();

                    case "IDA_SCAN_DISABLE":
                        return new ActionScanDisable();

                    case "IDA_SESSION_DISCONNECT":
                        return new ActionSessionDisconnect();

                    case "IDA_SESSION_DISCONNECT_PROMPT":
                        return new ActionSessionDisconnectPrompt();

                    // The IDA_URL_ and plain forms are aliases and build the same action.
                    case "IDA_URL_HOME_ENABLE":
                    case "IDA_HOME_ENABLE":
                        return new ActionHomeEnable();

                    case "IDA_URL_HOME_DISABLE":
                    case "IDA_HOME_DISABLE":
                        return new ActionHomeDisable();

                    case "IDA_URL_FORWARD_ENABLE":
                    case "IDA_FORWARD_ENABLE":
                        return new ActionForwardEnable();

                    case "IDA_URL_FORWARD_DISABLE":
                    case "IDA_FORWARD_DISABLE":
                        return new ActionForwardDisable();

                    case "IDA_URL_BACK_ENABLE":
                    case "IDA_BACK_ENABLE":
                        return new ActionBackEnable();

                    case "IDA_URL_BACK_DISABLE":
                    case "IDA_BACK_DISABLE":
                        return new ActionBackDisable();

                    default:
                        // Unrecognised labels starting with IDA produce a warning script; anything
                        // else, such as an ordinary http path, returns null.
                        if (label.StartsWith("IDA"))
                        {
                            return new ActionUnknown();
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Check if URI contains a vaild prefix (i.e. ida, file, http, etc).
        /// </summary>
        /// <param name="input">String URI.</param>
        /// <returns>True if prefix exists or matches a default protocol.</returns>
        private static bool MatchPrefix(string input)
        {
            string prefix = ParsePrefix(input);
            return prefix == null ||
                prefix.Equals("ida", StringComparison.OrdinalIgnoreCase) ||
                prefix.Equals("http", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parse the first colon found as prefix.
        /// </summary>
        /// <param name="input">String URI.</param>
        /// <returns>String protocol or NULL.</returns>
        private static string ParsePrefix(string input)
        {
            // A colon at position 0 counts as no prefix, so ":x" is treated as unprefixed.
            int index = input.IndexOf(':');

            if (index <= 0)
            {
                return null;
            }

            return input.Substring(0, index);
        }

        /// <summary>
        /// Find action label.
        /// </summary>
        /// <param name="input">String URI.</param>
        /// <returns>String of URI after prefix.</returns>
        private static string ParseLabel(string input)
        {
            int index;

            // Inputs with a scheme separator go through Uri, which throws UriFormatException on
            // malformed input.
            if (input.Contains("://"))
            {
                Uri uri = new Uri(input);
                string path = uri.LocalPath;

                index = path.LastIndexOf('/');
                if (index > 0)
                {
                    return path.Substring(index + 1);
                }
                else if (!path.StartsWith("/"))
                {
                    return path;
                }
                else
                {
                    return path.Substring(1);
                }
            }

            index = input.IndexOf(':');

            if (index <= 0)
            {
                // Without a prefix the whole input is the label, e.g. "IDA_HOME_DISABLE".
                return input;
            }

            // For "ida:IDA_SESSION_DISCONNECT" this yields "IDA_SESSION_DISCONNECT".
            return input.Substring(index + 1);
        }
    }
}
