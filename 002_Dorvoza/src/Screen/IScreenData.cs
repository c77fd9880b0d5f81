using System.Collections.Generic;
using Dorvoza.Text;

namespace Dorvoza.Screen
{
    /// <summary>
    /// One captured host screen. Rows and columns are 0-based. A cell holds one character, or
    /// several where a script combines them, so CharAt takes the index within the cell.
    /// </summary>
    public interface IScreenData
    {
        string Name { get; }
        IEnumerable<string> Tags { get; }
        int ScreenRows { get; }
        int ScreenColumns { get; }
        int CursorRow { get; }
        int CursorColumn { get; }
        ScreenField[] ScreenFields { get; }

        /// <summary>
        /// The first character of the cell.
        /// </summary>
        char CharAt(int row, int col);
        char CharAt(int row, int col, int index);
        int ScriptCharsAt(int row, int col);
        TextAttribute AttributeAt(int row, int col);
    }
}
