/*
 * Defines a fixed set of Symbol singletons, one per SymType, which tokens carry to say what kind
 * of screen element they are. The constructors are private, so these static fields are the only
 * instances and symbols can be compared by reference, as Token.ToString does with Symbol.TEXT.
 * Structural symbols have no text and print as their type name in angle brackets. Single-character
 * symbols carry their character, which Value exposes.
 */
using System;
namespace Dorvoza.Parser
{
    public class Symbol
    {
        /// <summary>
        /// Structural symbols built without text, so ToString prints them by type name, e.g. FIELD
        /// prints as &lt;FIELD&gt;.
        /// </summary>
        public static Symbol EOF = new Symbol(SymType.EOF);
        public static Symbol EOL = new Symbol(SymType.EOL);
        public static Symbol TEXT = new Symbol(SymType.TEXT);
        public static Symbol FIELD = new Symbol(SymType.FIELD);
        public static Symbol SHORTCUT = new Symbol(SymType.SHORTCUT);
        public static Symbol MESSAGE_ASCII = new Symbol(SymType.MESSAGE_ASCII);
        public static Symbol MESSAGE_BOX = new Symbol(SymType.MESSAGE_BOX);
        public static Symbol MESSAGE_HEADER = new Symbol(SymType.MESSAGE_HEADER);
        public static Symbol DOT_LEADER = new Symbol(SymType.DOT_LEADER);
        public static Symbol HEADER = new Symbol(SymType.HEADER);
        public static Symbol DATE = new Symbol(SymType.DATE);
        public static Symbol TIME = new Symbol(SymType.TIME);
        public static Symbol WHL = new Symbol(SymType.WHL);
        public static Symbol PN = new Symbol(SymType.PN);

        /// <summary>
        /// Punctuation symbols, each built with its one-character string, so ToString returns that
        /// character and Value returns it as a char.
        /// </summary>
        public static Symbol BACK_TICK = new Symbol(SymType.BACK_TICK, "`");
        public static Symbol TILDE = new Symbol(SymType.TILDE, "~");
        public static Symbol BANG = new Symbol(SymType.BANG, "!");
        public static Symbol AT = new Symbol(SymType.AT, "@");
        public static Symbol HASH = new Symbol(SymType.HASH, "#");
        public static Symbol DOLLAR = new Symbol(SymType.DOLLAR, "$");
        public static Symbol PERCENT = new Symbol(SymType.PERCENT, "%");
        public static Symbol HAT = new Symbol(SymType.HAT, "^");
        public static Symbol AMPERSAND = new Symbol(SymType.AMPERSAND, "&");
        public static Symbol SPLAT = new Symbol(SymType.SPLAT, "*");
        public static Symbol LEFT_PAREN = new Symbol(SymType.LEFT_PAREN, "(");
        public static Symbol RIGHT_PAREN = new Symbol(SymType.RIGHT_PAREN, ")");
        public static Symbol MINUS = new Symbol(SymType.MINUS, "-");
        public static Symbol UNDERSCORE = new Symbol(SymType.UNDERSCORE, "_");
        public static Symbol EQUAL = new Symbol(SymType.EQUAL, "=");
        public static Symbol PLUS = new Symbol(SymType.PLUS, "+");
        public static Symbol LEFT_BRACKET = new Symbol(SymType.LEFT_BRACKET, "[");
        public static Symbol LEFT_BRACE = new Symbol(SymType.LEFT_BRACE, "{");
        public static Symbol RIGHT_BRACKET = new Symbol(SymType.RIGHT_BRACKET, "]");
        public static Symbol RIGHT_BRACE = new Symbol(SymType.RIGHT_BRACE, "}");
        public static Symbol BACK_SLASH = new Symbol(SymType.BACK_SLASH, "\\");
        public static Symbol PIPE = new Symbol(SymType.PIPE, "|");
        public static Symbol SEMI_COLON = new Symbol(SymType.SEMI_COLON, ";");
        public static Symbol COLON = new Symbol(SymType.COLON, ":");
        public static Symbol SINGLE_QUOTE = new Symbol(SymType.SINGLE_QUOTE, "'");
        public static Symbol DOUBLE_QUOTE = new Symbol(SymType.DOUBLE_QUOTE, "\"");
        public static Symbol COMMA = new Symbol(SymType.COMMA, ",");
        public static Symbol LT = new Symbol(SymType.LT, "<");
        public static Symbol DOT = new Symbol(SymType.DOT, ".");
        public static Symbol GT = new Symbol(SymType.GT, ">");
        public static Symbol FORWARD_SLASH = new Symbol(SymType.FORWARD_SLASH, "/");
        public static Symbol QUESTION = new Symbol(SymType.QUESTION, "?");

        /// <summary>
        /// Category symbols built without text, like the structural ones above.
        /// </summary>
        public static Symbol CONTROL = new Symbol(SymType.CONTROL);
        public static Symbol PUNCTUATION = new Symbol(SymType.PUNCTUATION);
        public static Symbol BOX_DRAWING = new Symbol(SymType.BOX_DRAWING);

        public static Symbol UNKNOWN_SYMBOL = new Symbol(SymType.UNKNOWN_SYMBOL);

        /// <summary>
        /// SymType of this symbol, fixed at construction.
        /// </summary>
        private SymType identity;
        /// <summary>
        /// Printable text, or null for symbols without a character.
        /// </summary>
        private string str;

        /// <summary>
        /// Chains to the two-argument constructor with null text.
        /// </summary>
        private Symbol(SymType identity):this(identity, null)
        {
        }

        private Symbol(SymType identity, string str)
        {
            this.identity = identity;
            this.str = str;
        }

        public override string ToString()
        {
            // Falls back to Enum.GetName on the SymType. For example, BANG has text and gives "!",
            // while EOL has none and gives "<EOL>".
            return this.str != null ? this.str : string.Format("<{0}>", Enum.GetName(identity.GetType(), identity));
        }

        public SymType GetIdentity()
        {
            return this.identity;
        }

        /// <summary>
        /// First character of the text, e.g. '|' for PIPE. Only call it on symbols built with a
        /// string: for the others str is null and indexing it throws NullReferenceException.
        /// </summary>
        public char Value {
            get {
                return this.str[0];
            }
        }
    }
}
