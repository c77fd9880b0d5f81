using System.IO;
using System.Linq;
using System.Text;

namespace Dorvoza.Voice
{
    /// <summary>
    /// Writes a grammar in the notation that <see cref="GrammarParser"/> reads, normalized: one rule
    /// a line in the grammar's order, single spaces between items and around ":" and "|", each line
    /// ending in " ;" and "\n", UTF-8 without a byte order mark. Parsing the output gives the same
    /// grammar; comments and the original layout are not kept.
    /// </summary>
    public class GrammarWriter
    {
        /// <summary>
        /// Leaves the stream open, positioned after the text.
        /// </summary>
        public void Write(Grammar grammar, Stream stream)
        {
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                writer.NewLine = "\n";
                foreach (var rule in grammar.Rules)
                {
                    var alternatives = rule.Alternatives.Select(a => string.Join(" ", a.Select(Format)));
                    writer.WriteLine("<" + rule.Name + "> : " + string.Join(" | ", alternatives) + " ;");
                }
            }
        }

        private static string Format(GrammarItem item)
        {
            return item.IsRuleReference ? "<" + item.Text + ">" : item.Text;
        }
    }
}
