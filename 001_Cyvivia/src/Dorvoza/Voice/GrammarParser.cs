using System.Collections.Generic;
using System.Text;

namespace Dorvoza.Voice
{
    /// <summary>
    /// Reads the BNF text of a speech grammar (a project's ".bnf" resource). For example:
    /// <code>
    /// # an answer, or a quantity
    /// &lt;answer&gt; : yes | no | &lt;number&gt; items ;
    /// &lt;number&gt; : one | two | three ;
    /// </code>
    /// A rule is a name in angle brackets, a colon, one or more alternatives separated by "|", and
    /// a semicolon. An alternative is a sequence of words and rule references. The first rule is the
    /// root, so no marker is needed. Rule names hold letters, digits, "_", "-" and "."; a word is any
    /// run of characters other than white space and <c>&lt; &gt; : | ; #</c>. White space and line
    /// breaks are free, and "#" starts a comment that runs to the end of the line. Comments are not
    /// kept. A rule defined twice and a reference to a rule that is not defined are errors too.
    /// An instance parses one text at a time.
    /// </summary>
    public class GrammarParser
    {
        private enum TokenKind
        {
            Word,
            RuleName,
            Colon,
            Bar,
            Semicolon,
            End
        }

        private struct Token
        {
            public TokenKind Kind;
            public string Text;
            public int Line;
        }

        private const string Punctuation = "<>:|;#";

        private List<Token> _tokens;
        private int _next;

        /// <exception cref="GrammarSyntaxException">The text is not a grammar in this notation.</exception>
        public Grammar Parse(string text)
        {
            _tokens = Tokenize(text);
            _next = 0;
            var rules = new List<GrammarRule>();
            var definedAt = new Dictionary<string, int>();
            var references = new List<Token>();
            while (Peek.Kind != TokenKind.End)
            {
                var name = Expect(TokenKind.RuleName, "a rule name such as <name>");
                if (definedAt.TryGetValue(name.Text, out var firstLine))
                {
                    throw new GrammarSyntaxException(name.Line, "<" + name.Text + "> is already defined on line " + firstLine + ".");
                }
                definedAt.Add(name.Text, name.Line);
                Expect(TokenKind.Colon, "':' after <" + name.Text + ">");
                var alternatives = new List<IReadOnlyList<GrammarItem>>();
                do
                {
                    var sequence = new List<GrammarItem>();
                    // A rule name followed by ':' starts the next rule, so a missing ';' is
                    // reported there rather than as an unexpected ':'.
                    while (Peek.Kind == TokenKind.Word
                        || (Peek.Kind == TokenKind.RuleName && _tokens[_next + 1].Kind != TokenKind.Colon))
                    {
                        var token = _tokens[_next++];
                        if (token.Kind == TokenKind.RuleName)
                        {
                            references.Add(token);
                        }
                        sequence.Add(new GrammarItem(token.Text, token.Kind == TokenKind.RuleName));
                    }
                    if (sequence.Count == 0)
                    {
                        throw new GrammarSyntaxException(Peek.Line, "an alternative of <" + name.Text + "> is empty.");
                    }
                    alternatives.Add(sequence);
                }
                while (Accept(TokenKind.Bar));
                Expect(TokenKind.Semicolon, "'|' or ';' in <" + name.Text + ">");
                rules.Add(new GrammarRule(name.Text, alternatives));
            }
            if (rules.Count == 0)
            {
                throw new GrammarSyntaxException(Peek.Line, "the grammar defines no rule.");
            }
            foreach (var reference in references)
            {
                if (!definedAt.ContainsKey(reference.Text))
                {
                    throw new GrammarSyntaxException(reference.Line, "<" + reference.Text + "> is not defined.");
                }
            }
            return new Grammar(rules);
        }

        private Token Peek => _tokens[_next];

        private bool Accept(TokenKind kind)
        {
            if (Peek.Kind != kind)
            {
                return false;
            }
            _next++;
            return true;
        }

        private Token Expect(TokenKind kind, string expected)
        {
            var token = Peek;
            if (token.Kind != kind)
            {
                var found = token.Kind == TokenKind.End ? "the end of the text"
                    : token.Kind == TokenKind.RuleName ? "<" + token.Text + ">"
                    : "'" + token.Text + "'";
                throw new GrammarSyntaxException(token.Line, "expected " + expected + ", found " + found + ".");
            }
            _next++;
            return token;
        }

        /// <summary>
        /// Splits the text into tokens, always ending with an End token. The text of a rule name
        /// token is the name without its brackets.
        /// </summary>
        private static List<Token> Tokenize(string text)
        {
            var tokens = new List<Token>();
            var line = 1;
            var i = 0;
            while (i < text.Length)
            {
                var c = text[i];
                if (c == '\n')
                {
                    line++;
                    i++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '#')
                {
                    while (i < text.Length && text[i] != '\n')
                    {
                        i++;
                    }
                }
                else if (c == '<')
                {
                    var name = new StringBuilder();
                    for (i++; i < text.Length && IsNameChar(text[i]); i++)
                    {
                        name.Append(text[i]);
                    }
                    if (name.Length == 0 || i == text.Length || text[i] != '>')
                    {
                        throw new GrammarSyntaxException(line, "a rule name must be letters, digits, '_', '-' or '.' between '<' and '>'.");
                    }
                    i++;
                    tokens.Add(new Token { Kind = TokenKind.RuleName, Text = name.ToString(), Line = line });
                }
                else if (c == ':' || c == '|' || c == ';')
                {
                    var kind = c == ':' ? TokenKind.Colon : c == '|' ? TokenKind.Bar : TokenKind.Semicolon;
                    tokens.Add(new Token { Kind = kind, Text = c.ToString(), Line = line });
                    i++;
                }
                else if (c == '>')
                {
                    throw new GrammarSyntaxException(line, "'>' without '<'.");
                }
                else
                {
                    var start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && Punctuation.IndexOf(text[i]) < 0)
                    {
                        i++;
                    }
                    tokens.Add(new Token { Kind = TokenKind.Word, Text = text.Substring(start, i - start), Line = line });
                }
            }
            tokens.Add(new Token { Kind = TokenKind.End, Line = line });
            return tokens;
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.';
        }
    }
}
