/*
 * A Token is one lexed piece of a screen: its Symbol, text image, length and start row and column,
 * plus its slot in a TokenStream, which lets it reach its neighbours and create iterators. It also
 * carries two flags: a plain mark, and a tentative transaction mark that Commit turns into a plain
 * mark and Rollback discards. Position helpers compare tokens by row and column for layout checks.
 */
using System.Text;
namespace Dorvoza.Parser
{
    public class Token: IMarkableExperimental
    {
        private readonly Symbol symbol;
        private readonly string image;
        /// <summary>
        /// Size in columns, taken from the image length unless given explicitly, and 0 for a null
        /// image.
        /// </summary>
        private int length;

        private TokenStream tokenStream;

        public int StartRow { get; set; }
        public int StartCol { get; set; }

        /// <summary>
        /// Index within tokenStream. SetTokenStreamAndIndex sets both together, and until then they
        /// stay 0 and null.
        /// </summary>
        private int tokenIndex;

        /// <summary>
        /// Used as booleans: only 0 and 1 are ever written to these.
        /// </summary>
        private int txMarked;
        private int marked;

        public int Position
        {
            get { return this.tokenIndex; }
        }

        /// <summary>
        /// The image is the symbol's text, e.g. "!" for BANG or "&lt;EOL&gt;" for EOL, and row and
        /// column are both -1.
        /// </summary>
        public Token(Symbol symbol) : this(symbol, symbol.ToString(), -1, -1)
        {
        }

        public Token(Symbol symbol, string image, int foundRow, int foundCol) : this(symbol, image, image != null ? image.Length : 0, foundRow, foundCol)
        {

        }

        public Token(Symbol symbol, string image, int length) : this(symbol, image, length, -1, -1)
        {
        }

        public Token(Symbol symbol, string image, int length, int foundRow, int foundCol)
        {
            this.symbol = symbol;
            this.image = image;
            this.length = length;
            this.StartRow = foundRow;
            this.StartCol = foundCol;
        }

        public Symbol GetSymbol()
        {
            return this.symbol;
        }

        public string GetImage()
        {
            return this.image;
        }

        public int GetSize()
        {
            return this.length;
        }

        public TokenStream GetTokenStream()
        {
            return this.tokenStream;
        }


        public int GetTokenStreamIndex()
        {
            return this.tokenIndex;
        }

        /// <summary>
        /// Mark flags come first, e.g. a marked TEXT token "Qty" prints as [m/&lt;TEXT&gt;Qty].
        /// Only TEXT tokens append their image.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append('[');
            if (this.IsMarked()) buffer.Append('m');
            if (this.IsTxMarked()) buffer.Append("m#");
            if (buffer.Length > 1) buffer.Append('/');
            buffer.Append(this.symbol);
            if (this.symbol == Symbol.TEXT)
                buffer.Append(image);
            buffer.Append(']');
            return buffer.ToString();
        }


        public void SetTokenStreamAndIndex(TokenStream stream, int index)
        {
            this.tokenStream = stream;
            this.tokenIndex = index;
        }

        /// <summary>
        /// Returns null when the token has no stream or the stream reports the previous index as
        /// invalid; GetNext below does the same for the following index.
        /// </summary>
        public Token GetPrevious()
        {
            Token prev = null;
            if (this.tokenStream != null && this.tokenStream.IsValid(this.tokenIndex - 1))
                prev = this.tokenStream.Get(this.tokenIndex - 1);
            return prev;
        }

        public Token GetNext()
        {
            Token next = null;
            if (this.tokenStream != null && this.tokenStream.IsValid(this.tokenIndex + 1))
                next = this.tokenStream.Get(this.tokenIndex + 1);
            return next;
        }

        public void Mark()
        {
            this.marked = 1;
        }

        public void Unmark()
        {
            this.marked = 0;
        }

        public bool IsMarked()
        {
            return this.marked > 0;
        }

        public bool IsTxMarked()
        {
            return this.txMarked > 0;
        }

        public void TxMark()
        {
            this.txMarked = 1;
        }

        /// <summary>
        /// Promotes a pending transaction mark to a plain mark, and does nothing when there is
        /// none.
        /// </summary>
        public void Commit()
        {
            if (this.txMarked > 0)
            {
                this.marked = 1;
                this.txMarked = 0;
            }
        }

        /// <summary>
        /// Drops only the pending transaction mark; a plain mark set earlier stays.
        /// </summary>
        public void Rollback()
        {
            if (this.txMarked > 0)
            {
                this.txMarked = 0;
            }
        }

        public ITokenStreamIterator Iterator()
        {
            return new TokenStreamIterator(this.tokenStream, this.tokenIndex);
        }


        /// <summary>
        /// Only TEXT tokens can be numeric, and int.TryParse decides: "42" gives 42 and true, while
        /// "4A" gives 0 and false.
        /// </summary>
        public bool IsNumeric(out int numeric)
        {
            if (this.GetSymbol() == Symbol.TEXT)
            {
                return int.TryParse(this.GetImage(), out numeric);
            }
            else
            {
                numeric = 0;
                return false;
            }
        }

        public bool HasColumnIntersection(int column)
        {
            return this.HasColumnIntersection(column, 1);
        }

        /// <summary>
        /// Inclusive span overlap: the token covers StartCol to StartCol+size-1, and the probe
        /// covers column to column+length-1. E.g. StartCol 5 and size 3 cover 5..7, so column 7
        /// intersects, while column 8 fails the second test since 7 &lt; 8. A length below 1 or a
        /// negative column gives false.
        /// </summary>
        public bool HasColumnIntersection(int column, int length)
        {
            var size  = this.GetSize();

            if (length < 1 || column < 0)
                return false;

            if (column + length - 1 < this.StartCol)
                return false;

            if (this.StartCol + size - 1 < column)
                return false;

            return true;
        }

        /// <summary>
        /// Returns this token if it has either mark. Otherwise it walks forward and returns the
        /// first marked or tx-marked token, or the EOL or EOF token that ends the row, or null if
        /// the stream runs out first. Callers must check the result's symbol, since it need not be
        /// marked.
        /// </summary>
        public Token GetNextMarkedTokenInRow()
        {
            if (this.IsMarked() || this.IsTxMarked()) return this;

            var curr = this.GetNext();

            while (curr != null && !curr.IsMarked() && !curr.IsTxMarked() && curr.GetSymbol() != Symbol.EOL && curr.GetSymbol() != Symbol.EOF)
            {
                curr = curr.GetNext();
            }


            return curr;
        }

        /// <summary>
        /// Row-major comparison; a token exactly at (row, col) is neither before nor after that
        /// position.
        /// </summary>
        public bool BeforePosition(int row, int col)
        {
            return StartRow < row || (StartRow == row && StartCol < col);
        }

        public bool AfterPosition(int row, int col)
        {
            return StartRow > row || (StartRow == row && StartCol > col);
        }

        public bool AlignsLeft(Token other) { return this.StartCol == other.StartCol; }

        /// <summary>
        /// Compares end columns, e.g. StartCol 2 with length 5 and StartCol 4 with length 3 both
        /// end at 7.
        /// </summary>
        public bool AlignsRight(Token other) { return this.StartCol + this.length == other.StartCol + other.length; }
    }
}
