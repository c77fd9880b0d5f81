/*
 * Reads an XML stream of recognizers and screen grammars into object lists. Read walks the whole
 * document and hands each recognizer or screen-grammar element to its parser. Each parser reads
 * its own attributes, then consumes nodes up to its matching end tag, so Read resumes after that
 * element. Stream matchers and the match-list and match-choice containers nest through
 * ParseWidget, which adds parsed match, match-list, match-choice and match-characters elements to
 * their parent. Grammar matchers instead collect match-required keyword lists, and element names
 * no parser handles are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Dorvoza.Parser;

namespace Dorvoza.Template.IO
{
    public class RecognizerReader
    {
        /// <summary>
        /// Names are compared exactly against reader.Name, which is the qualified name, so an
        /// element or attribute written with a namespace prefix is not recognized.
        /// </summary>
        public const string ELEMENT_PREDICTIVE_REFORMATTING = "predictive-reformatting";
        public const string ELEMENT_SCREEN_RECOGNITION = "screen-recognition";
        public const string ELEMENT_RECOGNIZER = "recognizer";

        public const string ELEMENT_GRAMMAR_MATCHER = "grammar-matcher";
        public const string ELEMENT_STREAM_MATCHER = "stream-matcher";
        public const string ELEMENT_MATCH_LIST = "match-list";
        public const string ELEMENT_MATCH_CHOICE = "match-choice";
        public const string ELEMENT_MATCH = "match";
        public const string ELEMENT_MATCH_CHARACTERS = "match-characters";
        public const string ELEMENT_MATCH_REQUIRED = "match-required";
        public const string ELEMENT_SCREEN_GRAMMARS = "screen-grammars";
        public const string ELEMENT_SCREEN_GRAMMAR = "screen-grammar";
        public const string ELEMENT_KEYWORD = "keyword";

        public const string ATTR_GRAMMAR = "grammar";
        public const string ATTR_RETURN_TRUE = "return-true";
        public const string ATTR_RETURN_FALSE = "return-false";
        public const string ATTR_MIN = "min";
        public const string ATTR_MAX = "max";
        public const string ATTR_SYMBOL = "symbol";
        public const string ATTR_PATTERN = "pattern";
        public const string ATTR_TEXT = "text";
        public const string ATTR_CHOICE = "choice";
        public const string ATTR_FIRST_CHARACTER = "first-character";
        public const string ATTR_LAST_CHARACTER = "last-character";
        public const string ATTR_NAME = "name";

        /// <summary>
        /// Both lists are returned even when empty. A recognizer or screen-grammar element is
        /// picked up wherever it sits, as long as no other parser has already consumed it, because
        /// this loop does not track nesting.
        /// </summary>
        public Tuple<IList<Recognizer>, IList<ScreenGrammar>> Read(Stream inputStream)
        {
            IList<Recognizer> recognizers = new List<Recognizer>();
            IList<ScreenGrammar> screenGrammars = new List<ScreenGrammar>();

            using (var reader = XmlReader.Create(inputStream))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case ELEMENT_RECOGNIZER:
                                var recognizer = ParseRecognizer(reader);
                                if (recognizer != null)
                                {
                                    recognizers.Add(recognizer);
                                }
                                break;
                            case ELEMENT_SCREEN_GRAMMAR:
                                var screenGrammar = ParseScreenGrammar(reader);
                                if (screenGrammar != null)
                                {
                                    screenGrammars.Add(screenGrammar);
                                }
                                break;
                        }
                    }
                }
            }

            // Item1 holds the recognizers and Item2 the screen grammars, each in document order.
            return new Tuple<IList<Recognizer>, IList<ScreenGrammar>>(recognizers, screenGrammars);
        }

        /// <summary>
        /// Collects grammar-matcher and stream-matcher children in document order. Other child
        /// elements add nothing, but their descendants are still scanned by this loop, so a matcher
        /// nested inside an unknown element is still added.
        /// </summary>
        private Recognizer ParseRecognizer(XmlReader reader)
        {
            var recognizer = new Recognizer();
            // A self-closed recognizer element has no end tag, so nothing more is read for it.
            if (reader.IsEmptyElement)
                return recognizer;

            while (reader.Read())
            {
                // Only the element name decides where the recognizer ends, so the first recognizer
                // end tag seen closes it.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_RECOGNIZER))
                    break;
                
                if (reader.NodeType == XmlNodeType.Element)
                {
                    IMatcher child;
                    switch (reader.Name)
                    {
                        case ELEMENT_GRAMMAR_MATCHER:
                            child = ParseGrammarMatcher(reader);
                            recognizer.Add(child);
                            break;
                        case ELEMENT_STREAM_MATCHER:
                            child = ParseStreamMatcher(reader);
                            recognizer.Add(child);
                            break;
                    }
                }
            }
            return recognizer;
        }

        private GrammarMatcher ParseGrammarMatcher(XmlReader reader)
        {
            var grammarMatcher = new GrammarMatcher();
            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_GRAMMAR))
                {
                    grammarMatcher.Grammar = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_RETURN_FALSE))
                {
                    grammarMatcher.ReturnFalse = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_RETURN_TRUE))
                {
                    grammarMatcher.ReturnTrue = reader.Value;
                }
                // IsEmptyElement is meaningful only on the element node. Without moving back from
                // the last attribute, a self-closed element would look open, and the loop below
                // would read past it into the parent's nodes.
                reader.MoveToElement();
            }
            // A self-closed element has no end tag to wait for. Returning here keeps the loop from
            // consuming the following siblings.
            if (reader.IsEmptyElement)
                return grammarMatcher;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_GRAMMAR_MATCHER))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case ELEMENT_MATCH_REQUIRED:
                            MatchRequired matchRequired = ParseMatchRequired(reader);
                            grammarMatcher.Add(matchRequired);
                            break;
                    }
                }
            }

            return grammarMatcher;
        }

        private StreamMatcher ParseStreamMatcher(XmlReader reader)
        {
            var streamMatcher = new StreamMatcher();
            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_RETURN_FALSE))
                {
                    streamMatcher.ReturnFalse = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_RETURN_TRUE))
                {
                    streamMatcher.ReturnTrue = reader.Value;
                }
                reader.MoveToElement();
            }
            if (reader.IsEmptyElement)
                return streamMatcher;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_STREAM_MATCHER))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Each child element is dispatched by name to ParseWidget. Because the child
                    // parsers consume through their own end tags, this loop next sees the
                    // following sibling.
                    ParseWidget(reader, streamMatcher);
                }
            }

            return streamMatcher;
        }

        /// <summary>
        /// Shared by stream-matcher, match-list and match-choice, so containers nest to any depth
        /// by mutual recursion. An unknown element name adds nothing, and its descendants are then
        /// read by the calling loop.
        /// </summary>
        private void ParseWidget(XmlReader reader, IMatchContainer parent)
        {
            switch (reader.Name)
            {
                case ELEMENT_MATCH_LIST:
                    var matchList = ParseMatchList(reader);
                    if (matchList != null)
                        parent.Add(matchList);
                    break;
                case ELEMENT_MATCH_CHOICE:
                    var matchChoice = ParseMatchChoice(reader);
                    if (matchChoice != null)
                        parent.Add(matchChoice);
                    break;
                case ELEMENT_MATCH:
                    var match = ParseMatch(reader);
                    if (match != null)
                        parent.Add(match);
                    break;
                case ELEMENT_MATCH_CHARACTERS:
                    var matchCharacters = ParseMatchCharacters(reader);
                    if (matchCharacters != null)
                        parent.Add(matchCharacters);
                    break;
            }
        }

        /// <summary>
        /// As with recognizer, an empty match-list or match-choice element returns before
        /// reading on.
        /// </summary>
        private MatchList ParseMatchList(XmlReader reader)
        {
            var matchList = new MatchList();
            if (reader.IsEmptyElement)
                return matchList;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_MATCH_LIST))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    ParseWidget(reader, matchList);
                }
            }
            return matchList;
        }

        private MatchChoice ParseMatchChoice(XmlReader reader)
        {
            var matchChoice = new MatchChoice();
            if (reader.IsEmptyElement)
                return matchChoice;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_MATCH_CHOICE))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    ParseWidget(reader, matchChoice);
                }
            }
            return matchChoice;
        }

        private Match ParseMatch(XmlReader reader)
        {
            // Min and Max start at 1, so a match element without min or max attributes keeps 1 for
            // both.
            var match = new Match()
            {
                Min = 1,
                Max = 1
            };
            if (reader.HasAttributes)
            {
                // The type attributes are checked in the order grammar, pattern, symbol, text, and
                // each one overwrites Type and Value. When several are present, the last one
                // checked wins: grammar='G' with text='x' yields Type Text and Value 'x'.
                if (reader.MoveToAttribute(ATTR_GRAMMAR))
                {
                    match.Type = Match.TypeOf.Grammar;
                    match.Value = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_PATTERN))
                {
                    match.Type = Match.TypeOf.Pattern;
                    match.Value = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_SYMBOL))
                {
                    match.Type = Match.TypeOf.Symbol;
                    match.Value = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_TEXT))
                {
                    match.Type = Match.TypeOf.Text;
                    match.Value = reader.Value;
                }
                if (reader.MoveToAttribute(ATTR_MIN))
                {
                    match.SetMin(reader.Value);
                }
                if (reader.MoveToAttribute(ATTR_MAX))
                {
                    match.SetMax(reader.Value);
                }
                reader.MoveToElement();
            }
            if (reader.IsEmptyElement)
                return match;

            // Child content of a match is not used; this loop only skips ahead to the match end
            // tag.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_MATCH))
                    break;
            }
            return match;
        }

        private MatchCharacters ParseMatchCharacters(XmlReader reader)
        {
            var matchCharacters = new MatchCharacters();
            if (reader.HasAttributes)
            {
                if(reader.MoveToAttribute(ATTR_FIRST_CHARACTER))
                {
                    // Both character bounds go through ParseChar, so they are written as numeric
                    // code points rather than literal characters.
                    matchCharacters.FirstCharacter = ParseChar(reader.Value);
                }
                if(reader.MoveToAttribute(ATTR_LAST_CHARACTER))
                {
                    matchCharacters.LastCharacter = ParseChar(reader.Value);
                }
                reader.MoveToElement();
            }
            if (reader.IsEmptyElement)
                return matchCharacters;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_MATCH_CHARACTERS))
                    break;
            }
            return matchCharacters;
        }

        /// <summary>
        /// A leading lowercase 0x selects hexadecimal and anything else decimal, so '0x41' and '65'
        /// both give 'A'. An uppercase 0X or a non-numeric value makes int.Parse throw, and the
        /// unchecked char cast keeps only the low 16 bits of larger values.
        /// </summary>
        private char ParseChar(string s)
        {
            if (s.StartsWith("0x"))
            {
                var sb = new StringBuilder(s);
                sb.Remove(0, 2);
                // NumberStyles.HexNumber does not accept the 0x prefix, which is why it is
                // stripped first.
                return (char) int.Parse(sb.ToString(), NumberStyles.HexNumber);
            }
            return (char) int.Parse(s);
        }

        private MatchRequired ParseMatchRequired(XmlReader reader)
        {
            var matchRequired = new MatchRequired();
            if (reader.IsEmptyElement)
                return matchRequired;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_MATCH_REQUIRED))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    string keyword;
                    switch (reader.Name)
                    {
                        case ELEMENT_KEYWORD:
                            // ParseKeyword reads one node further, onto the keyword's text. The
                            // keyword's end tag is then passed over by this loop's own reads.
                            keyword = ParseKeyword(reader);
                            if (keyword != null)
                                matchRequired.Add(keyword);
                            break;
                    }
                }
            }
            return matchRequired;
        }

        /// <summary>
        /// Returns the keyword's text only when the very next node is a text node. An empty keyword
        /// element, or one whose first child is a comment, CDATA or an element, yields null, and
        /// the callers leave it out. The reader is left on the text node, so the caller's next Read
        /// moves past it.
        /// </summary>
        private string ParseKeyword(XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element || !reader.Name.Equals(ELEMENT_KEYWORD))
                return null;
            if (reader.Read() && reader.NodeType == XmlNodeType.Text)
                return reader.Value;
            return null;
        }

        /// <summary>
        /// Reads the name attribute, then gathers keyword texts until the screen-grammar end tag,
        /// the same way ParseMatchRequired gathers its keywords.
        /// </summary>
        private ScreenGrammar ParseScreenGrammar(XmlReader reader)
        {
            var screenGrammar = new ScreenGrammar();
            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_NAME))
                {
                    screenGrammar.Name = reader.Value;
                }
                reader.MoveToElement();
            }
            if (reader.IsEmptyElement)
                return screenGrammar;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_SCREEN_GRAMMAR))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    string keyword;
                    switch (reader.Name)
                    {
                        case ELEMENT_KEYWORD:
                            keyword = ParseKeyword(reader);
                            if(keyword != null)
                                screenGrammar.Add(keyword);
                            break;
                    }
 
                }
            }
            return screenGrammar;
        }
    }
}
