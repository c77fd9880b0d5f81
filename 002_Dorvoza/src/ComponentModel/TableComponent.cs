using System.Collections.Generic;

namespace Dorvoza.ComponentModel    
{
    /// <summary>
    /// A TableComponent is a <see cref="GridComponentContainer"/> that can be used to build a grid of components so that they will be formatted and laid out
    /// as an HTML table when this is converted into modern emulation layout. It can be used to manually build a table by using the Add methods on the 
    /// parent <see cref="GridComponentContainer"/> class.
    /// </summary>
    public class TableComponent : GridComponentContainer, IHtmlTag
    {
        #region Member Variables
        /// <summary>
        /// Percentage of the page, kept within 1 to 100 by the Width setter.
        /// </summary>
        private int _width;
        /// <summary>
        /// Holds one entry per grid column, indexed by column. SetColumnWidth ignores indexes past
        /// the end, so entries must be added before they can be set.
        /// </summary>
        private List<float> _columnWidths;
        private bool _isDynamic;
        private string _selectCommand = "";
        private string _navigateUpCommand = "";
        private string _navigateDownCommand = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="TableComponent"/>.
        /// </summary>
        /// <param name="parent">The <see cref="IComponent"/> parent of this <see cref="TableComponent" />, if any.</param>
        /// <param name="rows">The number of rows in the grid to init with.</param>
        /// <param name="columns">The number of columns in the grid to init with.</param>
        /// <param name="screenRow">The screen row that this <see cref="TableComponent"/> was generated from.</param>
        /// <param name="screenCol">The screen column that this <see cref="TableComponent"/> was generated from.</param>
        public TableComponent(IComponent parent, int rows = 2, int columns = 2, int screenRow = -1, int screenCol = -1) : base(parent, rows, columns, screenRow, screenCol)
        {
            // Width must be set before the column widths, because they are derived from it.
            Width = 100;
            ColumnWidths = new List<float>(ColumnCount);
            // Integer division, so the widths may not add up to Width. For example, with 3 columns
            // each gets 100 / 3 = 33, for a total of 99.
            int colWidth = Width / ColumnCount;
            for (int col = 0; col < ColumnCount; col++)
            {
                // Adds a placeholder first, because SetColumnWidth silently skips a column that
                // has no entry in the list yet.
                ColumnWidths.Add(0);
                SetColumnWidth(col, colWidth);
            }
            // An empty color means rows are not given alternating colors.
            AlternatingRowColor = "";
        }
        /// <summary>
        /// Copy constructor that makes a copy of a TableComponent and it's children.
        /// </summary>
        /// <param name="tableComp">The TableComponent to copy.</param>
        protected TableComponent(TableComponent tableComp) : base(null, tableComp.RowCount, tableComp.ColumnCount, tableComp.ScreenRow, tableComp.ScreenCol)
        {
            Id = tableComp.Id;
            StyleClass = tableComp.StyleClass;
            Style = tableComp.Style;
            Width = tableComp.Width;
            // A new list of the same values, so resizing either table leaves the other's widths.
            ColumnWidths = new List<float>(tableComp.ColumnWidths);
            IsDynamic = tableComp.IsDynamic;
            AlternatingRowColor = tableComp.AlternatingRowColor;
            NavigateDownCommand = tableComp.NavigateDownCommand;
            NavigateUpCommand = tableComp.NavigateUpCommand;
            SelectCommand = tableComp.SelectCommand;
            // Replaces the grid built by the base constructor with copies of the source's rows.
            List = new List<List<IComponent>>();
            foreach (var row in tableComp.List)
            {
                var newRow = new List<IComponent>();
                foreach (IComponent comp in row)
                {
                    // Each child is copied through its own CopyComponent and then given this table
                    // as its parent, so the copy does not point back into the source.
                    var copy = comp.CopyComponent();
                    copy.Parent = this;
                    newRow.Add(copy);
                }
                // Empty rows are not carried over, so the copy can have fewer rows than the
                // source.
                if (newRow.Count > 0)
                    List.Add(newRow);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Create and return a copy of this class and its children.
        /// </summary>
        /// <returns></returns>
        public override IComponent CopyComponent()
        {
            return new TableComponent(this);
        }
        #endregion

        #region Properties

        /// <summary>
        /// An Html tag id for this <see cref="TableComponent"/>. This id is assigned from the Control Name for the
        /// Screen Region this was generated from in Commander Reporting Services.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// A list of css classes for this <see cref="TableComponent"/>. This is from the auto generation rules for palette.
        /// </summary>
        public string StyleClass { get; set; }
        /// <summary>
        /// Inline css styles for this <see cref="TableComponent"/>. This is from the css properties defined on this 
        /// for that screen field in a transaction.
        /// </summary>
        public string Style { get; set; }
        /// <summary>
        /// The tag's custom font size, if any.
        /// </summary>
        public string CustomFontSize { get; set; }
        /// <summary>
        /// Class name for this <see cref="TableComponent"/>. This is always "ModernTable".
        /// </summary>
        public string ClassName { get { return "ModernTable"; } }
        /// <summary>
        /// The width %age of this table when the html gets generated. The generated width % of this table gets it's
        /// base value from the HTML gen rules for palette. The css for the generated width is the value of this property
        /// divided by 100.
        /// </summary>
        public int Width
        {
            get { return _width; }
            set
            {
                // Out-of-range values are clamped rather than rejected: 0 or less becomes 1, and
                // anything above 100 becomes 100.
                if (value < 1)
                {
                    _width = 1;
                    return;
                }
                if (value > 100)
                {
                    _width = 100;
                    return;
                }
                _width = value;
            }
        }
        /// <summary>
        /// A list of column widths for this <see cref="TableComponent"/>. The index of this list corresponds
        /// to each cell's column index.
        /// </summary>
        public List<float> ColumnWidths { get { return _columnWidths; } set { _columnWidths = value; } }
        /// <summary>
        /// Gets the column width of a column in the grid.
        /// </summary>
        /// <param name="column">The column to get the width from.</param>
        /// <returns>The width of the column, or 0 if the column has no width stored.</returns>
        public float GetColumnWidth(int column)
        {
            // A missing list or an index past the end returns 0 rather than throwing.
            if (ColumnWidths == null || column >= ColumnWidths.Count)
            {
                return 0;
            }
            return ColumnWidths[column];
        }
        /// <summary>
        /// Sets the width of a column in the grid.
        /// </summary>
        /// <param name="column">The column whose width is set.</param>
        /// <param name="width">The width to set for the column.</param>
        public void SetColumnWidth(int column, float width)
        {
            // Writes are ignored when there is no list or no entry for the column, so the list
            // must already be grown to the column count.
            if (ColumnWidths != null && column < ColumnWidths.Count)
            {
                ColumnWidths[column] = width;
            }
        }
        /// <summary>
        /// When equally is true, every column gets 100 / ColumnCount as an integer. Otherwise,
        /// existing columns are rescaled by oldColumnCount / ColumnCount and new columns get the
        /// integer even share.
        /// </summary>
        void RedistributeColumnWidth(int oldColumnCount, bool equally = false)
        {
            if (equally)
            {
                // The value is an integer share of 100, not of Width. For example, 4 columns give
                // 25 each.
                int newColumnWidth = 100 / ColumnCount;
                for (int i = 0; i < ColumnCount; i++)
                {
                    SetColumnWidth(i, newColumnWidth);
                }
            }
            else
            {
                int newColumnWidth = 100 / ColumnCount;
                for (int i = 0; i < ColumnCount; i++)
                {
                    if (i < oldColumnCount)
                    {
                        // This keeps the old proportions. For example, going from 2 columns of 50
                        // to 3 columns gives 2 * 50 / 3 = 33.33 for each old column, and the new
                        // column gets 33. Going from 3 columns of 33 to 2 gives 3 * 33 / 2 = 49.5
                        // each.
                        float newWidth = (oldColumnCount * ColumnWidths[i]) / (float)ColumnCount;
                        SetColumnWidth(i, newWidth);
                    }
                    else
                    {
                        SetColumnWidth(i, newColumnWidth);
                    }
                }
            }
        }
        /// <summary>
        /// Manually resizes the number of rows or columns in the grid. -1 value will not change the number of rows or columns. If 
        /// the number is changed, any new cells added to the grid will be initialized as empty cells. If the number is reduced,
        /// any overflow cells will be deleted. If there are components inside of the cells after the number of rows and/or columns 
        /// are reduced, then only the components in the rows and columns within the new range will be deleted.
        /// </summary>
        /// <param name="rows">The number of rows to resize to.</param>
        /// <param name="columns">The number of columns to resize to.</param>
        public void Resize(int rows = -1, int columns = -1)
        {
            // Rows are resized before columns. A value of -1 for either one leaves that dimension
            // unchanged.
            ResizeRows(rows);
            ResizeColumns(columns);
        }
        /// <summary>
        /// Manually resize the number of rows in the grid. A value of -1 will not change the number of rows. If 
        /// the number is changed, any new rows added to the grid will be initialized as empty cells. If the number is reduced,
        /// any overflow rows and cells will be deleted. If there are rows in the rows after the number of rows are reduced,
        /// then all rows after that will be deleted.
        /// </summary>
        /// <param name="rows">The number of rows to resize to.</param>
        public void ResizeRows(int rows)
        {
            // Any negative value, and the current count, do nothing.
            if (rows <= -1 || rows == RowCount)
            {
                return;
            }
            if (rows > RowCount)
            {
                for (int i = RowCount; i < rows; i++)
                {
                    AddNewRow();
                }
            }
            if (rows < RowCount)
            {
                // Removes from the last row backwards, so the indexes of rows still to be removed
                // do not shift.
                for (int i = RowCount - 1; i >= rows; i--)
                {
                    RemoveRowAt(i);
                }
            }
        }
        /// <summary>
        /// Manually resizes the number of columns in the grid. A value of -1 will not change the number of columns. If 
        /// the number is changed, any new columns added to the grid will be initialized as empty cells. If the number is reduced,
        /// any overflow columns and cells will be deleted. If there are components inside of the cells after the number of rows and/or columns 
        /// are reduced, then only the components in the rows and columns within the new range will be deleted.
        /// </summary>
        public void ResizeColumns(int columns)
        {
            // Any negative value, and the current count, do nothing.
            if (columns <= -1 || columns == ColumnCount)
            {
                return;
            }
            // The count is captured before the grid changes, because RedistributeColumnWidth needs
            // it to rescale the existing widths.
            int oldColumnCount = ColumnCount;
            if (columns > ColumnCount)
            {
                for (int i = ColumnCount; i < columns; i++)
                {
                    AddNewColumn();
                    // Each new column gets a width entry here, so the width list stays the same
                    // length as the grid's columns and the new entry can be set during
                    // redistribution.
                    ColumnWidths.Add(0);
                }
            }
            if (columns < ColumnCount)
            {
                // Remove all columns past those needed
                RemoveColumnsAt(columns);
                // Remove all columnwidths past those needed
                ColumnWidths.RemoveRange(columns, ColumnWidths.Count - columns);
            }
            // Runs after both growing and shrinking, so the surviving columns are rescaled and any
            // new columns get an even share.
            RedistributeColumnWidth(oldColumnCount, false);
        }
        /// <summary>
        /// The color used for alternating rows in the generated HTML table. If the value is null or an empty string, no alternation will occur.
        /// </summary>
        public string AlternatingRowColor { get; set; }
        /// <summary>
        /// Gets or sets whether or not this <see cref="Dorvoza.ComponentModel.TableComponent"/> is using dynamic tokens to generate
        /// the rows of this table.
        /// </summary>
        public bool IsDynamic { get { return _isDynamic; } set { _isDynamic = value; } }
        /// <summary>
        /// Gets or sets the cwl command to send when a row is selected on the generated table.
        /// </summary>
        public string SelectCommand { get { return _selectCommand; } set { _selectCommand = value; } }
        /// <summary>
        /// Gets or sets the cwl command to send when the up arrow key is pressed to change rows on this table.
        /// </summary>
        public string NavigateUpCommand { get { return _navigateUpCommand; } set { _navigateUpCommand = value; } }
        /// <summary>
        /// Gets or sets the cwl command to send when the down arrow key is pressed to change rows on this table.
        /// </summary>
        public string NavigateDownCommand { get { return _navigateDownCommand; } set { _navigateDownCommand = value; } }
        #endregion
    }
}
