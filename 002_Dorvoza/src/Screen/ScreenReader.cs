using System.Collections.Generic;

using Dorvoza.Text;

namespace Dorvoza.Screen
{
    /// <summary>
    /// Helper class that reads a screen.
    /// </summary>
    public class ScreenReader
    {
        public IScreenData ScreenData { get; private set; }

        /// <summary>
        /// Creates a Screen Reader for the supplied screen.
        /// </summary>
        /// <param name="screenData">The {@link IScreenData} to be read.</param>
		public ScreenReader(IScreenData screenData)
        {
            ScreenData = screenData;
        }

        /// <summary>
        /// A Screen Reader will retrieve Text based on a Screen Location specification.  It will start at
        /// the supplied ScreenLocation and return text either until the end of the ScreenLocation's length
        /// specification or (if no length is supplied) that text returned is equal to the number of columns
        /// remaining on a line.
        /// </summary>
        /// <param name="location">The ScreenLocation indicating where to start reading.</param>
        /// <param name="removeUnderscores">True indicates that the returned text should replace all trailing
        /// underscores with blanks.  This is commonly done when reading protected text.</param>
        public string GetText(ScreenLocation location, bool removeUnderscores = false)
        {
            // With no length given, reading runs to the end of the start row.
            return GetText(location, location.Length(ScreenData.ScreenColumns), removeUnderscores);
        }

        public string GetText(ScreenLocation location, int textLength, bool removeUnderscores = false)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int maxRows = ScreenData.ScreenRows;
            int maxCols = ScreenData.ScreenColumns;

            int row = location.Row - 1;
            int col = location.Column - 1;

            // Start collecting the text as indicated.  If we come to the end of the row then we
            // will continue looking on the next row.

            for (int i = 0; i < textLength; ++i)
            {
                // Reading past the right edge wraps onto the next row at column 0 instead of
                // stopping.
                if (col >= maxCols)
                {
                    row += col / maxCols;
                    col %= maxCols;
                }

				// Text is cut short at the bottom of the screen, so the result can be shorter than
				// textLength.
				if (row >= maxRows) break;

                char c = ScreenData.CharAt(row, col, 0);

                // Hidden and NUL cells become one blank each, so each of these columns gives
                // exactly one character.
                if (ScreenData.AttributeAt(row, col).Hidden || c == '\0')
                {
                    sb.Append(' ');
                }
                else if (!TextCharacter.IsDoubleWideEndCharacter(c))
                {
                    for (int t = 0; t < ScreenData.ScriptCharsAt(row, col); t++)
                    {
                        sb.Append(ScreenData.CharAt(row, col, t));
                    }
                }

                ++col;
            }

            // Only trailing underscores become blanks; underscores followed by other text stay.
            if (removeUnderscores && sb.Length > 0)
            {
                int c = sb.Length;
                while (--c >= 0)
                {
                    if (sb[c] != '_') break;
                    sb[c] = ' ';
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Iterates through all characters at the specified screen Location
        /// </summary>
        public IEnumerable<char> CharactersAt(ScreenLocation location)
        {
            int row = location.Row - 1;
            int col = location.Column - 1;
            int maxRows = ScreenData.ScreenRows;
            int maxCols = ScreenData.ScreenColumns;
            int len = location.Length(maxCols);

            // Start collecting the text as indicated.  If we come to the end of the row then we
            // will continue looking on the next row.
            for (int count = 0; count < len; ++count)
            {
                if (col >= maxCols)
                {
                    row += col / maxCols;
                    col %= maxCols;
                }

                if(row >= maxRows) break;

                for (int i = 0; i < ScreenData.ScriptCharsAt(row, col); i++)
                {
                    yield return ScreenData.CharAt(row, col, i);
                }

                ++col;
            }
        }

        /// <summary>
        /// Searches from (row, col) onward, 0-based and across rows; on success row and col give
        /// the match start and len the columns matched, and on failure they are left unchanged with
        /// len 0.
        /// </summary>
        public bool ForwardFindText(ref int row, ref int col, out int len, string text)
        {
            int textLength = text.Length;
            // For example a 7-character text needs at least (7+2)/3 = 3 columns, so starts closer
            // than that to the row end are skipped.
            int minColumnsNeeded = (textLength + 2) / 3; // worst case is that all text chars could be double wide chars
            int searchCol = col;
            int maxRows = ScreenData.ScreenRows;
            int maxCols = ScreenData.ScreenColumns;
            int searchRow = row;

            for (; /*row*/ searchRow < maxRows; searchRow++)
            {
                for (; /*col*/ searchCol <= maxCols - minColumnsNeeded; searchCol++)
                {
                    // this is the index of text we are currently comparing.
                    //   it will be incremented at the end of every pass, so it will
                    //   also be a count of chars that matched.
                    int t = 0;
                    int currCol = searchCol;
                    int currLen = 0;
                    // A match never wraps onto the next row; currCol stops at maxCols.
                    for (; t < textLength && currCol < maxCols; currCol++)
                    {
                        for (int c = ScreenData.ScriptCharsAt(searchRow, currCol), ci = 0; ci < c; ci++)
                        {
                            char cellChar = ScreenData.CharAt(searchRow, currCol, ci);
                            if (t < text.Length && cellChar == text[t])
                            {
                                t++;
                                // len is only supposed to be the count of column we read, not the
                                //   count of text.  So if this is the first char, we incremenet.

                                // i.e. if text = "KM" and we find a 4 char cell "KMMW" we return 1 as a len, because
                                // there is only one column in that expression that has been matched
                                if (ci == 0) currLen++;
                            }
                            else if (TextCharacter.IsDoubleWideEndCharacter(cellChar) && c == 1)
                            {
                                // this logic is somewhat complicated.  Most of the time when have a double wide char
                                // we have a 2 character cell, with the terminating char (invalid char == 255)
                                // as a second character in the cell.  Noting the double wide, we also want to
                                // increase our length placeholder variable.  However, there is an instance
                                // where we have a single character cell that is simply flag with the double wide attribute.
                                //
                                // the screen will look as if it is expanded, but internally, only cell actually contains text.

                                currLen++;
                            }
                            else
                            {
                                // no match at this position; stop comparing.  The ref parameters are
                                //   only changed on success.
                                currCol = maxCols;
                                break;
                            }

                        }
                    }

                    // This is successful, we return the location, and the length of columns we have found!
                    if (t == textLength)
                    {
                        row = searchRow;
                        col = searchCol;
                        len = currLen;
                        return true;
                    }
                }
                // Only the first row searched starts at the given column; every later row starts
                // at column 0.
                searchCol = 0;
            }

            len = 0;
            return false;
        }
    }
}
