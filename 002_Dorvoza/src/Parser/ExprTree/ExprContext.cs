using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Dorvoza.Parser.ExprTree
{
    /// <summary>
    /// Tracks and manages global state during the evaluation of an expression.
    /// </summary>
    public class ExprContext
    {
        #region ExprContext Properties

        /// <summary>
        /// Tokens accumulate across every Found call until ClearTokens, so callers must clear
        /// between top-level matches.
        /// </summary>
        private readonly IList<Token> _tokens = new List<Token>();

        #endregion

        #region ExprContext Functions

        /// <summary>
        /// notify the expression context that an expression node, which can be thought of as a
        /// test node, found a match. The node must pass its Token so that the context can track
        /// a list of all Tokens found at the top level expression.
        /// </summary>
        /// <param name="token">the token that is part of the match.</param>
        public void Found(Token token)
        {
            _tokens.Add(token);
        }

        /// <summary>
        /// Convert found tokens list into an array.
        /// </summary>
        /// <returns></returns>
        public Token[] GetTokens()
        {
            return _tokens.ToArray();
        }

        /// <summary>
        /// Removes all Token from the list.
        /// </summary>
        public void ClearTokens()
        {
            _tokens.Clear();
        }

        /// <summary>
        /// get the thread local context, creating it if needed.
        /// </summary>
        /// <returns>the thread local context.</returns>
        public static ExprContext GetInstance()
        {
            // Each thread gets its own context, so parallel parses never share a found-token list.
            return context.Value ?? (context.Value = new ExprContext());
        }

        #endregion

        #region ThreadLocal Context

        /// <summary>
        /// The ThreadLocal starts with no value per thread; GetInstance fills it lazily on first
        /// use.
        /// </summary>
        private static ThreadLocal<ExprContext> context = new ThreadLocal<ExprContext>();

        #endregion
    }
}
