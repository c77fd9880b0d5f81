/*
 * Holds two lists of screen-data lines, translated and imported, both created empty.
 */
using System.Collections.Generic;

namespace Cyvivia.Classes
{
    public class ParsedData
    {
        public ParsedData()
        {
            TranslatedScreenData = new List<string>();
            ImportedScreenData = new List<string>();
        }

        public List<string> TranslatedScreenData { get; set; }
        public List<string> ImportedScreenData { get; set; }
    }
}
