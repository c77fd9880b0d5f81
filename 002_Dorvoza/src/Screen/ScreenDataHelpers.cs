/*
 * Extension methods that read the characters of screen cells from an IScreenData, where one cell
 * can hold several characters and ScriptCharsAt gives how many. Each method calls CharAt for every
 * index from 0 up to that count and returns the result as a string, an array, text appended to the
 * caller's StringBuilder, or a lazy sequence along a row. Row and column go straight to
 * IScreenData unchanged, and the xmlSafe option passes each character through
 * TextCharacter.GetXMLSafeCharacter first.
 */
using System.Collections.Generic;

using Dorvoza.Text;

namespace Dorvoza.Screen
{
    public static class ScreenDataHelpers
    {
        public static string TextAtPosition(this IScreenData screen, int row, int col, bool xmlSafe = false)
        {
            int charsAtPos = screen.ScriptCharsAt(row, col);

            // A one-character cell skips the StringBuilder; a count of zero falls to the loop and
            // yields an empty string.
            if (charsAtPos == 1)
            {
                return xmlSafe ? TextCharacter.GetXMLSafeCharacter(screen.CharAt(row, col, 0)).ToString() :
                    screen.CharAt(row, col, 0).ToString();
            }
            else
            {
                var sb = new System.Text.StringBuilder(charsAtPos);
                for (int i = 0; i < charsAtPos; i++)
                {
                    if (xmlSafe)
                    {
                        sb.Append(TextCharacter.GetXMLSafeCharacter(screen.CharAt(row, col, i)));
                    }
                    else
                    {
                        sb.Append(screen.CharAt(row, col, i));
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Same cell read as TextAtPosition but with no xmlSafe option; a cell with no characters
        /// gives a zero-length array.
        /// </summary>
        public static char[] CharsAt(this IScreenData screen, int row, int col)
        {
            int charsAtPos = screen.ScriptCharsAt(row, col);
            char[] chars = new char[charsAtPos];

            for (int i = 0; i < charsAtPos; i++)
            {
                chars[i] = screen.CharAt(row, col, i);
            }

            return chars;
        }

        /// <summary>
        /// Appends into the caller's builder and returns that same builder, so calls can be
        /// chained.
        /// </summary>
        public static System.Text.StringBuilder Append(this System.Text.StringBuilder sb, IScreenData screen, int row, int col, bool xmlSafe = false)
        {
            int charsAt = screen.ScriptCharsAt(row, col);
            for (int i = 0; i < charsAt; i++)
            {
                if (xmlSafe)
                {
                    sb.Append(TextCharacter.GetXMLSafeCharacter(screen.CharAt(row, col, i)));
                }
                else
                {
                    sb.Append(screen.CharAt(row, col, i));
                }
            }
            return sb;
        }

        /// <summary>
        /// Produces an IEnumerable sequence of all characters on the given row, from col up until the
        /// end of that row.  Hidden cells produce a blank.
        /// </summary>
        public static IEnumerable<char> LineCharsStartingAt(this IScreenData screen, int row, int col, bool skipDoubleWide = true)
        {
            // The col parameter is the loop cursor, and nothing runs until the sequence is
            // enumerated, so the screen is read when it is enumerated.
            int maxCol = screen.ScreenColumns;

            for (; /* col */ col < maxCol; col++)
            {
                if (screen.AttributeAt(row, col).Hidden == false) {
                    for (int t = 0; t < screen.ScriptCharsAt(row, col); t++) {
                        char c = screen.CharAt(row, col, t);

                        // Double wide end characters are left out.
                        if (skipDoubleWide && TextCharacter.IsDoubleWideEndCharacter(c))
                        {
                            // Only this character is dropped; later characters of the same cell
                            // are still yielded.
                            continue;
                        }

                        yield return c;
                    }
                }
                else {
                    // A hidden cell yields exactly one blank, whatever its character count.
                    yield return ' ';
                }
            }
        }
    }
}
