using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dorvoza.Screen;
using Dorvoza.Text;

namespace Dorvoza.Parser
{
    /// <summary>
    /// Reads a screen into tokens, row by row: an EOL token ends each row and EOF follows the last.
    /// Blanks only separate tokens. Host input fields and runs of underscores are FIELD tokens.
    /// Tokens that start in a section marked in the ScannerParams come marked. HEADER, WHL and PN
    /// are not scanned: the screen builder decides headers from where the text stands.
    /// </summary>
    public class Scanner
    {
        private static readonly Dictionary<char, Symbol> PunctuationSymbols = new[]
        {
            Symbol.BACK_TICK, Symbol.TILDE, Symbol.BANG, Symbol.AT, Symbol.HASH, Symbol.DOLLAR, Symbol.PERCENT,
            Symbol.HAT, Symbol.AMPERSAND, Symbol.SPLAT, Symbol.LEFT_PAREN, Symbol.RIGHT_PAREN, Symbol.MINUS,
            Symbol.UNDERSCORE, Symbol.EQUAL, Symbol.PLUS, Symbol.LEFT_BRACKET, Symbol.LEFT_BRACE, Symbol.RIGHT_BRACKET,
            Symbol.RIGHT_BRACE, Symbol.BACK_SLASH, Symbol.PIPE, Symbol.SEMI_COLON, Symbol.COLON, Symbol.SINGLE_QUOTE,
            Symbol.DOUBLE_QUOTE, Symbol.COMMA, Symbol.LT, Symbol.DOT, Symbol.GT, Symbol.FORWARD_SLASH, Symbol.QUESTION
        }.ToDictionary(symbol => symbol.Value);

        /// <summary>
        /// Tried in order where a token starts. For example "F3=Exit" is a shortcut, "12/31/2024" a
        /// date, "10:30" a time, "Name....:" a word and a dot leader, "!!!" the frame of an ASCII
        /// message and "+=====+" a message header line.
        /// </summary>
        private static readonly KeyValuePair<Regex, Symbol>[] Patterns =
        {
            Pattern(@"_{2,}", Symbol.FIELD),
            Pattern(@"(?i:P?F\d{1,2})\s?[=-]\s?\p{L}\w*", Symbol.SHORTCUT),
            Pattern(@"\d{1,4}[/.-]\d{1,2}[/.-]\d{1,4}(?![\p{L}\p{N}])", Symbol.DATE),
            Pattern(@"\d{1,2}:\d{2}(:\d{2})?(?![\p{L}\p{N}])", Symbol.TIME),
            Pattern(@"(?:[\p{L}\p{N}]|_(?!_))+", Symbol.TEXT),
            Pattern(@"\.{3,}", Symbol.DOT_LEADER),
            Pattern(@"!{2,}", Symbol.MESSAGE_ASCII),
            Pattern(@"[+=*#-]{3,}", Symbol.MESSAGE_HEADER),
            Pattern(@"\0+", Symbol.CONTROL)
        };

        private readonly List<Token> _tokens = new List<Token>();
        private int _next;

        public Scanner(IScreenData screenData, ScannerParams scannerParams = null)
        {
            for (int row = 0; row < screenData.ScreenRows; row++)
            {
                ScanRow(screenData, row);
            }
            _tokens.Add(new Token(Symbol.EOF, null, 0, screenData.ScreenRows, 0));

            if (scannerParams != null)
            {
                foreach (var token in _tokens.Where(t => scannerParams.IsMarked(t.StartRow, t.StartCol, screenData.ScreenColumns)))
                {
                    token.Mark();
                }
            }
        }

        /// <summary>
        /// The next token; after the last, EOF again.
        /// </summary>
        public Token Next()
        {
            return _tokens[_next < _tokens.Count - 1 ? _next++ : _next];
        }

        private static KeyValuePair<Regex, Symbol> Pattern(string pattern, Symbol symbol)
        {
            return new KeyValuePair<Regex, Symbol>(new Regex(@"\G" + pattern), symbol);
        }

        private void ScanRow(IScreenData screenData, int row)
        {
            string line = ReadRow(screenData, row);
            var fields = (screenData.ScreenFields ?? new ScreenField[0])
                .Where(f => f.StartRow == row && f.Length > 0 && f.Type != ScreenField.FieldTypes.Protected)
                .GroupBy(f => f.StartCol)
                .ToDictionary(g => g.Key, g => g.First().Length);
            // A row framed by a bar at each end is a row of a message box.
            string trimmed = line.Trim(' ');
            int boxStart = trimmed.Length > 1 && trimmed[0] == '|' && trimmed[trimmed.Length - 1] == '|' ? line.IndexOf('|') : -1;
            int boxEnd = boxStart < 0 ? -1 : line.LastIndexOf('|');

            int col = 0;
            while (col < line.Length)
            {
                int length;
                if (fields.TryGetValue(col, out length))
                {
                    length = System.Math.Min(length, line.Length - col);
                    Add(Symbol.FIELD, line.Substring(col, length), row, col);
                    col += length;
                    continue;
                }
                char c = line[col];
                if (c == ' ')
                {
                    col++;
                    continue;
                }
                if (col == boxStart || col == boxEnd)
                {
                    Add(Symbol.MESSAGE_BOX, "|", row, col++);
                    continue;
                }
                var found = Patterns.Select(p => new { Match = p.Key.Match(line, col), Symbol = p.Value }).FirstOrDefault(p => p.Match.Success);
                if (found != null)
                {
                    Add(found.Symbol, found.Match.Value, row, col);
                    col += found.Match.Length;
                    continue;
                }
                Add(SymbolOf(c), c.ToString(), row, col++);
            }
            _tokens.Add(new Token(Symbol.EOL, null, 0, row, line.Length));
        }

        private void Add(Symbol symbol, string image, int row, int col)
        {
            _tokens.Add(new Token(symbol, image, row, col));
        }

        /// <summary>
        /// One character a column: hidden cells and double-wide end markers read as blanks.
        /// </summary>
        private static string ReadRow(IScreenData screenData, int row)
        {
            var sb = new StringBuilder(screenData.ScreenColumns);
            for (int col = 0; col < screenData.ScreenColumns; col++)
            {
                char c = screenData.CharAt(row, col);
                bool blank = screenData.AttributeAt(row, col).Hidden || TextCharacter.IsDoubleWideEndCharacter(c) || (c != '\0' && char.IsWhiteSpace(c));
                sb.Append(blank ? ' ' : c);
            }
            return sb.ToString();
        }

        private static Symbol SymbolOf(char c)
        {
            Symbol symbol;
            if (PunctuationSymbols.TryGetValue(c, out symbol)) return symbol;
            if (c >= '\u2500' && c <= '\u257F') return Symbol.BOX_DRAWING;
            if (char.IsControl(c)) return Symbol.CONTROL;
            if (char.IsPunctuation(c) || char.IsSymbol(c)) return Symbol.PUNCTUATION;
            return Symbol.UNKNOWN_SYMBOL;
        }
    }
}
