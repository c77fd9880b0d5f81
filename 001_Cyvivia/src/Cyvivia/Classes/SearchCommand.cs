using System;
using System.Collections.Generic;
using System.Text;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Lucene.Net.Search;
using Lucene.Net.Index;

using Cyvivia.ViewModels;

namespace Cyvivia.Classes
{
    /// <summary>
    /// Search result: screen positions hit in the full-text index, plus tag and template term sets
    /// read by the tag overload of Matches. Instances come only from ParseCommand.
    /// </summary>
    public class SearchCommand
    {
        private ScreensListViewModel.PartialSearchTerm _unfinishedSearchTerm;
        private HashSet<int> _lookingFor;

        public HashSet<string> ListWantedTags
        {
            get { return _listWantedTags; }
        }

        public HashSet<string> ListRequiredTags
        {
            get { return _listRequiredTags; }
        }

        public HashSet<string> ListExcludedTags
        {
            get { return _listExcludedTags; }
        }

        public HashSet<string> ListWantedTemplates
        {
            get { return _listWantedTemplates; }
        }

        public HashSet<string> ListRequiredTemplates
        {
            get { return _listRequiredTemplates; }
        }

        public HashSet<string> ListExcludedTemplates
        {
            get { return _listExcludedTemplates; }
        }


        private HashSet<string> _listWantedTags = new HashSet<string>();
        private HashSet<string> _listRequiredTags = new HashSet<string>();
        private HashSet<string> _listExcludedTags = new HashSet<string>();
        private HashSet<string> _listWantedTemplates = new HashSet<string>();
        private HashSet<string> _listRequiredTemplates = new HashSet<string>();
        private HashSet<string> _listExcludedTemplates = new HashSet<string>();
        private List<string> _invalidSearchTerms = new List<string>();

        public List<string> InvalidSearchTerms
        {
            get
            {
                if (_invalidSearchTerms == null)
                {
                    _invalidSearchTerms = new List<string>();
                }

                return _invalidSearchTerms;
            }
        }

        public ScreensListViewModel.PartialSearchTerm UnfinishedSearchTerm
        {
            get
            {
                if (_unfinishedSearchTerm == null)
                {
                    _unfinishedSearchTerm = ScreensListViewModel.PartialSearchTerm.Empty;
                }

                return _unfinishedSearchTerm;
            }
            set
            {
                if (value != _unfinishedSearchTerm)
                {
                    _unfinishedSearchTerm = value;
                }
            }
        }

        public int ResultCount
        {
            get { return _lookingFor.Count; }
        }

        protected SearchCommand(HashSet<int> lookingFor, ScreensListViewModel.PartialSearchTerm lastTerm)
        {
            _lookingFor = lookingFor;
            _unfinishedSearchTerm = lastTerm;
        }

        protected SearchCommand(HashSet<int> lookingFor)
        {
            _lookingFor = lookingFor;
        }

