using System.Collections.Generic;

namespace Dorvoza.Parser
{
    /// <summary>
    /// A position in a token stream. Next and Previous give a new iterator, or null past either
    /// end; MoveForward moves this one.
    /// </summary>
    public interface ITokenStreamIterator
    {
        Token GetToken();
        ITokenStreamIterator Next();
        ITokenStreamIterator Previous();
        ITokenStreamIterator Copy();
        void Sync(ITokenStreamIterator other);
        bool HasNext();
        void MoveForward();
    }

    /// <summary>
    /// Which tokens TokenStream.TokensBefore keeps.
    /// </summary>
    public enum TokenFilter
    {
        Marked,
        Unmarked,
        All
    }

    public class TokenStreamIterator : ITokenStreamIterator
    {
        private readonly TokenStream _stream;
        private int _position;

        public TokenStreamIterator(TokenStream stream, int position)
        {
            _stream = stream;
            _position = position;
        }

        protected TokenStream Stream => _stream;

        protected virtual Token TokenAt(int index) => _stream.Get(index);

        protected virtual ITokenStreamIterator At(int position) => new TokenStreamIterator(_stream, position);

        /// <summary>
        /// Null when the position is outside the stream.
        /// </summary>
        public Token GetToken() => TokenAt(_position);

        public ITokenStreamIterator Next() => TokenAt(_position + 1) == null ? null : At(_position + 1);

        public ITokenStreamIterator Previous() => TokenAt(_position - 1) == null ? null : At(_position - 1);

        public ITokenStreamIterator Copy() => At(_position);

        /// <summary>
        /// Takes the position of the other iterator, which walks the same tokens.
        /// </summary>
        public void Sync(ITokenStreamIterator other) => _position = ((TokenStreamIterator)other)._position;

        public bool HasNext() => TokenAt(_position + 1) != null;

        public void MoveForward() => _position++;
    }

    /// <summary>
    /// Walks its own list of tokens, which Add fills, instead of the whole stream.
    /// </summary>
    public class TokenStreamFilterIterator : TokenStreamIterator
    {
        private readonly List<Token> _tokens;

        public TokenStreamFilterIterator(TokenStream stream, int position) : this(stream, position, new List<Token>())
        {
        }

        private TokenStreamFilterIterator(TokenStream stream, int position, List<Token> tokens) : base(stream, position)
        {
            _tokens = tokens;
        }

        public void Add(Token token) => _tokens.Add(token);

        protected override Token TokenAt(int index) => index >= 0 && index < _tokens.Count ? _tokens[index] : null;

        protected override ITokenStreamIterator At(int position) => new TokenStreamFilterIterator(Stream, position, _tokens);
    }
}
