using System.Collections.Generic;
using System.Linq;
using Dorvoza.Screen;

namespace Dorvoza.Parser
{
    /// <summary>
    /// What the scanner is told before it reads a screen: the sections that a parse-screen script
    /// has handled, whose tokens it marks as taken.
    /// </summary>
    public class ScannerParams
    {
        private readonly List<ScreenLocation> _markedSections = new List<ScreenLocation>();

        public static ScannerParams MakeParams()
        {
            return new ScannerParams();
        }

        public void MarkSection(ScreenLocation location)
        {
            _markedSections.Add(location);
        }

        /// <summary>
        /// Row and column are 0-based.
        /// </summary>
        internal bool IsMarked(int row, int col, int screenColumns)
        {
            return _markedSections.Any(section => section.Contains(row, col, screenColumns));
        }
    }
}
