/*
 * Holds a list of regular expressions and reports whether any of them matches a piece of text once
 * the text is lowercased, stopping at the first hit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Dorvoza.Render
{
    public class ContextualCommandsRegex
    {
        public List<string> patternList = new List<string>();
        public ContextualCommandsRegex()
        {
            patternList.Add(@"^f[1-9]|f1[0-2]");
            patternList.Add(@"ctrl\s?(\+|-)");
            patternList.Add(@"([0-9]|[a-z])\s?=\s?[a-z]");
            patternList.Add(@"press\s([0-9]|[a-z])+\s");
            patternList.Add(@"(f - fwd)|(r - rev)|(^review or$)|(^the next task$)");
        }
        /// <summary>
        /// Because the input is lowercased, the patterns must be written in lowercase. patternList
        /// is public, so patterns added to it later are also tried.
        /// </summary>
        public bool IsMatch(string text)
        {
            foreach (var pattern in patternList)
            {
                var m = Regex.IsMatch(text.ToLower(), pattern);
                if (m)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
