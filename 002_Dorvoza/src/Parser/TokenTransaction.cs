using System.Collections.Generic;

namespace Dorvoza.Parser
{
    /// <summary>
    /// records the token usage in a pattern match. if the pattern is committed, all the tokens are committed;
    /// if rolled back, all the tokens returned to the pool.
    /// </summary>
    public class TokenTransaction
    {
        /// <summary>
        /// Holds only tokens marked since the last Commit or Rollback; both empty it, so each token
        /// is settled once.
        /// </summary>
        private readonly IList<Token> _list = new List<Token>();

        /// <summary>
        /// record the use of a single token.
        /// </summary>
        /// <param name="token">the token to record.</param>
        public void Mark(Token token)
        {
            // Null tokens are skipped so optional pattern parts can be passed in without checks.
            if (token == null) return;
            token.TxMark();
            _list.Add(token);
        }

        /// <summary>
        /// record the use of an entire array of Tokens.
        /// </summary>
        /// <param name="tokens"></param>
        public void Mark(Token[] tokens)
        {
            // Null entries are skipped the same way as in the single-token overload; the array
            // itself must not be null.
            foreach (var token in tokens)
            {
                if (token != null)
                {
                    token.TxMark();
                    _list.Add(token);
                }
            }
        }

        /// <summary>
        /// commit all the recorded tokens (via Token.Commit()).
        /// </summary>
        public void Commit()
        {
            foreach (var token in _list) token.Commit();
            _list.Clear();
        }

        /// <summary>
        /// roll back all the recorded tokens (via Token.Rollback()).
        /// </summary>
        public void Rollback()
        {
            foreach (var token in _list) token.Rollback();
            _list.Clear();
        }
    }
}