        public bool Matches(ScreensListViewModel.ScreenListInfo screenInfo)
        {
            //Empty search = Nothing wanted (as opposed to all results).
            if (_lookingFor.Count == 0)
            {
                return false;
            }

            // Position must match the ScreenIndex field stored in the index.
            return _lookingFor.Contains(screenInfo.Position);
        }

        
        /// <summary>
        /// Passes when the template is not excluded, no tag is excluded, and every required tag
        /// appears. At least one wanted tag or template must also be found, or no wanted tags exist
        /// and the template state is not NotFound. Tags are lowercased, so the term sets must hold
        /// lowercase text.
        /// </summary>
        public bool Matches(IEnumerable<string> tags, string templateName = null)
        {
            var matchedRequiredTags = 0;
            var foundWantedTags = false;
            bool noExcludedTags = (ListExcludedTags.Count == 0);
            bool noRequiredTags = (ListRequiredTags.Count == 0);
            bool noWantedTags = (ListWantedTags.Count == 0);

            //Handle Template and MatchRules
            SearchStates templateSearchState = TemplateMatches(templateName);
            if (templateSearchState == SearchStates.Exclude)
            {
                return false;
            }

            // With no tag terms, only the template state decides: everything passes except
            // NotFound, since Exclude has already returned.
            if (noWantedTags && noExcludedTags && noRequiredTags)
            {
                switch (templateSearchState)
                {
                    //Tags are empty, so there are no tag checks to perform.
                    //If we got here, the search does not have any template exclusion or requirements
                    case SearchStates.None:
                    case SearchStates.Require:
                    case SearchStates.Want:
                        return true;
                    default:
                        return false;
                }
            }

            //Do we have anything to search at all?
            foundWantedTags = templateSearchState == SearchStates.Want ||
                              (noWantedTags && templateSearchState != SearchStates.NotFound);

            foreach (var nativeTag in tags)
            {
                var nativeTagLower = nativeTag.ToLower();

                if (!noExcludedTags && ListExcludedTags.Contains(nativeTagLower))
                {
                    return false;
                }

                // A tag listed twice counts twice here, so tags are expected to be distinct.
                if (!noRequiredTags && ListRequiredTags.Contains(nativeTagLower))
                {
                    matchedRequiredTags++;

                    // Stops early only when there is nothing left to exclude and all required tags
                    // are in.
                    if (noExcludedTags && foundWantedTags && matchedRequiredTags == ListRequiredTags.Count)
                    {
                        break;
                    }
                }

                if (!foundWantedTags && ListWantedTags.Contains(nativeTagLower))
                {
                    foundWantedTags = true;

                    if (noExcludedTags & noRequiredTags)
                    {
                        break;
                    }
                }
            }

            if (foundWantedTags)
            {
                // Example: required {a,b}, wanted {c}, tags [a,c]. A wanted tag is found, but 1 of
                // 2 required tags matched, so the result is false.
                return matchedRequiredTags == ListRequiredTags.Count;
            }

            return false;
        }

        /// <summary>
        /// None means no template terms, or nothing decided. Want means a wanted-template hit, and
        /// Require means a required hit. NotFound means wanted templates exist but this one is
        /// absent. Exclude means excluded or failing the required check. A screen has one template,
        /// so more than one required template excludes everything.
        /// </summary>
        private SearchStates TemplateMatches(string templateName)
        {
            bool noExcludedTemplates = (ListExcludedTemplates.Count == 0);
            bool noRequiredTemplates = (ListRequiredTemplates.Count == 0);
            bool noWantedTemplates = (ListWantedTemplates.Count == 0);

            if (noWantedTemplates && noExcludedTemplates && noRequiredTemplates)
            {
                return SearchStates.None; //Terms not marked as required or excluded. Pass template check.
            }

            bool foundRequiredTemplate = false;

            {
                var templateLower = templateName?.ToLower();

                if (!noExcludedTemplates && ListExcludedTemplates.Contains(templateLower))
                {
                    return SearchStates.Exclude;
                }
                if (!noRequiredTemplates)
                {
                    if (templateLower != null && ListRequiredTemplates.Contains(templateLower) && ListRequiredTemplates.Count == 1)
                    {
                        foundRequiredTemplate = true;
                    }
                    else
                    {
                        return SearchStates.Exclude;
                    }
                }
                if (!noWantedTemplates)
                {
                    if (templateLower != null && ListWantedTemplates.Contains(templateLower))
                    {
                        return foundRequiredTemplate ? SearchStates.Require : SearchStates.Want;
                    }

                    // A required hit that is missing from a non-empty wanted set excludes the
                    // screen.
                    return foundRequiredTemplate ? SearchStates.Exclude : SearchStates.NotFound;
                }

                if (!foundRequiredTemplate)
                {
                    return SearchStates.None;
                }
                return SearchStates.Require;
            }
        }

