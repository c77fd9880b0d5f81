/*
 * Extension on Grid that finds the row and column containing a point by adding up the ActualWidth
 * and ActualHeight of its definitions.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public static class RowColumn
    {
        /// <summary>
        /// Widths 50 and 50 with X = 70 give column 1. A negative coordinate, or a grid with no
        /// definitions, leaves -1; a point past the end gets the last index.
        /// </summary>
        public static void GetRowColumn(this Grid @this, Point position, out int row, out int column)
        {
            column = -1;
            double columnMinWidth = 0;
            foreach (var columnDefinition in @this.ColumnDefinitions)
            {
                if (position.X < columnMinWidth)
                    break;
                column++;
                columnMinWidth += columnDefinition.ActualWidth;
            }

            row = -1;
            double rowMinHeight = 0;
            foreach (var rowDefinition in @this.RowDefinitions)
            {
                if (position.Y < rowMinHeight)
                    return;
                row++;
                rowMinHeight += rowDefinition.ActualHeight;
            }
        }
    }
}
