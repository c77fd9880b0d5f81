/*
 * A 1-based screen position with an optional length, where the END_OF_LINE length means up to the
 * end of the row, resolved against a column count the caller passes in. Parse reads the bracket
 * shorthand that ToString writes. A row text containing row is evaluated against
 * ScreenLocationContext.Row for the current thread, so that value must be set on the same thread
 * before parsing. Contains and DistanceFromPosition take a 0-based row and column, unlike the
 * location's own values.
 */
namespace Dorvoza.Screen
{
    public class ScreenLocation
    {
        /// <summary>
        /// Sentinel length meaning the location runs to the end of its row.
        /// </summary>
        public const int END_OF_LINE = -1;

        private const int npos = -1;
        private const int DEFAULT_COLUMN = 1;
        private int _length;

        public int Row { get; private set; }
        public int Column { get; private set; }

        public ScreenLocation(int row, int column, int length)
        {
            Row = row;
            Column = column;
            _length = length;
        }

        public ScreenLocation(int row, int column)
        {
            Row = row;
            Column = column;
            _length = END_OF_LINE;
        }

		public ScreenLocation(int row)
        {
            Row = row;
            Column = DEFAULT_COLUMN;
            _length = END_OF_LINE;
        }

        /// <summary>
        /// Example: column 5 with END_OF_LINE on an 80-column screen gives 80 - 4 = 76, covering
        /// columns 5 through 80.
        /// </summary>
        public int Length(int maxColumns) {

            if (_length == END_OF_LINE) {
                return maxColumns - (Column - 1);
            }
            return _length;
        }

        /// <summary>
        /// Parses a screen location from Short Hand:
        /// 
        /// Syntax:
        ///   [ +/- row, +/-column:+length ]
        ///   
        /// Where row (or column or length) may also be a literal expression related to the screen location,
        /// i.e.:  
        ///   '[ ${row+1}, 2]' will place the cursor on 
        ///      the next screen row at column 2
        /// </summary>
        public static ScreenLocation Parse(string shorthand)
        {
            if (shorthand == null) return null;
            int positionOfBracket = shorthand.IndexOf('[');
            int positionOfComma = shorthand.IndexOf(',');
            int positionOfColon = shorthand.IndexOf(':');
            int positionOfCloseBracket = shorthand.IndexOf(']');

            if (positionOfBracket == npos || positionOfCloseBracket == npos) 
            {
                return null;
            }

            // The row text ends at the first comma, colon or close bracket found anywhere in the
            // string; for [3,10:5] the row, column and length substrings are 3, 10 and 5.
            int lengthOfRowSpecifier =
                (positionOfComma != npos ? positionOfComma - positionOfBracket :
                  (positionOfColon != npos ? positionOfColon - positionOfBracket : positionOfCloseBracket - positionOfBracket)) - 1;

            int row = evalRow(shorthand.Substring(positionOfBracket + 1, lengthOfRowSpecifier).Trim());

            if (positionOfComma != npos)
            {
                lengthOfRowSpecifier = (positionOfColon != npos ? positionOfColon - positionOfComma : positionOfCloseBracket - positionOfComma) - 1;
                // int.Parse accepts a leading sign and throws on non-numeric text; only the row
                // takes an expression.
                int column = int.Parse(shorthand.Substring(positionOfComma + 1, lengthOfRowSpecifier).Trim());
                if (positionOfColon != npos)
                {
                    lengthOfRowSpecifier = (positionOfCloseBracket - positionOfColon - 1);
                    int length = int.Parse(shorthand.Substring(positionOfColon + 1, lengthOfRowSpecifier).Trim());
                    return new ScreenLocation(row, column, length);
                }
                else
                {
                    return new ScreenLocation(row, column);
                }
            }
            else
            {
                // Row only: column 1 through the end of the row.
                return new ScreenLocation(row);
            }
        }

        private static int evalRow(string s)
        {
            // Example: with the context Row at 4, row+1 evaluates to 5; text without row must be a
            // plain integer.
            if (s.Contains("row"))
            {
                var factory = Javax.EL.ExpressionFactory.newInstance();
                ScreenLocationContext context = ScreenLocationContext.Get();
                Odysseus.EL.Util.SimpleContext elContext = new Odysseus.EL.Util.SimpleContext();

                elContext.setVariable("row", factory.createValueExpression(context.Row, typeof(int)));
                // The row is written either as an expression, ${row+1}, or as its inside, row+1,
                // which the tripled braces wrap into ${row+1}.
                string expr = s.StartsWith("${") ? s : string.Format("${{{0}}}", s);
                return System.Convert.ToInt32(factory.createValueExpression(elContext, expr, typeof(int)).getValue(elContext));
            }
            else
            {
                return int.Parse(s);
            }
        }

        public bool Contains(int row, int col, int maxCols)
        {
            // Distance is a linear offset over the whole screen, so a location can contain
            // positions that wrap onto following rows. Example: [3,5:4] on 80 columns with 0-based
            // row 2, column 6 gives 166 - 164 = 2, which is below 4, so true.
            var distance = DistanceFromPosition(row, col, maxCols);

            if (distance < 0) return false;

            int length = Length(maxCols);

            return distance < length;
        }

        public int DistanceFromPosition(int row, int col, int maxCols)
        {
            int thisPosition = (Row - 1) * maxCols + (Column - 1);
            return (row * maxCols + col) - thisPosition;
        }

        /// <summary>
        /// The output parses back with Parse into the same row, column and length.
        /// </summary>
        public override string ToString()
        {
            return _length == END_OF_LINE ? 
                string.Format("[{0},{1}]", Row, Column) : 
                string.Format("[{0},{1}:{2}]", Row, Column, _length);
        }
    }

    public class ScreenLocationContext
    {
        /// <summary>
        /// Each thread has its own context, so one thread's Row never reaches another thread's
        /// parse.
        /// </summary>
        private static readonly System.Threading.ThreadLocal<ScreenLocationContext> MyThreadLocal
             = new System.Threading.ThreadLocal<ScreenLocationContext>();

        public int Row { get; set; }

        /// <summary>
        /// A thread with no context yet gets a new one whose Row is 0.
        /// </summary>
        public static ScreenLocationContext Get()
        {
            ScreenLocationContext context = MyThreadLocal.Value;
            if (context == null)
            {
                context = new ScreenLocationContext();
                MyThreadLocal.Value = context;
            }

            return context;
        }
    }
}
