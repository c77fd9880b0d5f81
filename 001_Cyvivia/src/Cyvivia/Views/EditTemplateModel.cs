/*
 * Computes grid measurements for a keyboard layout being edited, using the Row, Column, Width and
 * Height of the buttons in KeyboardViewModel.SelectedLayout. Rows and columns are collected into
 * sorted sets, so the spans and the gap to the next occupied position come from ordered distinct
 * values. Other helpers centre a template in a window measured in cells, snap a control's size to
 * a cell size and build a blank 2 by 2 button. KeyboardViewModel must be assigned before calling
 * any method that reads it.
 */
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvivia.Views
{
    public class EditTemplateModel
    {
        private KeyboardViewModel _keyboardViewModel;
        public KeyboardViewModel KeyboardViewModel { get => _keyboardViewModel; set => _keyboardViewModel = value; }
        /// <summary>
        /// Stops at the first button in column 0; a layout with no buttons gives false.
        /// </summary>
        public bool containsFirstCol()
        {
            foreach (ButtonViewModel buttonModel in _keyboardViewModel.SelectedLayout.Buttons)
            {
                if (buttonModel.Column == 0)
                {
                    return true;
                }
            }
            return false;
        }
        public bool containsFirstRow()
        {
            foreach (ButtonViewModel buttonModel in _keyboardViewModel.SelectedLayout.Buttons)
            {
                if (buttonModel.Row == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the span from the lowest to the highest occupied column, because the gaps
        /// between consecutive sorted columns add up to that span: columns {0, 2, 6} give
        /// (2-0)+(6-2) = 6. The inner sum does not depend on the row, so every pass over the rows
        /// yields the same value. A span of 0, as with one column or no buttons, returns 1.
        /// </summary>
        public int ColumnCount()
        {
            int colCount = 0;
            SortedSet<int> cols = new SortedSet<int>();
            // Widths are grouped by row here but do not affect the result.
            Dictionary<int, List<int>> keys = new Dictionary<int, List<int>>();
            int sum;
            foreach (ButtonViewModel controlButton in _keyboardViewModel.SelectedLayout.Buttons)
            {
                if (keys.ContainsKey(controlButton.Row))
                {
                    keys[controlButton.Row].Add(controlButton.Width);
                    cols.Add(controlButton.Column);
                }
                else
                {
                    keys.Add(controlButton.Row, new List<int>());
                    keys[controlButton.Row].Add(controlButton.Width);
                    cols.Add(controlButton.Column);
                }
            }

            sum = 0;

            for (int i = 0; i < keys.Keys.Count; i++)
            {
                for (int j = 0; j < cols.Count - 1; j++)
                {
                    sum += cols.ElementAt(j + 1) - cols.ElementAt(j);
                }
                if (sum > colCount)
                {
                    colCount = sum;
                }
                sum = 0;
            }
            if (colCount == 0)
            {
                return 1;
            }
            return colCount;
        }

        /// <summary>
        /// Returns the highest row minus the lowest, so rows {0, 2, 4} give 4; if all buttons share
        /// one row, the first button's Height is returned. With no buttons, ElementAt(-1) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int RowCount()
        {
            SortedSet<int> rows = new SortedSet<int>();

            foreach (ButtonViewModel controlButton in _keyboardViewModel.SelectedLayout.Buttons)
            {
                rows.Add(controlButton.Row);
            }
            if (rows.Count == 1)
            {
                return _keyboardViewModel.SelectedLayout.Buttons.ElementAt<ButtonViewModel>(0).Height;
            }
            return (rows.ElementAt<int>(rows.Count - 1) - rows.ElementAt<int>(0));
        }
        /// <summary>
        /// Returns the distance from this row to the next occupied row: rows {0, 2, 5} and row 2
        /// give 3. A row that no button uses, or the last row, gives 0.
        /// </summary>
        public int GetVerticalShiftAmount(int row)
        {
            SortedSet<int> rows = new SortedSet<int>();
            foreach (ButtonViewModel controlButton in _keyboardViewModel.SelectedLayout.Buttons)
            {
                rows.Add(controlButton.Row);
            }
            int index = rows.ToList().IndexOf(row);
            if (index != -1 && rows.Count - 1 >= index + 1)
            {
                return rows.ElementAt<int>(index + 1) - rows.ElementAt<int>(index);
            }
            return 0;
        }
        public int GetHorizontalShiftAmount(int _col)
        {
            SortedSet<int> cols = new SortedSet<int>();
            foreach (ButtonViewModel controlButton in _keyboardViewModel.SelectedLayout.Buttons)
            {
                cols.Add(controlButton.Column);
            }
            int index = cols.ToList().IndexOf(_col);
            if (index != -1 && cols.Count - 1 >= index + 1)
            {
                return cols.ElementAt<int>(index + 1) - cols.ElementAt<int>(index);
            }
            return 0;
        }

        /// <summary>
        /// Steps numerator down by one, with one recursive call per step, until it divides evenly
        /// by denominator, and returns that multiple: (17, 5) tries 17 and 16, then returns 15. A
        /// denominator of 0 throws DivideByZeroException.
        /// </summary>
        public double GCD(int numerator, int denominator)
        {
            if (numerator % denominator == 0)
            {
                return numerator;
            }
            else
            {
                return GCD(numerator - 1, denominator);
            }
        }
        /// <summary>
        /// Builds a button from the first button of the Set's first layout, clears Content and
        /// Value on each key and long-press key, and sizes it 2 by 2.
        /// </summary>
        public Dorvoza.Keyboard.KeyboardButton CreateNewEmptyButton()
        {
            Dorvoza.Keyboard.KeyboardButton newEmptyButton = new Dorvoza.Keyboard.KeyboardButton(_keyboardViewModel.Set.Layouts[0].Buttons[0]);

            foreach (Dorvoza.Keyboard.KeyboardKey key in newEmptyButton.Keys)
            {
                key.Content = "";
                key.Value = "";
                foreach (Dorvoza.Keyboard.KeyboardLongKeyPress longkey in key.LongPressKeys)
                {
                    longkey.Content = "";
                    longkey.Value = "";
                }
            }
            newEmptyButton.Width = 2;
            newEmptyButton.Height = 2;
            return newEmptyButton;

        }
        /// <summary>
        /// Integer division truncates: a 20-cell window with a 7-cell template gives 13/2 = 6.
        /// </summary>
        public int topCellGap(int WindowHeightCellCount, int TemplateHeight)
        {
            return (WindowHeightCellCount - TemplateHeight) / 2;
        }
        public int leftCellGap(int WindowlWidthCellCount, int TemplateWidth)
        {
            return (WindowlWidthCellCount - TemplateWidth) / 2;
        }


        /// <summary>
        /// GCD returns a double, so this division keeps fractions: width 403 with 20 cells gives
        /// 400/20 = 20. A control 55 wide then gives 55 % 20 = 15, 20 - 15 = 5, and the rounded
        /// result is 60.
        /// </summary>
        public double ButtonSnapWidth(double TemplateGridWidth, double keyControlWidth, int WindowWidthCellCount)
        {
            double oneCellWidth;
            oneCellWidth = GCD(Convert.ToInt32(TemplateGridWidth), WindowWidthCellCount) / WindowWidthCellCount;
            double modulo = keyControlWidth % oneCellWidth;
            double difference = oneCellWidth - modulo;
            return Math.Round(keyControlWidth + difference);
        }

        public double ButtonSnapHeight(double TemplateGridHeight, double keyControlHeight, int WindowHeightCellCount)
        {
            double oneCellHeight;
            oneCellHeight = GCD(Convert.ToInt32(TemplateGridHeight), WindowHeightCellCount) / WindowHeightCellCount;
            double modulo = keyControlHeight % oneCellHeight;
            double difference = oneCellHeight - modulo;
            return Math.Round((keyControlHeight + difference));
        }
    }
}