        /// <summary>
        /// '-' means excluded, '+' means required, and any other character means wanted. Duplicates
        /// are ignored.
        /// </summary>
        private void AddSearchTerm(char searchOperator, string word, bool toTags = true)
        {
            HashSet<string> targetList;

            if (searchOperator == '-')
            {
                targetList = toTags ? ListExcludedTags : ListExcludedTemplates;
            }
            else if (searchOperator == '+')
            {
                targetList = toTags ? ListRequiredTags : ListRequiredTemplates;
            }
            else
            {
                targetList = toTags ? ListWantedTags : ListWantedTemplates;
            }

            if (!targetList.Contains(word))
            {
                targetList.Add(word);
            }
        }


        public static SearchCommand ParseCommand(string command)
        {
            return ParseCommand(command, command);
        }

        /// <summary>
        /// Keeps at most 10000 hits, and documents without a ScreenIndex field are skipped. Any
        /// failure, such as an unparsable query or a non-numeric ScreenIndex, gives an empty
        /// result, which Matches treats as nothing wanted. Tag and template sets stay empty here.
        /// </summary>
        public static SearchCommand ParseCommand(string originalCommand, string command)
        {
            Query oQuery = new Query(ScreenService.Service.SearchEngine);
            try
            {
                List<Document> hits = oQuery.FindDocuments(command, 10000);
                HashSet<int> screenPositions = new HashSet<int>();

                foreach (Document hit in hits)
                {
                    var screenIndexField = hit.GetField(Indexer.FieldName.ScreenIndex);
                    if(screenIndexField != null)
                    {
                        int screenPosition = Convert.ToInt32(screenIndexField.GetStringValue());
                        screenPositions.Add(screenPosition);
                    }
                }

                return new SearchCommand(screenPositions);
            }
            catch
            {
                return new SearchCommand(new HashSet<int>());
            }
        }

        /// <summary>
        /// Returns null when the command ends with a space, meaning the term is finished, and Empty
        /// on any exception.
        /// </summary>
        public static ScreensListViewModel.PartialSearchTerm FindAutoCompleteSearchCommand(string command)
        {
            try
            {
                Query oQuery = new Query(ScreenService.Service.SearchEngine);

                string strLastTerm = oQuery.LastTermLiteral(command);

                // A null literal selects from 0. A literal that cannot be found gives -1, leaving
                // the term empty, and FormatAutoCompleteSelection then appends at the end.
                var selectStart = strLastTerm != null ? command.LastIndexOf(strLastTerm, StringComparison.OrdinalIgnoreCase) : 0;

                string strSelectedTerm = "";
                if (selectStart > -1)
                {
                    strSelectedTerm = command.Substring(selectStart);
                    if (strSelectedTerm.EndsWith(" "))
                    {
                        strLastTerm = null;
                        return null;
                    }
                }
                EscapeSymbols(strSelectedTerm);
                return new ScreensListViewModel.PartialSearchTerm(strSelectedTerm, selectStart);
            }
            catch
            {
                return ScreensListViewModel.PartialSearchTerm.Empty;
            }
        }

        /// <summary>
        /// Static method for replacing special operator characters with their verbose alternatives
        /// </summary>
        /// <param name="searchTerms">Search Terms</param>
        /// <returns>Search Terms with special operator characters replaced with verbose alternatives</returns>
        public static string ReplaceSymbols(string searchTerms)
        {
            // Lowercases everything, quoted text included. Example: -#Foo @"A B" becomes -tag:foo
            // template:"a b".
            int index = 0;
            string compareSearchTerm = searchTerms.ToLower();
            StringBuilder convertedTerms = new StringBuilder();

            while (index < compareSearchTerm.Length) // Parse all of the terms
            {
                index = ReplaceTermSymbol(convertedTerms, compareSearchTerm, index);
            }

            return convertedTerms.ToString();
        }
        private static Dictionary<char, string> replacements = new Dictionary<char, string>() { { '#', "tag:" }, { '@', "template:" }, { '^', "screen:" } };

