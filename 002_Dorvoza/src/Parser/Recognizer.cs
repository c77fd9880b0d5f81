using System.Collections.Generic;

namespace Dorvoza.Parser
{
    /// <summary>
    /// The recognizer file model that RecognizerReader reads: a recognizer holds grammar and
    /// stream matchers; a stream matcher holds a pattern of lists, choices and single matches.
    /// </summary>
    public interface IMatcher
    {
    }

    public interface IMatchContainer : IMatcher
    {
        void Add(IMatcher matcher);
    }

    public class Recognizer : List<IMatcher>
    {
    }

    /// <summary>
    /// Matchers that must all match, one after another.
    /// </summary>
    public class MatchList : List<IMatcher>, IMatchContainer
    {
    }

    /// <summary>
    /// Matchers of which one must match.
    /// </summary>
    public class MatchChoice : List<IMatcher>, IMatchContainer
    {
    }

    /// <summary>
    /// One token, matched by grammar, regex pattern, symbol name or text, Min to Max times.
    /// </summary>
    public class Match : IMatcher
    {
        public enum TypeOf { Grammar, Pattern, Symbol, Text }

        public TypeOf Type { get; set; }
        public string Value { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }

        public void SetMin(string min)
        {
            Min = ParseCount(min);
        }

        public void SetMax(string max)
        {
            Max = ParseCount(max);
        }

        /// <summary>
        /// "*" or "unbounded" is no limit.
        /// </summary>
        private static int ParseCount(string count)
        {
            return count == "*" || count == "unbounded" ? int.MaxValue : int.Parse(count);
        }
    }

    /// <summary>
    /// A token whose characters all lie from FirstCharacter to LastCharacter.
    /// </summary>
    public class MatchCharacters : IMatcher
    {
        public char FirstCharacter { get; set; }
        public char LastCharacter { get; set; }
    }

    /// <summary>
    /// Keywords that a grammar matcher requires.
    /// </summary>
    public class MatchRequired : List<string>
    {
    }

    /// <summary>
    /// A named list of keywords.
    /// </summary>
    public class ScreenGrammar : List<string>
    {
        public string Name { get; set; }
    }
}
