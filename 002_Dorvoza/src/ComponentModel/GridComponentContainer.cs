/*
 * Holds children in a grid of rows and columns whose free cells hold EmptyComponent, with both
 * dimensions clamped to the range 1 to 24. Insert fills only free cells, and Remove frees a cell
 * again; Append, AddFirst and InsertAfter throw NotSupportedException. When a subclass shrinks the
 * grid with RemoveRowAt or RemoveColumnsAt, the displaced components move into the parent
 * ListComponentContainer just after the grid.
 */
using System;
using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    public abstract class GridComponentContainer : ComponentContainer
    {
        public const int MaximumDimension = 24;
        public const int MinimumDimension = 1;

        private int _rowCount;

        private int _colCount;

        protected List<List<IComponent>> List { get; set; }

        /// <summary>
        /// ColumnCount is set before the rows are built because AddNewRow sizes each row from it,
        /// and each AddNewRow raises RowCount from zero. Rows 2 and cols 3 give two rows of three
        /// EmptyComponents, while cols 30 is clamped to 24.
        /// </summary>
        public GridComponentContainer(IComponent parent, int rows, int cols, int screenRow = -1, int screenCol = -1)
            : base(parent, screenRow, screenCol)
        {
            ColumnCount = cols;
            List = new List<List<IComponent>>(rows);
            for (int i = 0; i < rows; i++)
            {
                AddNewRow();
            }
        }

        /// <summary>
        /// Counts only real components, so a 2 by 3 grid holding one inserted component reports 1.
        /// </summary>
        public override int Count
        {
            get
            {
                int count = 0;
                foreach (IComponent component in this)
                {
                    if (component is EmptyComponent)
                    {
                        continue;
                    }
                    ++count;
                }
                return count;
            }
        }

        public int RowCount
        {
            get { return _rowCount; }
            private set
            {
                if (value == RowCount)
                {
                    return;
                }
                // Out-of-range values are clamped, not rejected, so 0 is stored as 1 and 30 as 24.
                if (value > MaximumDimension)
                {
                    value = MaximumDimension;
                }
                if (value < MinimumDimension)
                {
                    value = MinimumDimension;
                }
                _rowCount = value;
            }
        }

        public int ColumnCount
        {
            get { return _colCount; }
            private set
            {
                if (value > MaximumDimension)
                {
                    value = MaximumDimension;
                }
                if (value < MinimumDimension)
                {
                    value = MinimumDimension;
                }
                _colCount = value;
            }
        }

        /// <summary>
        /// position must hold a row and a column index. Some component types are refused outright,
        /// and the target cell must exist and hold an EmptyComponent. On a 2 by 3 grid, Insert(c,
        /// 0, 2) fills the last cell of the first row, while Insert(c, 2, 0) or a taken cell
        /// returns false.
        /// </summary>
        public override bool Insert(IComponent component, params int[] position)
        {
            if (component == null)
            {
                return false;
            }

            if (component is ShortcutComponent || component is MessageComponent || component is TableComponent
                || component is SpanGroup || component is LogoComponent || component is FooterComponent)
            {
                return false;
            }

            int n = position[0], m = position[1];
            if (n >= List.Count || m >= List[n].Count)
            {
                return false;
            }
            if (!(List[n][m] is EmptyComponent))
            {
                return false;
            }

            component.Parent = this;
            List[n][m] = component;
            return true;
        }

        /// <summary>
        /// The first cell in row order whose component Equals the argument is reset to a new
        /// EmptyComponent; the removed component's Parent is not changed.
        /// </summary>
        public override bool Remove(IComponent component)
        {
            if (component == null)
            {
                return false;
            }
            int[] position = PositionOf(component);
            if (position != null)
            {
                List[position[0]][position[1]] = new EmptyComponent();
                return true;
            }
            return false;
        }

        protected void AddNewRow()
        {
            List<IComponent> row = new List<IComponent>(ColumnCount);
            for (int i = 0; i < ColumnCount; i++)
            {
                row.Add(new EmptyComponent());
            }
            List.Add(row);
            RowCount++;
        }

        protected void AddNewColumn()
        {
            foreach (List<IComponent> row in List)
            {
                row.Add(new EmptyComponent());
            }
            ColumnCount++;
        }

        /// <summary>
        /// Requires the parent to be a ListComponentContainer. The row's real components are
        /// inserted into the parent right after this grid, left to right, before the row is
        /// dropped: parent [G, X] with row [a, empty, b] becomes [G, a, b, X].
        /// </summary>
        protected void RemoveRowAt(int i)
        {
            ListComponentContainer parent = Parent as ListComponentContainer;
            int index = parent.IndexOf(this) + 1;
            foreach (IComponent component in List[i])
            {
                if (component is EmptyComponent)
                {
                    continue;
                }
                component.Parent = parent;
                parent.Insert(component, index);
                ++index;
            }
            List.RemoveAt(i);
            RowCount--;
        }

        /// <summary>
        /// Keeps the first cols columns and moves every component from column cols onward into the
        /// parent after this grid, row by row. Because index carries across rows, the moved items
        /// keep row-major order. ColumnCount changes only after the loop, since the loop and
        /// RemoveRange rely on the old width.
        /// </summary>
        protected void RemoveColumnsAt(int cols)
        {
            ListComponentContainer parent = Parent as ListComponentContainer;
            int index = parent.IndexOf(this) + 1;
            foreach (List<IComponent> row in List)
            {
                for (int i = cols; i < ColumnCount; i++)
                {
                    IComponent component = row[i];
                    if (component is EmptyComponent)
                    {
                        continue;
                    }
                    component.Parent = parent;
                    parent.Insert(component, index);
                    ++index;
                }
                row.RemoveRange(cols, ColumnCount - cols);
            }
            ColumnCount = cols;
        }

        public override bool Append(IComponent component)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unlike Insert, this overwrites the cell whatever it holds, with no type check.
        /// </summary>
        public override void Replace(IComponent original, IComponent component)
        {
            component.Parent = this;
            int[] position = PositionOf(original);
            List[position[0]][position[1]] = component;
        }

        public override IComponent GetComponent(int n, int m)
        {
            return List[n][m];
        }

        /// <summary>
        /// Scans rows top to bottom and columns left to right and returns {row, col} of the first
        /// match, or null when there is none.
        /// </summary>
        public int[] PositionOf(IComponent component)
        {
            for (int n = 0; n < List.Count; ++n)
            {
                for (int m = 0; m < ColumnCount; ++m)
                {
                    if (List[n][m].Equals(component))
                    {
                        return new[] { n, m };
                    }
                }
            }
            return null;
        }

        public override bool AddFirst(IComponent component)
        {
            throw new NotSupportedException();
        }

        public override bool InsertAfter(string afterComponentId, IComponent component)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Yields cells in row-major order with EmptyComponent placeholders included and null cells
        /// skipped; Count filters the placeholders out.
        /// </summary>
        public override IEnumerator<IComponent> GetEnumerator()
        {
            foreach (List<IComponent> row in List)
            {
                foreach (IComponent component in row)
                {
                    if (component != null) yield return component;
                }
            }
        }
    }
}
