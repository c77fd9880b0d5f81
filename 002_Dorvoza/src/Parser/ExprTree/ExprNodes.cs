using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dorvoza.KeyText;

namespace Dorvoza.Parser.ExprTree
{
    public abstract class ExprNode : INode
    {
        #region INode Interface

        /// <summary>
        /// Evaluate expression starting at current location of the TokenStream
        /// </summary>
        /// <param name="tokenStream">where to start evaluation</param>
        /// <returns>true, if expression evaluated to true</returns>
        public abstract bool Eval(ITokenStreamIterator tokenStream);

        #endregion

        #region AST properties

        #region Left

        public INode Left { get; set; }

        #endregion

        #region Right

        public INode Right { get; set; }

        #endregion

        #endregion
    }

    public class SymbolNode : ExprNode
    {
        #region SymbolNode Properties

        #region Symbol

        /// <summary>
        ///     the Terminal Token to compare to.
        /// </summary>
        public Symbol Symbol { get; set; }

        #endregion

        #endregion

        #region SymbolNode Constructors

        /// <summary>
        ///     Construct a SymbolNode to compare a TokenStream Token with a supplied Symbol, via ==.
        /// </summary>
        /// <param name="symbol">the Symbol to match to.</param>
        public SymbolNode( Symbol symbol )
        {
            Symbol = symbol;
        }

        #endregion

        #region SymbolNode Functions

        /// <summary>
        /// Evaluate this node in the tree using the passed Parser environment.
        /// </summary>
        /// <param name="tokenStream">the true/false result of the evaluation.</param>
        /// <returns>false, if evaluation failed.</returns>
        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            if (tokenStream == null) return false;
            // The symbol is read before Left runs, so a left check on the previous token cannot
            // change which symbol is compared.
            var symbol = tokenStream.GetToken().GetSymbol();

            // if the left subtree is not null (wants to be checked), the evaluate it;
            // if it fails, fail this node.
            if (Left != null) if (!Left.Eval( tokenStream.Previous() ))
                {
                    return false;
                }

            // compare symbols and if not the same, fail this node.
            if (symbol.GetIdentity() != Symbol.GetIdentity())
                return false;

            // found a match.
            ExprContext.GetInstance().Found( tokenStream.GetToken() );

            // A match is recorded before Right runs, so a failing Right leaves this token in the
            // context list.
            return(Right == null) || Right.Eval( tokenStream.Next() );
        }

