/*
 * Token kinds for a brace, colon and comma syntax, plus a name-to-string delegate.
 */
using Cyvivia.Classes;

namespace Cyvivia.Views
{
    public enum TokenTypes
    {
        Text,
        Property,
        PropertyValue,
        LeftBrace,
        RightBrace,
        Colon,
        Comma
    }

    public delegate string RenameValidationErrorDelegate(string name);
}
