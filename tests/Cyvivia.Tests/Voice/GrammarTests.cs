/*
 * Checks that grammar text parses and writes back in one normalized form, and that a syntax error
 * names its line.
 */
using System.IO;
using System.Text;
using Dorvoza.Voice;
using Xunit;

namespace Cyvivia.Tests.Voice
{
    public class GrammarTests
    {
        private static string Write(Grammar grammar)
        {
            var stream = new MemoryStream();
            new GrammarWriter().Write(grammar, stream);
            // Decodes as UTF-8 so that non-ASCII words such as très come back intact.
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        [Fact]
        public void LooseGrammarIsWrittenNormalizedAndReadsBackTheSame()
        {
            var text = "# answers\r\n<answer>:yes|  très bien\n   | <number>   items;\n<number> : one | two\n\t| three ;";

            var written = Write(new GrammarParser().Parse(text));

            // The comment is dropped, CRLF and tab runs collapse, and a rule split over lines is
            // joined into one line of single-spaced alternatives.
            Assert.Equal("<answer> : yes | très bien | <number> items ;\n<number> : one | two | three ;\n", written);
            // Parsing the normalized text again writes it out unchanged.
            Assert.Equal(written, Write(new GrammarParser().Parse(written)));
        }

        [Fact]
        public void SyntaxErrorReportsItsLine()
        {
            var text = "<answer> : yes | no ;\n\n<number> one | two ;\n";

            var error = Assert.Throws<GrammarSyntaxException>(() => new GrammarParser().Parse(text));

            Assert.Equal(3, error.Line);
            Assert.StartsWith("Line 3: expected ':' after <number>", error.Message);
        }
    }
}