        /// <summary>
        /// Private static method for replacing special symbol characters with their verbose alternatives while incrementing the index value.
        /// </summary>
        /// <param name="convertedTerms">StringBuilder of converted search terms.</param>
        /// <param name="searchTerms">Search terms to convert.</param>
        /// <param name="index">Current index of searching algorithm.</param>
        /// <returns>Index value to resume searching send.</returns>
        private static int ReplaceTermSymbol(StringBuilder convertedTerms, string searchTerms, int index)
        {
            try
            {
                char cCurrent = searchTerms[index];
                if (cCurrent == '-' || cCurrent == '+') // Append Need/Exclude symbols
                {
                    // Add to converted Terms and increment.
                    convertedTerms.Append(cCurrent);
                    cCurrent = searchTerms[++index];
                }

                if (replacements.ContainsKey(cCurrent))
                {
                    convertedTerms.Append(replacements[cCurrent]);    // Deal with special symbols
                    cCurrent = searchTerms[++index];
                }

                // Start parsing term name
                bool inQuotes = false;
                if (cCurrent == '\"')
                {
                    convertedTerms.Append(cCurrent);

                    inQuotes = true;
                    ++index;
                }

                while (index < searchTerms.Length) // Till the first space that is not inclusive of double-Quotes
                {
                    cCurrent = searchTerms[index];

                    // The backslash and the escaped character are both copied, so an escaped quote
                    // or space neither toggles quoting nor ends the term.
                    if (cCurrent == '\\')
                    {
                        convertedTerms.Append(cCurrent);
                        cCurrent = searchTerms[++index];
                    }
                    else if (cCurrent == '\"' && inQuotes)
                    {
                        inQuotes = false;
                    }
                    else if (!inQuotes && (cCurrent == ' '))
                    {
                        // An unquoted space ends the term and is kept in the output.
                        convertedTerms.Append(cCurrent);
                        return ++index;
                    }

                    convertedTerms.Append(cCurrent);
                    ++index;
                }
                return index;

            }
            catch (IndexOutOfRangeException)
            {
                // A trailing operator, symbol or backslash runs past the end. index has already
                // moved past the end, so returning it stops the caller's loop.
                return index;
            }
        }

        /// <summary>
        /// Modifies provided StringBuilder object to insert selected Autocomplete term
        /// </summary>
        /// <param name="position">Character position of the last term for potential replacement</param>
        /// <param name="aStringBuilder">StringBuilder object, helps keep focus on RichTextBox</param>
        /// <param name="selectedName">Inserted term</param>
        public static void FormatAutoCompleteSelection(int position, StringBuilder aStringBuilder, string selectedName, bool isTag)
        {

            // | binds tighter than &&, so both reads are guarded by the position check. A '#' or
            // '@' already typed is removed so it is not doubled.
            if (position - 1 >= 0 && aStringBuilder[position - 1] == '#' | aStringBuilder[position - 1] == '@')
            {
                aStringBuilder.Remove(position - 1, 1);
                position--;
            }

            selectedName = EscapeSymbols(selectedName);
            selectedName = selectedName.Contains(" ") ? "\"" + selectedName + "\"" : selectedName;

            // A negative position appends instead of inserting.
            if (position >= 0)
            {
                if (isTag)
                {
                    aStringBuilder.Insert(position, "#" + selectedName + " ");
                }
                else
                {
                    aStringBuilder.Insert(position, "@" + selectedName + " ");
                }
            }
            else
            {
                if (isTag)
                {
                    aStringBuilder.Append("#" + selectedName + " ");
                }
                else
                {
                    aStringBuilder.Append("@" + selectedName + " ");
                }
            }
        }

        /// <summary>
        /// Backslash must come first; otherwise the backslashes added for later symbols would be
        /// escaped again. Example: a+b becomes a\+b.
        /// </summary>
        private static string[] _escapedChars = new string[] { "\\", "+", "-", "&", "|", "!", "(", ")", "{", "}", "[", "]", "^", "\"", "~", "*", "?", ":", "/" };

