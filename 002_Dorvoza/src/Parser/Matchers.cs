using System.Collections.Generic;
using System.Linq;
using Dorvoza.Parser.ExprTree;

namespace Dorvoza.Parser
{
    /// <summary>
    /// Finds a pattern at every position of a token stream. In a recognizer file it holds the
    /// matchers of its pattern and what the recognizer answers when it matches or not.
    /// </summary>
    public class StreamMatcher : IMatchContainer
    {
        private readonly List<IMatcher> _matchers = new List<IMatcher>();

        public string ReturnTrue { get; set; }
        public string ReturnFalse { get; set; }

        public void Add(IMatcher matcher)
        {
            _matchers.Add(matcher);
        }

        /// <summary>
        /// Tries the node at each position that a match has not taken, and gives the tokens of each
        /// match. A token that is marked starts no match. Matches do not overlap: a node that
        /// moves the position (a list or a repeat) has the search resume after its match.
        /// </summary>
        public IList<Token[]> Match(TokenStream tokenStream, INode node)
        {
            var matches = new List<Token[]>();
            var context = ExprContext.GetInstance();
            var it = tokenStream.Iterator();
            while (it.GetToken() != null)
            {
                var start = it.GetToken();
                context.ClearTokens();
                if (!start.IsMarked() && node.Eval(it))
                {
                    matches.Add(context.GetTokens());
                }
                if (it.GetToken() == start)
                {
                    it.MoveForward();
                }
            }
            context.ClearTokens();
            return matches;
        }
    }

    /// <summary>
    /// Counts the tokens whose text is a word of a grammar. In a recognizer file it names the
    /// grammar and lists the keywords required.
    /// </summary>
    public class GrammarMatcher : IMatcher
    {
        private readonly List<MatchRequired> _required = new List<MatchRequired>();

        public string Grammar { get; set; }
        public string ReturnTrue { get; set; }
        public string ReturnFalse { get; set; }
        public int FoundMatches { get; private set; }

        public void Add(MatchRequired matchRequired)
        {
            _required.Add(matchRequired);
        }

        /// <summary>
        /// Marked tokens are not counted.
        /// </summary>
        public void Match(TokenStream tokenStream, Grammar grammar)
        {
            FoundMatches = tokenStream.Count(t => !t.IsMarked() && t.GetImage() != null && grammar.Match(t.GetImage()));
        }
    }

    /// <summary>
    /// Counts the runs of NUL characters: cells the host has not written, as on a screen that is
    /// still being painted.
    /// </summary>
    public class NullTextMatcher
    {
        public int FoundMatches { get; private set; }

        public void Match(TokenStream tokenStream)
        {
            FoundMatches = tokenStream.Count(t => !string.IsNullOrEmpty(t.GetImage()) && t.GetImage().All(c => c == '\0'));
        }
    }
}
