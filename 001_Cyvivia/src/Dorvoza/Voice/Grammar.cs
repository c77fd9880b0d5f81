using System.Collections.Generic;

namespace Dorvoza.Voice
{
    /// <summary>
    /// A speech grammar as <see cref="GrammarParser"/> reads it: its rules in the order of the
    /// text. The first rule is the root, the one the recognizer listens for; the others are only
    /// reached through references.
    /// </summary>
    public class Grammar
    {
        internal Grammar(IReadOnlyList<GrammarRule> rules)
        {
            Rules = rules;
        }

        public IReadOnlyList<GrammarRule> Rules { get; }
    }

    /// <summary>
    /// A named rule. It matches any one of its alternatives, and an alternative matches its items
    /// spoken in order.
    /// </summary>
    public class GrammarRule
    {
        internal GrammarRule(string name, IReadOnlyList<IReadOnlyList<GrammarItem>> alternatives)
        {
            Name = name;
            Alternatives = alternatives;
        }

        /// <summary>
        /// The name without its angle brackets.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Never empty, and no alternative is empty.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<GrammarItem>> Alternatives { get; }
    }

    /// <summary>
    /// A word to be spoken, or a reference to another rule of the same grammar.
    /// </summary>
    public class GrammarItem
    {
        internal GrammarItem(string text, bool isRuleReference)
        {
            Text = text;
            IsRuleReference = isRuleReference;
        }

        /// <summary>
        /// The word, or the referenced rule's name without its angle brackets.
        /// </summary>
        public string Text { get; }

        public bool IsRuleReference { get; }
    }
}
