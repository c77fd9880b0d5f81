using System.Linq;
using NUglify.JavaScript;

namespace Dorvoza.ScriptFramework
{
    public static class ScriptValidators
    {
        private static readonly string[] ReservedWords =
        {
            "break", "case", "catch", "class", "const", "continue", "debugger", "default", "delete", "do", "else",
            "enum", "export", "extends", "false", "finally", "for", "function", "if", "import", "in", "instanceof",
            "new", "null", "return", "super", "switch", "this", "throw", "true", "try", "typeof", "var", "void",
            "while", "with", "yield", "let", "static", "implements", "interface", "package", "private", "protected", "public"
        };

        /// <summary>
        /// Whether the name can stand as a JavaScript function or variable name. When it cannot,
        /// reason is a format string whose {0} takes the label of the field.
        /// </summary>
        public static bool ValidateIdentifier(string identifier, out string reason)
        {
            reason = null;
            if (!JSScanner.IsValidIdentifier(identifier))
            {
                reason = "{0} must start with a letter, _ or $ and hold only letters, digits, _ and $.";
            }
            else if (ReservedWords.Contains(identifier))
            {
                reason = "{0} cannot be a JavaScript reserved word.";
            }
            return reason == null;
        }
    }

    /// <summary>
    /// What EncloseBlockVisitor.NeedsBlock checks a statement for: with False, any if statement in
    /// it needs braces.
    /// </summary>
    public enum EncloseBlockType
    {
        False,
        True
    }
}
