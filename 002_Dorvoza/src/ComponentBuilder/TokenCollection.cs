using System.Collections.Generic;
using Dorvoza.ComponentModel;
using Dorvoza.Parser;

namespace Dorvoza.ComponentBuilder
{
    /// <summary>
    /// Tokens that stand one after another on a row and make one component.
    /// </summary>
    public class TokenCollection : List<Token>
    {
        public TokenCollection(IEnumerable<Token> tokens) : base(tokens)
        {
        }

        /// <summary>
        /// The row of the left-most token.
        /// </summary>
        public int LeftScreenRow => this[0].StartRow;

        public int LeftScreenColumn => this[0].StartCol;

        /// <summary>
        /// The screen text that the tokens cover, as a location such as "[3,5:12]".
        /// </summary>
        public string CopyValue
        {
            get
            {
                var last = this[Count - 1];
                return FieldComponent.FormatCopyValue(LeftScreenRow + 1, LeftScreenColumn + 1, last.StartCol + last.GetSize() - LeftScreenColumn);
            }
        }
    }
}
