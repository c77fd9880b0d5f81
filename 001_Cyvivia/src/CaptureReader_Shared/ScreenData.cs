using System;
using System.Collections.Generic;
using System.Linq;
using Dorvoza.Screen;
using Dorvoza.Text;

namespace CaptureReader_Shared
{
    /// <summary>
    /// A captured host screen as read from a capture file. Every cell starts as one blank with
    /// TextAttribute.None and the cursor at the top left.
    /// </summary>
    public class ScreenData : IScreenData
    {
        private readonly string[,] _chars;
        private readonly TextAttribute[,] _attributes;

        public ScreenData(int rows, int columns)
        {
            ScreenRows = rows;
            ScreenColumns = columns;
            _chars = new string[rows, columns];
            _attributes = new TextAttribute[rows, columns];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    _chars[row, col] = " ";
                    _attributes[row, col] = TextAttribute.None;
                }
            }
        }

        public string Name { get; set; } = string.Empty;
        public List<string> Tags { get; } = new List<string>();
        IEnumerable<string> IScreenData.Tags => Tags;
        public int ScreenRows { get; }
        public int ScreenColumns { get; }
        public int CursorRow { get; set; }
        public int CursorColumn { get; set; }

        /// <summary>
        /// The fields in the order they were added; ScreenFields gives them in the same order.
        /// </summary>
        public List<FieldItem> Fields { get; } = new List<FieldItem>();
        public ScreenField[] ScreenFields => Fields.Select(item => item.ToScreenField()).ToArray();

        /// <summary>
        /// chars holds every character of the cell, at least one.
        /// </summary>
        public void SetCell(int row, int col, string chars, TextAttribute attribute)
        {
            if (string.IsNullOrEmpty(chars))
            {
                throw new ArgumentException("A cell holds at least one character.", nameof(chars));
            }
            _chars[row, col] = chars;
            _attributes[row, col] = attribute;
        }

        public char CharAt(int row, int col) => _chars[row, col][0];
        public char CharAt(int row, int col, int index) => _chars[row, col][index];
        public int ScriptCharsAt(int row, int col) => _chars[row, col].Length;
        public TextAttribute AttributeAt(int row, int col) => _attributes[row, col];
    }
}
