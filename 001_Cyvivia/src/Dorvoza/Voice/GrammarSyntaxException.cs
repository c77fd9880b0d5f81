using System;

namespace Dorvoza.Voice
{
    /// <summary>
    /// Thrown by <see cref="GrammarParser"/> for grammar text that it cannot read. The message
    /// starts with the line number, counted from 1.
    /// </summary>
    public class GrammarSyntaxException : FormatException
    {
        public GrammarSyntaxException(int line, string message)
            : base("Line " + line + ": " + message)
        {
            Line = line;
        }

        public int Line { get; }
    }
}
