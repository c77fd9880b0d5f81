using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dorvoza.Parser
{
    /// <summary>
    /// A rudimentary token stream.
    /// </summary>
    public class TokenStream : IEnumerable<Token>
    {
        /// <summary>
        /// Tokens keep the order they were added, so an index into this list is a token's position
        /// in the stream.
        /// </summary>
        private readonly IList<Token> _stream = new List<Token>();

        /// <summary>
        /// construct a TokenStream populated with supplied tokens.
        /// </summary>
        /// <param name="tokens">the tokens to be used to populate the token stream.</param>
        public TokenStream( params Token[] tokens )
        {
            foreach (var token in tokens) _stream.Add( token );
        }

        /// <summary>
        /// construct a token stream populated with the supplied tokens.
        /// </summary>
        public TokenStream( IEnumerable<Token> tokens )
        {
            // The sequence is materialised first, so a lazy source is enumerated exactly once.
            foreach (var token in tokens.ToArray()) _stream.Add( token );
        }

        IEnumerator<Token> IEnumerable<Token>.GetEnumerator()
        {
            return _stream.GetEnumerator();
        }

        /// <summary>
        /// get a new iterator that is positioned at the beginning of this token stream,
        /// which will be type TokenStreamIterator.
        /// </summary>
        /// <returns>the requested iterator.</returns>
        public ITokenStreamIterator Iterator()
        {
            return new TokenStreamIterator( this, 0 );
        }

        /// <summary>
        /// get a new iterator that is positioned at the end of this token stream,
        /// which will be type TokenStreamIterator.
        /// </summary>
        /// <returns>the requested iterator.</returns>
        public ITokenStreamIterator TailIterator()
        {
            // On an empty stream this gives position -1, which IsValid rejects, so Get returns
            // null there.
            return new TokenStreamIterator( this, _stream.Count-1 );
        }

        /// <summary>
        /// get the Token at the index requested, or null if the index is invalid.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Token Get(int index)
        {
            if (IsValid(index)) return _stream[index];
            return null;
        }

        /// <summary>
        /// return how many times the requested Symbol appears in this token stream.
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public int Count(Symbol symbol)
        {
            int result = 0;
            foreach (var token in _stream)
                if (token.GetSymbol() == symbol) result++;
            return result;
        }

        /// <summary>
        /// verify validity of the supplied index.
        /// </summary>
        /// <param name="index">the index to verify.</param>
        /// <returns>true if the index if valid, false otherwise.</returns>
        public bool IsValid(int index)
        {
            // Valid positions run from 0 to Count-1; anything outside gives null from Get rather
            // than an exception.
            return 0 <= index && index < _stream.Count;
        }

        /// <summary>
        /// reads all tokens from the Scanner and populate this instance with the retrieved Tokens.
        /// as side effect, each token receives a reference to this Tokenstream and the index of the Token in it.
        /// </summary>
        /// <seealso cref="Scanner"/>
        public void Read(Scanner scanner)
        {
            // The EOF token is added too, so after Read the stream always ends with EOF and a
            // scanner that never yields EOF never returns.
            Token token;
            do
            {
                token = scanner.Next();
                // The index is taken before the Add, so it equals the token's own position in the
                // list.
                token.SetTokenStreamAndIndex( this, _stream.Count );
                _stream.Add( token );
            } while (token.GetSymbol() != Symbol.EOF);
        }

        /// <summary>
        /// iterate all Tokens backwards from <c>start</c> filtering results (or not) for marked Tokens.
        /// </summary>
        /// <param name="start">the token to start at.</param>
        /// <param name="tokenFilter">the filtering.</param>
        /// <returns>iterator of the requested tokens.</returns>
        public ITokenStreamIterator TokensBefore( Token start, TokenFilter tokenFilter )
        {
            // The tokens are added walking backwards, so the iterator yields the nearest preceding
            // token first.
            TokenStreamFilterIterator it = new TokenStreamFilterIterator( this, 0 ); // empty list
            // The start token itself is never included; only tokens before it are.
            for (Token last = start.GetPrevious(); last != null; last = last.GetPrevious())
            {
                switch (tokenFilter)
                {
                    case TokenFilter.Marked:
                        if (last.IsMarked()) it.Add( last );
                        break;
                    case TokenFilter.Unmarked:
                        if (!last.IsMarked()) it.Add( last );
                        break;
                    // Any filter value other than Marked or Unmarked takes every preceding token.
                    default:
                        it.Add( last );
                        break;
                }
            }
            return it;
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return _stream.GetEnumerator();
        }

    }
}