        public static string EscapeSymbols(string selectedName)
        {
            foreach (string strSymbol in _escapedChars)
            {
                selectedName = selectedName.Contains(strSymbol) ? selectedName.Replace(strSymbol, "\\" + strSymbol) : selectedName;
            }
            return selectedName;
        }


        /// <summary>
        /// For telling if a character is allowed in a standard tag.
        /// </summary>
        /// <param name="ch">Character to test</param>
        /// <returns>True if character is allowed</returns>
        private static bool AllowedTagCharacter(char ch)
        {
            // Allows ASCII letters and digits and every character above 127. All other ASCII
            // characters are rejected.
            return !(ch < '0' || (ch > '9' && ch < 'A') || (ch > 'Z' && ch < 'a') || (ch > 'z' && ch <= (char)127));
        }

        /// <summary>
        /// For telling if a character is allowed in the overall search string.
        /// </summary>
        /// <param name="ch">Character to test</param>
        /// <returns>True if character is allowed.</returns>
        public static bool AllowedSearchCharacter(char ch)
        {
            return AllowedTagCharacter(ch) || ch == '+' || ch == '-' || ch == ' ';
        }

        public static bool ValidTerm(string command)
        {
            Query oQuery = new Query(ScreenService.Service.SearchEngine);
            return oQuery.IsValid(command);
        }

        public enum SearchStates { None, Want, NotFound, Require, Exclude };

        /// <summary>
        /// Validate the tag represented by the string, starting at the starting index as much as required.
        /// </summary>
        /// <param name="commandNoCase">String to reference.</param>
        /// <param name="startIndex">Starting index</param>
        /// <returns>True if tag has valid characters.</returns>
        private static bool ValidateTag(string commandNoCase, int startIndex)
        {
            //Tags cannot contain invalid characters (only one check here).
            bool valid = true;

            //Its improbable that we will have tons of tags. Use a standard for() loop, as .Net performs better this way.
            for (int i = startIndex; i < commandNoCase.Length; ++i)
            {
                if (!AllowedTagCharacter(commandNoCase[i]))
                {
                    valid = false;
                    break;
                }
            }

            return valid;
        }

        /// <summary>
        /// Validate the template string represtented by the string, starting at the starting index as much as required.
        /// </summary>
        /// <param name="commandNoCase">String to reference.</param>
        /// <param name="startIndex">Starting index</param>
        /// <returns>True if tag string has valid characters.</returns>
        private static bool ValidateTemplate(string commandNoCase, int startIndex)
        {
            // Requires a quote at startIndex and throws if startIndex is past the end. Example:
            // "abc" passes, while "abc and "abc"x fail.
            bool isString = false;  //True once the closing quotation has been found

            if (commandNoCase[startIndex] != '\"')
            {
                return false;
            }

            startIndex++;

            for (int i = startIndex; i < commandNoCase.Length; ++i)
            {
                if (commandNoCase[i] == '"')
                {
                    isString = !isString;
                }
                else if (isString)
                {
                    return false;
                }
            }

            if (!isString)
            {
                return false;
            }

            // Measured on the whole string, not from startIndex. This rejects an empty "" pair.
            if (commandNoCase.Length <= 2)
            {
                //Invalid template quotation
                return false;
            }

            return true;
        }

        //Thrown at parse only, and indicates that something was found that does not belong (such as
         //a double equal sign, or a NOT operator in the middle of a tag).
        public class SearchCommandException : Exception
        {
            public SearchCommandErrors Error { get; private set; }
            public int Position { get; private set; }

            public SearchCommandException(string message, int position, SearchCommandErrors error) : base(message)
            {
                Error = error;
                Position = position;
            }
        }

        public enum SearchCommandErrors
        {
            UnexpectedOperator,
            InvalidCharacter,
            InvalidTemplateSearch
        }
    }
}