        #endregion
    }

    /// <summary>
    /// Right is evaluated one position after the one Left was given, whatever Left consumed.
    /// </summary>
    public class AndExpr : ExprNode
    {
        #region AndExpr Constructors

        /// <summary>
        /// construct an ast fragment expressing L and R (L && R). evaluation order Left to Right.
        /// </summary>
        /// <param name="left">the Left subtree.</param>
        /// <param name="right">the Right subtree.</param>
        public AndExpr( INode left, INode right )
        {
            Left = left;
            Right = right;
        }

        #endregion

        #region AndExpr Functions

        /// <summary>
        /// Evaluate subtrees Left before Right.
        /// </summary>
        /// <param name="tokenStream">the true/false result of the evaluation.</param>
        /// <returns>true, if both subtrees evaluate true.</returns>
        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            // both must be true
            return Left.Eval( tokenStream ) && Right.Eval( tokenStream.Next() );
        }

        #endregion
    }

    /// <summary>
    /// Right is only tried when Left fails, and then at the next position, not the same one.
    /// </summary>
    public class OrExpr : ExprNode
    {
        #region OrExpr Constructors

        /// <summary>
        /// construct an ast fragment expressing L or R (L || R). evaluation order Left to Right.
        /// </summary>
        /// <param name="left">the Left subtree.</param>
        /// <param name="right">the Right subtree.</param>
        public OrExpr( INode left, INode right )
        {
            Left = left;
            Right = right;
        }

        #endregion

        #region OrExpr Functions

        /// <summary>
        /// Evaluate subtrees Left before Right.
        /// </summary>
        /// <param name="tokenStream">the true/false result of the evaluation.</param>
        /// <returns>true, if either subtrees evaluate true.</returns>
        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            // at least one must be true
            return Left.Eval( tokenStream ) || Right.Eval( tokenStream.Next() );
        }

        #endregion
    }

    // common base for selection nodes
    public class SelectChoice : ExprNode
    {
        #region SelectChoice Properties

        private readonly IList<INode> _list = new List<INode>();

        #endregion

        #region SelectChoice Constructors

        public SelectChoice( params INode[] nodes )
        {
            foreach (var node in nodes) _list.Add( node );
        }

        #endregion

        #region SelectChoice Functions

        /// <summary>
        /// allows building up a choice list incrementally.
        /// </summary>
        /// <param name="node">the node to add.</param>
        public void Add( INode node )
        {
            _list.Add( node );
        }

        /// <summary>
        /// Evaluate this node in the tree using the passed Parser environment.
        /// </summary>
        /// <param name="tokenStream">the true/false result of the evaluation.</param>
        /// <returns>true, if at least one subtree evaluates true.</returns>
        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            if (tokenStream == null) return false;
            // Every choice is tried at the same position; the first that succeeds wins, so list
            // order sets priority.
            foreach (var node in _list)
                if (node.Eval( tokenStream ))
                {
                    return true;
                }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Implements choice semantics, evaluating subtrees in arbitrary order until the first subtree evaluates true.
    /// Fails if all subtrees evaluate false. "Greedy", progresses through the subtree list until a match is found.
    /// </summary>
    public class SelectList : ExprNode
    {
        #region SelectList Properties

        private readonly IList<INode> _list = new List<INode>();

        #endregion

        #region SelectList Constructors

        public SelectList( params INode[] nodes )
        {
            foreach (var node in nodes) _list.Add( node );
        }

        #endregion

        #region SelectList Functions

        /// <summary>
        /// allows building up a choice list incrementally.
        /// </summary>
        /// <param name="node">the node to add.</param>
        public void Add( INode node )
        {
            _list.Add( node );
        }

        /// <summary>
        /// Every node must match in sequence; one failure fails the whole list and leaves the
        /// caller's position untouched.
        /// </summary>
        public override bool Eval( ITokenStreamIterator iterator )
        {
            if (iterator == null) return false;

            // preserve the supplied iterator position until overall evaluation passes
            var it = iterator.Copy();

            foreach (var node in _list)
            {
                // Repeat node handles its own iterator advancement
                if (node.Eval( it ))
                {
                    // Other nodes move one token per match; RepeatMatch has already advanced the
                    // copy itself.
                    if (node is RepeatMatch == false) it.MoveForward();
                }
                else return false;
            }

            // Commit if everything else succeeded
            iterator.Sync( it );

            return true;
        }

        #endregion
    }

    /// <summary>
    /// return true if the token at the located position is a member of the given symbols.
    /// </summary>
    public class SymbolGroup : ExprNode
    {
        #region SymbolGroup Properties

        /// <summary>
        /// Counts successful evaluations over this node's lifetime; it is never reset.
        /// </summary>
        private int _countMatches;
        public int Matches
        {
            get { return _countMatches; }
        }

        private readonly IList<Symbol> _list = new List<Symbol>();

        #endregion

        #region SymbolGroup Constructors

        /// <summary>
        ///     construct a node to evaluate token stream position as member of a symbol group.
        /// </summary>
        /// <param name="symbols">symbols to build the symbol group from.</param>
        public SymbolGroup( params Symbol[] symbols )
        {
            foreach (var symbol in symbols) _list.Add( symbol );
        }

        #endregion

        #region SymbolGroup Functions

        /// <summary>
        /// allows building up a symbol group incrementally.
        /// </summary>
        /// <param name="symbol">the symbol to add.</param>
        public void Add( Symbol symbol )
        {
            _list.Add( symbol );
        }

        /// <summary>
        /// Compares by identity, so symbols with equal identity from different instances still
        /// match.
        /// </summary>
        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            var token = tokenStream.GetToken();
            foreach (var symbol in _list)
                if (symbol.GetIdentity() == token.GetSymbol().GetIdentity())
                {
                    _countMatches++;
                    return true;
                }
            return false;
        }

        #endregion
    }

    public class CharacterRange : ExprNode
    {
        #region CharacterRange Properties

        private readonly char _endRange;
        private readonly char _startRange;
        private int _countMatches;
        public int Matches
        {
            get { return _countMatches; }
        }

        #endregion

        #region CharacterRange Constructors

        /// <summary>
        ///     construct a node to evaluate token stream position evaluation against the supplied char start and end range.
        /// </summary>
        /// <param name="startRange">the start of the range.</param>
        /// <param name="endRange">the end of the range.</param>
        public CharacterRange( char startRange, char endRange )
        {
            _startRange = startRange;
            _endRange = endRange;
        }

        #endregion

        #region CharacterRange Functions

        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            var image = tokenStream.GetToken().GetImage();
            if (image != null)
            {
                for (int i = 0; i < image.Length; i++)
                {
                    // Every character must lie inside the inclusive range; an empty image passes
                    // and counts as a match.
                    if (_startRange > image[i] || image[i] > _endRange) return false;
                }
                _countMatches++;
                return true;
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Evaluation is "greedy", in that if multiple minMatches possible, it takes the most it can.
    /// </summary>
    public class RepeatMatch : INode
    {
        /// <summary>
        /// Defaults: at least one match, no upper bound.
        /// </summary>
        private readonly int _maxMatches = Int32.MaxValue;
        private readonly int _minMatches = 1;
        private readonly INode _withNode;

        /// <summary>
        /// Create a rule that will match the minimum number of tokens with a minimum of 1 time. Greedy.
        /// </summary>
        /// <param name="withNode">the node to apply the rule to.</param>
        public RepeatMatch( INode withNode )
        {
            _withNode = withNode;
        }

        /// <summary>
        /// Create a rule that will match the minimum number of tokens with a mininum minMatches and a maximum
        /// maximum matches. Greedy.
        /// </summary>
        /// <param name="withNode">the node to apply the rule to.</param>
        /// <param name="maxMatches">the limit on maximum matches willing to be found.</param>
        public RepeatMatch( INode withNode, int maxMatches )
        {
            _withNode = withNode;
            _maxMatches = maxMatches;
        }

        /// <summary>
        /// Create a rule that will match the minimum number of tokens with a mininum minMatches and a maximum
        /// maximum matches. Greedy.
        /// </summary>
        /// <param name="withNode">the node to apply the rule to.</param>
        /// <param name="minMatches">the limit on minimum matches willing to be found.</param>
        /// <param name="maxMatches">the limit on maximum matches willing to be found.</param>
        public RepeatMatch( INode withNode, int minMatches, int maxMatches )
        {
            _withNode = withNode;
            _minMatches = minMatches;
            _maxMatches = maxMatches;
        }

        /// <summary>
        /// Evaluate the expression tree pointed to by this node starting at the supplied tokenStream location and applying
        /// the greedy minimum repeat matches rule.
        /// </summary>
        /// <param name="iterator">the supplied starting location.</param>
        /// <returns></returns>
        public bool Eval( ITokenStreamIterator iterator )
        {
            int matches = 0;

            // evaluate without advancing local state
            var it = iterator.Copy();

            // The loop counts up to the end of the stream, stopping once _maxMatches is reached.
            if (_withNode.Eval( it ))
            {
                // found the minimum as a baseline
                matches++;

                // The caller's iterator is checked here, but the copy is the one that moves.
                if (iterator.HasNext())
                {
                    it.MoveForward();

                    do
                    {
                        // no more, or limit reached, get out
                        if (matches >= _maxMatches || !_withNode.Eval( it )) break;

                        // have another
                        matches++;

                        // advance to next location
                        it.MoveForward();
                    } while (it.HasNext());
                }
            }

            // if we had anything in the range and commit
            if ((_minMatches <= matches) && (matches <= _maxMatches))
            {
                if (matches > 0) iterator.Sync( it );
                return true;
            }

            return false;
        }
    }

    public class FollowedBy : INode
    {
        #region FollowedBy Properties

        private INode before;
        private INode next;

        #endregion

        #region FollowedBy Constructors

        /// <summary>
        ///     A device that relates one expression tree location with another in the text forms of the grammar.
        ///     Evaluation is "greedy", in that if multiple instances of "followedBy",
        ///     first found transitions from token stream search level to the follower (but with a context difference).
        /// </summary>
        /// <param name="before">the location in the stream as the upper bound from where to search for the following.</param>
        /// <param name="next">the location in the stream as the goal for transition.</param>
        public FollowedBy( INode before, INode next )
        {
            this.before = before;
            this.next = next;
        }

        #endregion

        #region FollowedBy Functions

        /// <summary>
        /// Evaluate the expression tree pointed to by this node starting at the supplied tokenStream location and searching
        /// forward on the line for the following expression.
        /// </summary>
        /// <param name="tokenStream">the supplied starting location.</param>
        /// <returns></returns>
        /*
		 * eval for followedBy - copy the global context list, advance the tokenStream location through the multiplicities of before.Eval(); 
		 * then move to next while next.eval() is false and carry over additional ExprContext nodes. If first next evaluates, play them
		 * onto the supplied context and return true; else return false..
		 * 
		 * e.g. TokenStream = org.eclipse.platform.api.IPlugin
		 * 		...followedBy (org orgReference) (org platform)..
		 * 
		 * 1) iteration 0 begins with an initial context of empty list {} AND a TokenStream token of [org];		context list {} Token <org>
		 * 1.1) cycle 0 succeeds on: on (org orgReference)													context list {[org]} Token <eclipse>
		 * 		cycle 0 fails on: on (org platform)					test: rule Expr level Reason followedBy FAIL
		 * 1.2) cycle 1 succeeds on: on (org orgReference)													context list {[org]} Token <platform>
		 * 		cycle 1 succeeds on: on (org platform)														context list {[org]} Token <.>
		 * 		end reached no match of (ORG Platform) ; followedBy rule FAILS
		 */
        public bool Eval( ITokenStreamIterator tokenStream )
        {
            ExprContext context = ExprContext.GetInstance();

            if (before.Eval( tokenStream ))
            {
                // Searching starts one token after the position handed to before.
                var it = tokenStream.Next();
                while (it.HasNext())
                {
                    if (next.Eval( it ))
                    {
                        // sync to position in stream
                        tokenStream.Sync( it );
                        return true;
                    }
                    // The search is bounded by the line: reaching EOL ends it with failure.
                    if (it.GetToken().GetSymbol() == Symbol.EOL) break;
                    // found sequence match
                    context.Found(it.GetToken());
                    it.MoveForward();
                }
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// The node used to match strings in the expression tree. Strings can be regular expressions.
    /// </summary>
    public abstract class TextNode : INode
    {
        #region INode Interface

        /// <summary>
        /// Inherited as per INode interface.
        /// </summary>
        /// <param name="tokenStream">the true/false result of the evaluation.</param>
        /// <returns>true if matches, false if not</returns>
        public abstract bool Eval( ITokenStreamIterator tokenStream );

        #endregion

        #region TextNode Functions

        protected string AsString(Token token)
        {
            return token.GetImage();
        }

        /// <summary>
        /// Test a parse Token image against a given string, which may be enclosed in 'm/' and '/' to be treated as a Regex.
        /// </summary>
        /// <param name="s">The expression grammar string in the expression tree.</param>
        /// <param name="literal">The token image from the parser.</param>
        /// <returns>true if the match succeeds, false if not.</returns>
        protected bool EvalString( string s, string literal )
        {
            if ((s == null) || (literal == null)) return false;

            // Only a string that both starts with "m/" and ends with "/" is treated as a regex;
            // anything else must equal the token exactly.
            if (s.StartsWith( "m/" ) && s.EndsWith( "/" )) return EvalRegex( s, literal );

            return s.Equals( literal );
        }

        /// <summary>
        /// Test a parse Token image against a given string treated as a regex.
        /// Strip the 'm/' and '/' at the beginning and end of the string, if present, before evaluation as a Regex.
        /// </summary>
        /// <param name="s">the regex pattern in the exression grammar to eval.</param>
        /// <param name="literal">the fix token image from parse.</param>
        /// <returns></returns>
        protected bool EvalRegex( string s, string literal )
        {
            if ((s == null) || (literal == null)) return false;

            // strip off the /'s
            if (s.StartsWith( "m/" ) && s.EndsWith( "/" ))
            {
                // Drops the leading "m/" and the trailing "/": "m/ab+/" becomes "ab+".
                s = s.Substring( 2, s.Length - 3 );
            }

            // The pattern is not anchored, so it matches anywhere inside the token image.
            return Regex.IsMatch( literal, s );
        }

        /// <summary>
        /// <c>maxEditDistance</c> bounded edit distance evaluation hack.
        /// </summary>
        /// <param name="s">string to evaluate</param>
        /// <param name="literal">literal TokenStream image of current iterator location</param>
        /// <param name="maxEditDistance">the bounding edit value</param>
        /// <returns>true if the literal is within <c>maxEditDistance</c> of being the same as <c>s</c>; false otherwise.</returns>
        protected bool EvalDistance( string s, string literal, int maxEditDistance )
        {
            // Comparison is case-insensitive: "Exit" against "EXTI" gives distance 2.
            return LevenshteinDistance( literal.ToUpper(), s.ToUpper() ) <= maxEditDistance;
            // see http://en.wikipedia.org/wiki/Levenshtein_distance
        }


        /// <summary>
        /// Compute the approximation of the distance between <c>s</c> and literal.bs preferring short operation lists (matching, deletions, etc.) as possible.
        /// </summary>
        /// <param name="source">string one</param>
        /// <param name="target">string two</param>
        private static int LevenshteinDistance( string source, string target )
        {
            if (string.IsNullOrEmpty( source ))
            {
                if (string.IsNullOrEmpty( target ))
                {
                    return 0;
                }
                return target.Length;
            }
            if (string.IsNullOrEmpty( target ))
            {
                return source.Length;
            }

            // The shorter string becomes source; the result is the same, only the loop bounds
            // change.
            if (source.Length > target.Length)
            {
                var temp = target;
                target = source;
                source = temp;
            }

            var m = target.Length;
            var n = source.Length;
            // Only two rows are kept, picked by the parity of i, so memory is O(m) instead of
            // O(n*m).
            var distance = new int[2, m + 1];

            // Initialize the distance 'matrix'
            for (int j = 1; j <= m; j++) distance[0, j] = j;

            var currentRow = 0;
            for (int i = 1; i <= n; ++i)
            {
                // Odd i uses row 1 and even i uses row 0; the last row written holds the answer.
                currentRow = i & 1;
                distance[currentRow, 0] = i;
                var previousRow = currentRow ^ 1;
                for (int j = 1; j <= m; j++)
                {
                    var cost = (target[j - 1] == source[i - 1] ? 0 : 1);
                    distance[currentRow, j] = Math.Min(Math.Min(
                        distance[previousRow, j] + 1,
                        distance[currentRow, j - 1] + 1),
                        distance[previousRow, j - 1] + cost);
                }
            }
            // For "KITTEN" and "SITTING" this gives 3.
            return distance[currentRow, m];
        }

        #endregion
    }

    /// <summary>
    /// Node matching regex expression to the current token stream material. Regex is represented by "/" rather than quotes.
    /// </summary>
    public class RegexNode : TextNode
    {
        public string Value { get; set; }

        public RegexNode( String value )
        {
            Value = value;
        }

        public override bool Eval(ITokenStreamIterator tokenStream)
        {
            if (tokenStream == null) return false;

            string literal = AsString(tokenStream.GetToken());
            if (literal == null) return false;

            if (!EvalRegex(Value, literal)) return false;

            // found a match
            ExprContext.GetInstance().Found( tokenStream.GetToken() );

            return true;
        }
    }


    /// <summary>
    /// Node matching exact string expression to the current token stream material.
    /// </summary>
    public class LabelNode : TextNode
    {
        public string Value { get; set; }

        public LabelNode( String value )
        {
            Value = value;
        }

        public override bool Eval(ITokenStreamIterator tokenStream)
        {
            if (tokenStream == null) return false;

            string literal = AsString(tokenStream.GetToken());
            if (literal == null) return false;

            if (!EvalString(Value, literal)) return false;

            // found a match
            ExprContext.GetInstance().Found( tokenStream.GetToken() );

            return true;
        }
    }

    /// <summary>
    /// Node matching strings defined in a static subgrammar to the current token stream material.
    /// </summary>
    public class GrammarNode : TextNode
    {
        readonly private Grammar _grammar;

        public GrammarNode( Grammar grammar )
        {
            _grammar = grammar;
        }

        public override bool Eval( ITokenStreamIterator tokenStream )
        {
            if (tokenStream == null) return false;

            var literal = AsString( tokenStream.GetToken() );
            if (literal == null) return false;

            // see if literal is defined in the subgrammar
            if (_grammar.Match( literal ))
            {
                // found a match
                ExprContext.GetInstance().Found( tokenStream.GetToken() );
                return true;
            }
            return false;
        }
    }
}
