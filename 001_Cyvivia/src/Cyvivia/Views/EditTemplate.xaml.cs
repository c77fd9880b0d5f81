/*
 * Lets the user edit a keyboard layout on a fixed 40 by 20 cell grid, working on a new keyboard
 * view model built from the one passed in. On Loaded the cells are drawn as rectangles, and each
 * layout button is wrapped in a KeyControl inside a ResizableButton and centred in the grid;
 * window resizes rebuild the cells and rescale the same wrappers. Mouse handlers rebuild, delete,
 * add, move and resize buttons, keeping two coordinate systems in step: grid cells stored on each
 * KeyControl, and template-relative Row and Column on each view model, linked by TopCellCount and
 * LeftCellCount. Deletes, additions, moves and resizes push an UndoItem that Undo_Click pops and
 * reverses, finding wrappers again by their undoHash. Save and Save As New collect the visible
 * buttons, rebase their coordinates to start at row and column 0, and pass them to a
 * caller-assigned callback before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using Dorvoza.Keyboard;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for EditTemplate.xaml
    /// </summary>
    public partial class EditTemplate : Window
    {
        #region Fields

        /// <summary>
        /// Indicates if a button was dragged horizontally
        /// </summary>
        public static bool isHorizontalDragged;
        /// <summary>
        /// indicates if a button was dragged vertically
        /// </summary>
        public static bool isVerticalDragged;
        /// <summary>
        /// This class only reads and clears this flag, in ButtonSnap, where it marks the mouse-up
        /// as a drop; being static, it is shared by every EditTemplate instance, like the two drag
        /// flags above.
        /// </summary>
        public static bool wasMoved;
        public static double horizontalChange, verticalChange;
        /// <summary>
        /// Template size in grid cells. The constructor reads it from the model's column and row
        /// counts; ShiftColsRight and ShiftRowsDown grow it, and ShiftColsLeft and ShiftRowsUp
        /// shrink it. save divides by these values, so they must stay above zero.
        /// </summary>
        private int TemplateWidth;
        private int TemplateHeight;
        /// <summary>
        /// The editing surface always has 40 columns and 20 rows. DrawTemplateGrid builds exactly
        /// these, and the centring offsets subtract the template size from them, e.g. a 10-wide
        /// template gets (40 - 10) / 2 = 15 empty columns on its left.
        /// </summary>
        private const int WindowWidthCellCount = 40;
        private const int WindowHeightCellCount = 20;
        /// <summary>
        /// Grid offset of the template's top row and left column. A button's model Row is its grid
        /// row minus TopCellCount, and its model Column is its grid column minus LeftCellCount.
        /// DrawTemplateGrid refreshes these and the Shift methods move them.
        /// </summary>
        private int TopCellCount;
        private int LeftCellCount;
        /// <summary>
        /// Used as a unique ID to identify resizableButtons to each other
        /// </summary>
        private int hashCount = 0; 
        private const int CELL_HEIGHT = 2;
        private const int CELL_WIDTH = 2;
        /// <summary>
        /// Caller-supplied callbacks that receive the saved view models and their keyboard buttons.
        /// They are invoked without a null check, so whoever creates the window must assign the one
        /// matching the button the user presses.
        /// </summary>
        public Action<ObservableCollection<ButtonViewModel>, List<KeyboardButton>> SaveTemplateAsNew;
        public Action<ObservableCollection<ButtonViewModel>, List<KeyboardButton>> SaveTemplate;
        /// <summary>
        /// Rebuilt by save() as two parallel collections: the same index holds a visible button's
        /// view model and that view model's keyboardButton.
        /// </summary>
        private ObservableCollection<ButtonViewModel> Buttons = new ObservableCollection<ButtonViewModel>();
        private List<KeyboardButton> kButtons = new List<KeyboardButton>();
        /// <summary>
        /// Holds the working keyboard view model that every edit changes; this class touches the
        /// caller's view model only inside the constructor.
        /// </summary>
        private EditTemplateModel _editTemplateModel;
        /// <summary>
        /// Stack of UndoItem records. The resize, move, delete and add handlers push onto it, and
        /// Undo_Click pops one item at a time.
        /// </summary>
        private Undo _undo = new Undo();

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// The counts are read while the model still points at the caller's view model. Only then
        /// is it replaced by a new view model built on a KeyboardSet constructed from the caller's
        /// set, with the same layout position and edit mode; swapping the order would size the
        /// template from the new view model.
        /// </summary>
        public EditTemplate(KeyboardViewModel keyboardModel)
        {
            InitializeComponent();
            _editTemplateModel = new EditTemplateModel();
            _editTemplateModel.KeyboardViewModel = keyboardModel;
            this.TemplateWidth = _editTemplateModel.ColumnCount();
            this.TemplateHeight = _editTemplateModel.RowCount();
            _editTemplateModel.KeyboardViewModel = new KeyboardViewModel();
            _editTemplateModel.KeyboardViewModel.Set = new KeyboardSet(keyboardModel.Set);
            _editTemplateModel.KeyboardViewModel.LayoutPosition = keyboardModel.LayoutPosition;
            _editTemplateModel.KeyboardViewModel.EditMode = keyboardModel.EditMode;
            // Drawing waits for Loaded because the buttons are sized from the grid's ActualWidth
            // and ActualHeight, which are zero until WPF has laid out the window.
            this.Loaded += EditTemplate_Loaded;
        }

        private void EditTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            DrawTemplate(this.TemplateGrid);
        }

        #endregion Constructors

        #region Methods

        private void SaveAsNew_Click(object sender, RoutedEventArgs e)
        {
            // save() must run first: it refills Buttons and kButtons and rebases the coordinates,
            // and the callback receives those new collections.
            save();
            
            SaveTemplateAsNew.Invoke(this.Buttons, this.kButtons);
            this.Close();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as Save As New; only the callback that receives the collections
            // differs.
            save();

            SaveTemplate.Invoke(this.Buttons, this.kButtons);
            this.Close();
        }
        /// <summary>
        /// Saves the locations and sizes of all the buttons before closing
        /// </summary>
        private void save()
        {
            // Fresh instances on every save, so collections handed to a callback earlier are not
            // cleared or refilled by a later save.
            Buttons = new ObservableCollection<ButtonViewModel>();
            kButtons = new List<KeyboardButton>();
            // Track whether any button already sits in row 0 or column 0; coordinates are shifted
            // at the end only when none does.
            bool foundFirstCol = false;  
            bool foundFirstRow = false;
            // -1 means no button seen yet, so the first button always sets the minimum.
            int lowestColPosition = -1;    //Used to shift the coordinates to be from the same position
            int lowestRowPosition = -1;     //Used to shift the coordinates to be from the same position
            double currentButtonHeight = _editTemplateModel.GCD(Convert.ToInt32(this.TemplateGrid.ActualHeight), Convert.ToInt32(this.TemplateHeight));
            double currentButtonWidth = _editTemplateModel.GCD(Convert.ToInt32(this.TemplateGrid.ActualWidth), Convert.ToInt32(this.TemplateWidth));
            int newButtonHeight = (int)_editTemplateModel.GCD(Convert.ToInt32(this.TemplateGrid.ActualHeight), Convert.ToInt32(this.TemplateHeight)) / this.TemplateHeight;
            int newButtonWidth = (int)_editTemplateModel.GCD(Convert.ToInt32(this.TemplateGrid.ActualWidth), Convert.ToInt32(this.TemplateWidth)) / this.TemplateWidth;
            int templateHeight = _editTemplateModel.RowCount();     //number of horizontally stacked cells that make up the whole template
            int templateWidth = _editTemplateModel.ColumnCount();    //number of vertically stacked cells which make up the whole template

            // Every child that is not a cell Rectangle is cast to ResizableButton. The row, column
            // and minimum checks run before the visibility test, so hidden buttons still affect
            // them.
            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    KeyControl kc = ((child as ResizableButton).ButtonContent);
                    ButtonViewModel viewModel = (kc.DataContext as ButtonViewModel);

                    if (viewModel.Row == 0)     //A button is touching the first row
                    {
                        foundFirstRow = true;
                    }
                    if (viewModel.Column == 0)  //A button is touching the first col
                    {
                        foundFirstCol = true;
                    }

                    // Example: buttons in model columns 3, 1 and 5 leave lowestColPosition at 1
                    // after the loop.
                    if (lowestColPosition > viewModel.Column || lowestColPosition == -1)
                    {
                        lowestColPosition = viewModel.Column;
                    }

                    if (lowestRowPosition > viewModel.Row || lowestRowPosition == -1)
                    {
                        lowestRowPosition = viewModel.Row;
                    }
                    // Only KeyControls for which WPF reports IsVisible go into the two lists.
                    if (kc.IsVisible)  //not invisible and deleted 
                    {
                        this.Buttons.Add(viewModel);
                        this.kButtons.Add(viewModel.keyboardButton);
                    }
                }
            }
            // With no button in column 0, every visible button's Column drops by the minimum, e.g.
            // columns 2 and 4 become 0 and 2. The lists hold the same view model objects, so the
            // callback sees the shifted values.
            if (!foundFirstCol)
            {
                this.MakeFinalHorizontalShift(lowestColPosition);
            }

            // Same rebasing for rows, using the smallest Row found above.
            if (!foundFirstRow)
            {
                this.MakeFinalVerticalShift(lowestRowPosition);
            }
        }

        /// <summary>
        /// Main method for drawing buttons
        /// </summary>
        /// <param name="grid"></param>
        public void DrawTemplate(Grid grid)
        {
            // Pixel basis for sizing. A button's width is its cell width times currentButtonWidth
            // / 40, so if this value is 800, a 4-cell-wide button gets 4 * 20 = 80 pixels.
            double currentButtonHeight = _editTemplateModel.GCD(Convert.ToInt32(grid.ActualHeight), Convert.ToInt32(this.TemplateHeight));
            double currentButtonWidth = _editTemplateModel.GCD(Convert.ToInt32(grid.ActualWidth), Convert.ToInt32(this.TemplateWidth));

            // DrawTemplateGrid clears all children first, so buttons from an earlier draw are
            // discarded before the layout's buttons are added again.
            DrawTemplateGrid(grid); //Draw lines of template grid
            // This local hides the TopCellCount field that DrawTemplateGrid has just set; only the
            // local offsets the buttons drawn here.
            int TopCellCount = 0;
            
            //Special case where button height is 1. Move button to Origin
            if (this.TemplateHeight == 1)
            {
                // A one-row template is placed at row 10, the middle of the 20 rows.
                TopCellCount = 10;
            }
            else
            {
                // Example: a 4-row template gets (20 - 4) / 2 = 8 empty rows above it, so a button
                // in model row 1 lands in grid row 9.
                TopCellCount = (WindowHeightCellCount - this.TemplateHeight) / 2;//Distance from Origin
            }
            // Any exception ends the loop silently and leaves the buttons already added in place.
            try
            {
                int count = 0;
                foreach (ButtonViewModel bvm in _editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons)
                {
                    ResizableButton resizeButton = new ResizableButton();
                    // ButtonSnap handles the mouse-up after a drag; it finishes resizes and moves
                    // and records them for undo.
                    resizeButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ButtonSnap);
                    // Each wrapper gets the next number from hashCount; undo code later finds a
                    // button's current wrapper in the grid by comparing this number.
                    resizeButton.undoHash = this.hashCount;
                    hashCount++;

                    KeyControl button = new KeyControl();
                    // DarkBlueBrush marks a live button; LightBlueBrush, the cell fill, is applied
                    // when a button is deleted.
                    button.Background = (SolidColorBrush)FindResource("DarkBlueBrush");
                    button.DataContext = bvm;
                    resizeButton.ButtonContent = button;
                    // MouseDown feeds ButtonClick, which rebuilds a button on a single click and
                    // deletes it on a double click.
                    resizeButton.MouseDown += new MouseButtonEventHandler(ButtonClick);
                    resizeButton.ButtonWidth = bvm.Width * (currentButtonWidth / WindowWidthCellCount);
                    resizeButton.ButtonHeight = bvm.Height * (currentButtonHeight / WindowHeightCellCount);

                    // KeyControlCol and KeyControlRow hold grid coordinates, not template-relative
                    // ones; redraw, move and undo place wrappers from them.
                    button.KeyControlCol = bvm.Column + (WindowWidthCellCount - this.TemplateWidth) / 2; //Center the button
                    button.KeyControlRow = bvm.Row + TopCellCount;  //Center the button

                    Grid.SetRow(resizeButton, button.KeyControlRow);
                    Grid.SetColumn(resizeButton, button.KeyControlCol);
                    // Spans take the model's size in cells, so a button 3 wide covers three grid
                    // columns from its start column.
                    Grid.SetColumnSpan(resizeButton, bvm.Width);  //Buttons can take up multiple cells
                    Grid.SetRowSpan(resizeButton, bvm.Height);
                    Panel.SetZIndex(resizeButton, 0);
                    count++;
                    grid.Children.Add(resizeButton);
                }
            }
            catch
            {
            }
        }
        public void ReDrawTemplate(Grid grid)
        {
            // The wrappers must be gathered before DrawTemplateGrid clears the grid's children, or
            // they would be lost.
            HashSet<ResizableButton> buttons = this.saveExistingKeys();
            // Recomputed from the new ActualWidth and ActualHeight so every button scales with the
            // window; positions are not recomputed.
            double currentButtonHeight = _editTemplateModel.GCD(Convert.ToInt32(grid.ActualHeight), Convert.ToInt32(this.TemplateHeight));
            double currentButtonWidth = _editTemplateModel.GCD(Convert.ToInt32(grid.ActualWidth), Convert.ToInt32(this.TemplateWidth));

            DrawTemplateGrid(grid); //Draw lines of template grid

            try
            {
                foreach (ResizableButton rButton in buttons)
                {
                    KeyControl button = (rButton.ButtonContent);
                    ButtonViewModel bvm = (button.DataContext as ButtonViewModel);
                    rButton.ButtonWidth = bvm.Width * (currentButtonWidth / WindowWidthCellCount);
                    rButton.ButtonHeight = bvm.Height * (currentButtonHeight / WindowHeightCellCount);
                    // Placed from the stored grid coordinates rather than the model's Row and
                    // Column, so a wrapper stays in its cell across redraws.
                    Grid.SetRow(rButton, button.KeyControlRow);
                    Grid.SetColumn(rButton, button.KeyControlCol);
                    Grid.SetColumnSpan(rButton, bvm.Width);  //Buttons can take up multiple cells
                    Grid.SetRowSpan(rButton, bvm.Height);
                    // Hidden wrappers are re-added too, because saveExistingKeys collects every
                    // ResizableButton whatever its visibility.
                    this.TemplateGrid.Children.Add(rButton);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the lines of the grid
        /// </summary>
        /// <param name="grid"></param>
        private void DrawTemplateGrid(Grid grid)
        {
            // Clearing Children removes the buttons as well as the old cell rectangles;
            // ReDrawTemplate depends on having saved them first.
            grid.Children.Clear();
            grid.ColumnDefinitions.Clear();
            grid.RowDefinitions.Clear();
            int initWidth = _editTemplateModel.KeyboardViewModel.SelectedLayout.Width;
            int initHeight = _editTemplateModel.KeyboardViewModel.SelectedLayout.Height;

            // The gaps come from the model using the current TemplateWidth and TemplateHeight, so
            // they follow any earlier shifts.
            this.TopCellCount = _editTemplateModel.topCellGap(WindowHeightCellCount, this.TemplateHeight);
            this.LeftCellCount = _editTemplateModel.leftCellGap(WindowWidthCellCount, this.TemplateWidth);

            for (int col = 0; col < WindowWidthCellCount; col++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (int row = 0; row < WindowHeightCellCount; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }

            // Adds 40 x 20 = 800 dashed cell rectangles beneath the buttons. Their MouseDown also
            // goes to ButtonClick, where a double click on an empty cell adds a button.
            for (int row = 0; row < WindowHeightCellCount; row++)
            {
                for (int col = 0; col < WindowWidthCellCount; col++)
                {
                    Rectangle Block = new Rectangle();
                    Block.Fill = (SolidColorBrush)FindResource("LightBlueBrush");
                    Block.Stroke = Brushes.Black;
                    Block.StrokeThickness = 0.5;
                    Block.StrokeDashArray = new DoubleCollection() { 3 };
                    Block.StrokeDashCap = PenLineCap.Flat;
                    Grid.SetColumn(Block, col);
                    Grid.SetRow(Block, row);
                    Block.MouseDown += new MouseButtonEventHandler(ButtonClick);
                    grid.Children.Add(Block);
                }
            }
        }

        /// <summary>
        /// Returns each ResizableButton currently in the grid once, hidden or not, and skips the
        /// cell rectangles.
        /// </summary>
        private HashSet<ResizableButton> saveExistingKeys()
        {
            HashSet<ResizableButton> buttons = new HashSet<ResizableButton>();

            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (child is ResizableButton)
                {
                    buttons.Add(child as ResizableButton);
                }
            }
            return buttons;
        }

        /// <summary>
        /// Snap Button to nearby location after drag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSnap(object sender, MouseButtonEventArgs e)
        {
            // The sender is always a wrapper here, because only ResizableButtons subscribe to this
            // handler.
            ResizableButton rButton = (sender as ResizableButton);
            KeyControl button = rButton.ButtonContent;
            ButtonViewModel viewModel = (button.DataContext as ButtonViewModel);

            double currentButtonHeight = _editTemplateModel.GCD(Convert.ToInt32(TemplateGrid.ActualHeight), Convert.ToInt32(this.TemplateHeight));
            double currentButtonWidth = _editTemplateModel.GCD(Convert.ToInt32(TemplateGrid.ActualWidth), Convert.ToInt32(this.TemplateWidth));
            #region Undo
            UndoItem undoDrag = null;
            // A single undo item records both dimensions when one drag changed width and height
            // together.
            if (isHorizontalDragged || isVerticalDragged)
            {
                undoDrag = new UndoItem();
                undoDrag.UndoItemType = UndoItem.ItemType.ResizedKey;
                undoDrag.resizableButton = rButton;
                Undo.IsEnabled = true;
            }
            if (isHorizontalDragged)
            {
                undoDrag.resizableButtonOldWidth = rButton.ButtonWidth;
                undoDrag.buttonModelOldWidth = viewModel.Width;
                undoDrag.dragedHorizontally = true;
                // The model snaps the dragged pixel width to the cell grid, and the view model's
                // Width is then recovered from pixels. For example, a 60-pixel snap with
                // currentButtonWidth 800 gives 60 * 40 / 800 = 3 cells; Convert.ToInt32 rounds
                // halves to even.
                rButton.ButtonWidth = _editTemplateModel.ButtonSnapWidth(TemplateGrid.ActualWidth, button.ActualWidth, WindowWidthCellCount);
                viewModel.Width = Convert.ToInt32(rButton.ButtonWidth * WindowWidthCellCount / currentButtonWidth);
                // Clearing the flag keeps the next mouse-up from snapping the width again.
                isHorizontalDragged = false;
            }

            if (isVerticalDragged)
            {   
                undoDrag.resizableButtonOldHeight = rButton.ButtonHeight;
                undoDrag.buttonModelOldHeight = viewModel.Height;
                undoDrag.dragedVertically = true;
                // Same conversion for height: pixels * 20 / currentButtonHeight, rounded to the
                // nearest whole cell.
                rButton.ButtonHeight = _editTemplateModel.ButtonSnapHeight(TemplateGrid.ActualHeight, button.ActualHeight, WindowHeightCellCount);
                viewModel.Height = Convert.ToInt32(rButton.ButtonHeight * WindowHeightCellCount / currentButtonHeight);
                isVerticalDragged = false;
            }
            if(undoDrag != null)
            {
                _undo.UndoStack.Push(undoDrag);
            }
            #endregion Undo
            if (wasMoved)
            {
                //undo
                UndoItem newItem = new UndoItem();
                // The wrapper's old grid cell is recorded before the move, because
                // MoveButtonToDifferentLocation overwrites KeyControlRow and KeyControlCol.
                newItem.UndoItemType = UndoItem.ItemType.MovedKey;
                newItem.resizableButton = rButton;
                newItem.row = button.KeyControlRow;
                newItem.col = button.KeyControlCol;
                //---
                int newCol = 0;
                int newRow = 0;

                // The drop point is the wrapper's top-left in grid coordinates plus the pointer's
                // offset inside it, e.g. a wrapper at (100, 40) released at (15, 10) inside gives
                // (115, 50).
                Point positionRelativeToButton = e.GetPosition(sender as UIElement); //Position inside the button
                Point positionRelativeToCanvas = rButton.TransformToVisual(TemplateGrid).Transform(new Point(0, 0)); //Position of the button on the grid
                double point_drop_x = positionRelativeToCanvas.X + positionRelativeToButton.X; //Get the canvas location where the mouse was released
                double point_drop_y = positionRelativeToCanvas.Y + positionRelativeToButton.Y;
                Point myPoint = new Point(point_drop_x, point_drop_y);
                RowColumn.GetRowColumn(TemplateGrid, myPoint, out newRow, out newCol);
                VisualTreeHelper.HitTest(TemplateGrid, positionRelativeToCanvas);

                // GetRowColumn can report -1 for a point outside every cell; the view model's own
                // Row and Column are used instead.
                if (newRow == -1 || newCol == -1) //Can be on borders if dragged very fast
                {
                    newRow = viewModel.Row;
                    newCol = viewModel.Column;
                }
                // Moving can shift the template's edges when the drop lands above or left of it,
                // so the model coordinates are computed afterwards from the updated gaps.
                MoveButtonToDifferentLocation(rButton, newRow, newCol);
                // Example: a drop at grid row 10 with TopCellCount 8 gives model row 2.
                viewModel.Row = newRow - TopCellCount;
                viewModel.Column = newCol - LeftCellCount;

                wasMoved = false;
                Undo.IsEnabled = true;
                //undo
                newItem.prevColPosition = newCol;
                newItem.prevRowPosition = newRow;
                _undo.UndoStack.Push(newItem);
                //---
            }
        }

        /// <summary>
        /// To create and delete and undelete buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonClick(object sender, MouseButtonEventArgs e)
        {

            //Single left click on a button replaces it in place
            if (e.ClickCount == 1 && sender is ResizableButton)
            {
                // WPF raises MouseDown with ClickCount 1 before the one with ClickCount 2, so this
                // rebuild also runs at the start of every double click.
                ResizableButton rButton = (sender as ResizableButton);
                KeyControl button = rButton.ButtonContent;
                ButtonViewModel buttonViewModel = (ButtonViewModel)button.DataContext;
                int row = button.KeyControlRow;
                int col = button.KeyControlCol;
                // DeleteButtonReplace hides the old content and returns its grid cell; the out
                // parameters overwrite the values assigned just above.
                DeleteButtonReplace(button, buttonViewModel, out row, out col);
                // The new wrapper reuses the same view model and undoHash, so undo lookups by
                // undoHash still match. The old wrapper is then removed, and the model lists stay
                // unchanged.
                AddButtonReplace(buttonViewModel, row, col, rButton.undoHash);
                TemplateGrid.Children.Remove(rButton);

            }

            //Double click to change button in place to + sign
            //Double click to change + sign in pace to button
            if (e.ClickCount == 2)
            {
                // For an empty cell the sender is a Rectangle, so the cast to ResizableButton
                // yields null and reading ButtonContent throws; the catch block handles that case
                // by adding a button.
                try
                {
                    UndoItem undo = new UndoItem();
                    ResizableButton rButton = sender as ResizableButton;
                    KeyControl button = rButton.ButtonContent;
                    ButtonViewModel buttonViewModel = (ButtonViewModel)button.DataContext;
                    #region Undo
                    undo.UndoItemType = UndoItem.ItemType.DeletedKey;
                    undo.resizableButton = rButton;
                    undo.buttonModel = buttonViewModel;
                    undo.keyControl = button;
                    undo.keyboardButtonRow = buttonViewModel.keyboardButton.Row;
                    undo.keyboardButtonCol = buttonViewModel.keyboardButton.Column;
                    #endregion Undo
                    // The last remaining button cannot be deleted; returning here pushes no undo
                    // item.
                    if (_editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons.Count < 2) //Last button in the template
                    {
                        return;
                    }

                    int row = buttonViewModel.Row;
                    int col = buttonViewModel.Column;

                    #region Undo
                    undo.buttonModelRow = buttonViewModel.Row;
                    undo.buttonModelCol = buttonViewModel.Column;
                    #endregion Undo

                    row = (int)button.GetValue(Grid.RowProperty);
                    col = (int)button.GetValue(Grid.ColumnProperty);

                    //We Need to shift in any direction
                    int targetRow = _editTemplateModel.RowCount();
                    int targetCol = _editTemplateModel.ColumnCount();
                    #region Undo
                    // Undo position in grid coordinates, centred the way DrawTemplate centres,
                    // e.g. model row 2 in a 4-row template gives 2 + 8 = 10.
                    undo.row = buttonViewModel.Row + (WindowHeightCellCount - this.TemplateHeight) / 2;
                    undo.col = buttonViewModel.Column + (WindowWidthCellCount - this.TemplateWidth) / 2;
                    #endregion Undo
                    int horizontalShiftAmount = 0;
                    int verticalShiftAmount = 0;
                    // The model is asked for shift amounts only when the cell read from the
                    // KeyControl is 0; otherwise they stay 0 and the shifts below change nothing.
                    if (row == 0)
                    {
                        verticalShiftAmount = _editTemplateModel.GetVerticalShiftAmount(row);
                    }

                    if (col == 0)
                    {
                        horizontalShiftAmount = _editTemplateModel.GetHorizontalShiftAmount(col);
                    }


                    // Removing from both model lists first lets containsFirstRow and
                    // containsFirstCol see only the remaining buttons.
                    removeButtonFromModel(buttonViewModel);
                
                    button.Background = (SolidColorBrush)FindResource("LightBlueBrush");
                    ContentControl cc = button.Parent as ContentControl;
                    #region Undo
                    undo.contentControl = cc;
                    #endregion Undo
                    // The KeyControl is hidden and recoloured rather than discarded, so
                    // UndoDeletedKey can show the same instance again.
                    button.Visibility = Visibility.Hidden;


                    // remove common row/col
                    if (!_editTemplateModel.containsFirstRow())
                    {
                        #region Undo
                        // If no remaining button touches row 0, rows move up; the amount is kept
                        // so undo can move them back down by the same count.
                        undo.wasShiftedVertically = true;
                        undo.verticalShiftAmount = verticalShiftAmount;
                        #endregion Undo
                        ShiftRowsUp(verticalShiftAmount);
                        if (verticalShiftAmount > 0)
                        {
                            #region Undo
                            undo.row = button.KeyControlRow;
                            #endregion Undo
                        }
                    }
                    else if (buttonViewModel.Row == 0)
                    {
                        #region Undo
                        undo.row = button.KeyControlRow;
                        #endregion Undo
                    }
                    if (!_editTemplateModel.containsFirstCol())
                    {
                        #region Undo
                        undo.horizontalShiftAmount = horizontalShiftAmount;
                        #endregion Undo
                        // Shifting columns left changes only LeftCellCount and the model Column of
                        // visible buttons; wrappers keep their grid cells.
                        ShiftColsLeft(horizontalShiftAmount);
                        #region Undo
                        undo.wasShiftedHorizontally = true;
                        if (horizontalShiftAmount > 0)
                        {
                            undo.col = button.KeyControlCol;
                        }
                        #endregion Undo
                    }
                    #region Undo
                    // Whatever was set above, the recorded column ends as the KeyControl's grid
                    // column.
                    undo.col = button.KeyControlCol;
                    #endregion Undo
                    this._undo.UndoStack.Push(undo);
                    // The wrapper leaves the grid but stays referenced by the undo item, so it can
                    // be re-added.
                    if (TemplateGrid.Children.Contains(rButton))
                    {
                        TemplateGrid.Children.Remove(rButton);
                    }
                    this.Undo.IsEnabled = true;
                }
                catch
                {
                    (sender as Rectangle).Fill = (SolidColorBrush)FindResource("LightBlueBrush");
                    // Empty-cell branch: the clicked cell's grid row and column become the new
                    // button's position.
                    Rectangle rectangle = sender as Rectangle;
                    int bRow = (int)rectangle.GetValue(Grid.RowProperty);
                    int bCol = (int)rectangle.GetValue(Grid.ColumnProperty);
                    AddButton(null, bRow, bCol);
                    this.Undo.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Adds Buttons to the template.
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        private void AddButton(ButtonViewModel bm, int row, int col)
        {
            // The row and column here are grid coordinates of the clicked cell.
            int ACol = col;
            int ARow = row;
            int Row = ARow;
            int Col = ACol;
            int currentLeftGap = this.LeftCellCount;
            int currentTopGap = this.TopCellCount;

            // A cell left of the template widens it. For example, with LeftCellCount 15, a click
            // in column 12 shifts by |12 - 15| = 3: LeftCellCount becomes 12 and existing buttons'
            // model columns grow by 3, so the new button's model column is 0.
            if (ACol < currentLeftGap)
            {
                this.ShiftColsRight(ACol - LeftCellCount);
                Col = ACol;
            }
            // Same widening upward when the cell lies above the template's top row.
            if (ARow < currentTopGap)
            {
                this.ShiftRowsDown(ARow - TopCellCount);
                Row = ARow;
            }
            ResizableButton newResizeButton = new ResizableButton();
            newResizeButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ButtonSnap);
            newResizeButton.undoHash = this.hashCount;
            hashCount++;

            KeyControl newButton = new KeyControl();
            // The new KeyboardButton gets template-relative coordinates computed after any shift,
            // so they match the updated gaps.
            KeyboardButton button = _editTemplateModel.CreateNewEmptyButton();
            button.Row = Row - this.TopCellCount; //Rows shifted up/down in front of time due to template resize.
            button.Column = Col - this.LeftCellCount;
            ButtonViewModel newBm = null;
            // With no view model supplied, a new "normal" one is built around the new
            // KeyboardButton; a supplied one is reused, and the new KeyboardButton is not attached
            // to it.
            if (bm == null)
            {
                newBm = new ButtonViewModel(_editTemplateModel.KeyboardViewModel, button, "normal");
                newBm.isDraggableButton = false;
            }
            else
            {
                newBm = bm;
            }
            newButton.DataContext = newBm;
            newButton.Background = (SolidColorBrush)FindResource("DarkBlueBrush");
            newResizeButton.ButtonContent = newButton;
            newResizeButton.MouseDown += new MouseButtonEventHandler(ButtonClick);

            // Pixel size of one grid cell, from the model's GCD of the grid width and 40; a fresh
            // button is two cells wide and two cells high.
            double currentWidth = _editTemplateModel.GCD(Convert.ToInt32(TemplateGrid.ActualWidth), WindowWidthCellCount) / (double)WindowWidthCellCount;
            newResizeButton.ButtonWidth = bm == null ? currentWidth * 2 : bm.Width * currentWidth;

            currentWidth = _editTemplateModel.GCD(Convert.ToInt32(TemplateGrid.ActualHeight), WindowHeightCellCount) / (double)WindowHeightCellCount;
            newResizeButton.ButtonHeight = bm == null ? currentWidth * 2 : bm.Height * currentWidth;

            // Added to both model lists before placement, so later saves and undos see it.
            addButtonToModel(newBm);

            // Grid coordinates are stored on the KeyControl for redraw and undo lookups.
            newButton.KeyControlRow = ARow;
            newButton.KeyControlCol = ACol;


            Grid.SetColumn(newResizeButton, ACol);
            Grid.SetRow(newResizeButton, ARow);
            Panel.SetZIndex(newResizeButton, 0);

            // Only a fresh button records an AddedKey undo item, which holds both its grid cell
            // and its template-relative KeyboardButton position.
            if (bm == null)//This was not called by an undo
            {
                #region Undo 
                UndoItem buttonItem = new UndoItem();
                buttonItem.UndoItemType = UndoItem.ItemType.AddedKey;
                buttonItem.resizableButton = newResizeButton;
                buttonItem.buttonModel = newBm;
                buttonItem.keyControl = newButton;
                buttonItem.keyboardButtonRow = newBm.keyboardButton.Row;
                buttonItem.keyboardButtonCol = newBm.keyboardButton.Column;
                buttonItem.row = ARow;
                buttonItem.col = ACol;
                _undo.UndoStack.Push(buttonItem);
                #endregion Undo
            }
            TemplateGrid.Children.Add(newResizeButton);
        }
       
        /// <summary>
        /// Keeps the two model lists in step: the view model leaves the selected layout, and its
        /// KeyboardButton leaves the set's layout at LayoutPosition.
        /// </summary>
        private void removeButtonFromModel(ButtonViewModel bm)
        {
            _editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons.Remove(bm);
            _editTemplateModel.KeyboardViewModel.Set.Layouts[_editTemplateModel.KeyboardViewModel.LayoutPosition].Buttons.Remove(bm.keyboardButton);
        }
        /// <summary>
        /// Mirror of removeButtonFromModel; both entries are appended to the end of their lists.
        /// </summary>
        private void addButtonToModel(ButtonViewModel bm)
        {
            _editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons.Add(bm);
            _editTemplateModel.KeyboardViewModel.Set.Layouts[_editTemplateModel.KeyboardViewModel.LayoutPosition].Buttons.Add(bm.keyboardButton);
        }

        /// <summary>
        /// Re-adds a button to the template at the given cell
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="undoHash"></param>
        private void AddButtonReplace(ButtonViewModel bm, int row, int col, int undoHash)
        {
            // Unlike AddButton, this method shifts no edges and leaves the model lists untouched;
            // it only builds a new wrapper at the given grid cell.
            int ACol = col;
            int ARow = row;

            int currentLeftGap = this.LeftCellCount;
            int currentTopGap = this.TopCellCount;

            ResizableButton newResizeButton = new ResizableButton();
            newResizeButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ButtonSnap);
            // Reusing the caller's undoHash lets undo code find this wrapper in place of the one
            // it replaces.
            newResizeButton.undoHash = undoHash;
            undoHash++;

            KeyControl newButton = new KeyControl();
            ButtonViewModel newBm = null;
            if (bm == null)
            {
                newBm.isDraggableButton = false;
            }
            else
            {
                newBm = bm;
            }
            newButton.DataContext = newBm;
            newButton.Background = (SolidColorBrush)FindResource("DarkBlueBrush");

            newResizeButton.MouseDown += new MouseButtonEventHandler(ButtonClick);
            newResizeButton.ButtonContent = newButton;
            // Sized from the view model's cell width and height, using the same per-cell pixel
            // value as AddButton.
            double currentWidth = _editTemplateModel.GCD(Convert.ToInt32(TemplateGrid.ActualWidth), WindowWidthCellCount) / (double)WindowWidthCellCount;
            newResizeButton.ButtonWidth = bm == null ? currentWidth * 2 : bm.Width * currentWidth;
            currentWidth = _editTemplateModel.GCD(Convert.ToInt32(TemplateGrid.ActualHeight), WindowHeightCellCount) / (double)WindowHeightCellCount;
            newResizeButton.ButtonHeight = bm == null ? currentWidth * 2 : bm.Height * currentWidth;
            newButton.KeyControlRow = ARow;
            newButton.KeyControlCol = ACol;
            Grid.SetColumn(newResizeButton, ACol);
            Grid.SetRow(newResizeButton, ARow);
            Panel.SetZIndex(newResizeButton, 0);

            TemplateGrid.Children.Add(newResizeButton);
        }

        /// <summary>
        /// Deletes the buttons by converting it in into a + sign
        /// </summary>
        /// <param name="kc"></param>
        /// <param name="bm"></param>
        /// <param name="ARow"></param>
        /// <param name="ACol"></param>
        public void DeleteButtonReplace(KeyControl kc, ButtonViewModel bm, out int ARow,
                    out int ACol)
        {

            // With fewer than two buttons nothing is hidden, and the current grid cell is returned
            // so the caller rebuilds in place.
            if (_editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons.Count < 2) //Last button in the template
            {
                ARow = kc.KeyControlRow;
                ACol = kc.KeyControlCol;
                return;
            }
            int row = bm.Row;
            int col = bm.Column;
            row = (int)kc.GetValue(Grid.RowProperty);
            col = (int)kc.GetValue(Grid.ColumnProperty);

            //We Need to shift in any direction
            int targetRow = _editTemplateModel.RowCount();
            int targetCol = _editTemplateModel.ColumnCount();
            int horizontalShiftAmount = 0;
            int verticalShiftAmount = 0;

            // The content and its parent ContentControl are hidden, and the KeyControl takes the
            // cell colour; the model lists and the wrapper's place in the grid stay as they are.
            kc.Background = (SolidColorBrush)FindResource("LightBlueBrush");
            ContentControl cc = kc.Parent as ContentControl;
            cc.Visibility = Visibility.Hidden;
            kc.Visibility = Visibility.Hidden;

            // The returned cell is the KeyControl's stored grid position, which AddButtonReplace
            // uses for the new wrapper.
            ACol = kc.KeyControlCol;
            ARow = kc.KeyControlRow;

            return;
        }

        /// <summary>
        /// Close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without saving invokes neither callback.
            this.Close();
        }

        /// <summary>
        /// Redraw template when adjusting window size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each size change rebuilds the cells and rescales the existing wrappers to the new
            // ActualWidth and ActualHeight.
            ReDrawTemplate(this.TemplateGrid);
        }

        /// <summary>
        /// Not Used
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            try
            {
                Rectangle myNewControl = (result.VisualHit as Rectangle);
                int row = (int)myNewControl.GetValue(Grid.RowProperty);
                int col = (int)myNewControl.GetValue(Grid.ColumnProperty);
            }
            catch
            {
            }
            return HitTestResultBehavior.Continue; 
        }

        /// <summary>
        /// Replaces the wrapper with a new ResizableButton at the target grid cell. The new one
        /// carries the old one's size, undoHash and KeyControl, with fresh ButtonSnap and
        /// ButtonClick handlers, so callers holding the old wrapper must look the new one up by
        /// undoHash.
        /// </summary>
        private void MoveButtonToDifferentLocation(ResizableButton button, int row, int col)
        {
            this.TemplateGrid.Children.Remove(button);
            ResizableButton resButt = new ResizableButton();

            // copy button
            resButt.ButtonHeight = button.ButtonHeight;
            resButt.ButtonWidth = button.ButtonWidth;
            resButt.undoHash = button.undoHash;
            // The new grid cell is written onto the KeyControl before it goes to the new wrapper,
            // and showButton makes it visible again.
            button.ButtonContent.KeyControlRow = row;
            button.ButtonContent.KeyControlCol = col;
            this.showButton(button);
            resButt.ButtonContent = button.ButtonContent;

            resButt.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ButtonSnap);
            resButt.MouseDown += new MouseButtonEventHandler(ButtonClick);

            int LeftCell = this.LeftCellCount;
            int TopCell = this.TopCellCount;

            int verticalShift = (((WindowHeightCellCount - this.TemplateHeight) / 2));
            int horizontalShift = (((WindowWidthCellCount - this.TemplateHeight) / 2));


            // Dropping left of or above the template grows it the same way AddButton does,
            // rebasing the other visible buttons' model coordinates.
            if (col < LeftCell)
            {
                
                this.ShiftColsRight(col - LeftCellCount);
            }
            if (row < TopCell)
            {
                this.ShiftRowsDown(row - TopCellCount);
            }
            Grid.SetColumn(resButt, col);
            Grid.SetRow(resButt, row);
            TemplateGrid.Children.Add(resButt);
        }

        /// <summary>
        /// Subtracts the smallest column from every button whose wrapper is visible, so the
        /// leftmost becomes column 0; e.g. LowestColPosition 2 turns columns 2 and 5 into 0 and 3.
        /// </summary>
        private void MakeFinalHorizontalShift(int LowestColPosition)
        {
            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    if ((child as ResizableButton).Visibility == Visibility.Visible)
                    {
                        KeyControl kc = ((child as ResizableButton).ButtonContent);
                        (kc.DataContext as ButtonViewModel).Column -= LowestColPosition;
                    }
                }
            }
        }

        /// <summary>
        /// Row counterpart of MakeFinalHorizontalShift.
        /// </summary>
        private void MakeFinalVerticalShift(int LowestRowPosition)
        {
            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    if ((child as ResizableButton).Visibility == Visibility.Visible)
                    {
                        KeyControl button = ((child as ResizableButton).ButtonContent);
                        (button.DataContext as ButtonViewModel).Row -= LowestRowPosition;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the template's top edge down by shiftAmount. TopCellCount grows, TemplateHeight
        /// shrinks unless that would leave exactly zero, and each visible button's model Row drops;
        /// e.g. amount 1 turns rows 1 and 2 into 0 and 1 while the wrappers stay in their grid
        /// cells.
        /// </summary>
        private void ShiftRowsUp(int shiftAmount)
        {
            if (this.TemplateHeight != shiftAmount)
            {
                this.TemplateHeight -= shiftAmount;  //shiftAmount is negative for rows up
            }
            this.TopCellCount += shiftAmount;  //shiftAmount is negative for rows up

            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    KeyControl button = ((child as ResizableButton).ButtonContent);
                    ButtonViewModel viewModel = button.DataContext as ButtonViewModel;
                    if (button.IsVisible)
                    {
                        viewModel.Row -= shiftAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the top edge up by the absolute value of shiftAmount, so callers may pass a
        /// negative gap. For example, -3 raises TemplateHeight by 3, lowers TopCellCount by 3 and
        /// adds 3 to each visible button's model Row.
        /// </summary>
        private void ShiftRowsDown(int shiftAmount)
        {
            shiftAmount = Math.Abs(shiftAmount);
            this.TemplateHeight += shiftAmount; //shiftAmount is positive for rows down
            this.TopCellCount -= shiftAmount; //shiftAmount is negative for rows up

            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    KeyControl button = ((child as ResizableButton).ButtonContent);
                    ButtonViewModel viewModel = button.DataContext as ButtonViewModel;
                    if (button.IsVisible)
                    {
                        viewModel.Row += shiftAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Column counterpart of ShiftRowsDown: the absolute amount widens the template, lowers
        /// LeftCellCount and adds to each visible button's model Column.
        /// </summary>
        private void ShiftColsRight(int shiftAmount)
        {
            shiftAmount = Math.Abs(shiftAmount);
            this.TemplateWidth += shiftAmount;  //shiftAmount is positive for cols right
            this.LeftCellCount -= shiftAmount;  //shiftAmount is positive for cols right

            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    KeyControl button = ((child as ResizableButton).ButtonContent);
                    ButtonViewModel viewModel = button.DataContext as ButtonViewModel;
                    if (button.IsVisible)
                    {
                        viewModel.Column += shiftAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Column counterpart of ShiftRowsUp: LeftCellCount grows, TemplateWidth shrinks unless it
        /// would reach exactly zero, and visible buttons' model Columns drop.
        /// </summary>
        private void ShiftColsLeft(int HorizontalShiftAmount)
        {
            if (this.TemplateWidth != HorizontalShiftAmount)
            {
                this.TemplateWidth -= HorizontalShiftAmount;
            }
            this.LeftCellCount += HorizontalShiftAmount;

            foreach (UIElement child in this.TemplateGrid.Children)
            {
                if (!(child is Rectangle))
                {
                    KeyControl button = ((child as ResizableButton).ButtonContent);
                    ButtonViewModel viewModel = button.DataContext as ButtonViewModel;
                    if (button.IsVisible)
                    {
                        viewModel.Column -= HorizontalShiftAmount;
                    }
                }
            }
        }

        private void Close_Click(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Close(); 
        }

        private void Title_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which this MouseLeftButtonDown
            // handler ensures; it lets the window be moved from its title area.
            this.DragMove();
        }

        /// <summary>
        /// Pops only the most recent item. The Undo control is disabled once the stack is empty,
        /// and each handler that pushes enables it again.
        /// </summary>
        private void Undo_Click(object sender, RoutedEventArgs e)
        {
            if (_undo.UndoStack.Count > 0)
            {
                UndoItem itemToUndo = _undo.UndoStack.Pop();
                switch (itemToUndo.UndoItemType)
                {
                    case UndoItem.ItemType.DeletedKey:
                        this.UndoDeletedKey(itemToUndo);
                        break;
                    case UndoItem.ItemType.AddedKey:
                        this.UndoAddedKey(itemToUndo);
                        break;
                    case UndoItem.ItemType.MovedKey:
                        this.UndoMovedKey(itemToUndo);
                        break;
                    case UndoItem.ItemType.ResizedKey:
                        this.UndoResizedKey(itemToUndo);
                        break;
                }
                if (_undo.UndoStack.Count <= 0)
                {
                    Undo.IsEnabled = false;
                }
              
            }
        }
        private void UndoDeletedKey(UndoItem undoItem)
        {
            int col = undoItem.col;
            int row = undoItem.row;
            int currentLeftGap = this.LeftCellCount;
            int currentTopGap = this.TopCellCount;
            // The deletion shifted the template's edges, so the same amounts are applied in the
            // opposite direction before the button returns.
            if (undoItem.wasShiftedHorizontally)
            {
                ShiftColsRight(undoItem.horizontalShiftAmount);
                int rightCol = undoItem.col; // the col before readding the button
            }
            if (undoItem.wasShiftedVertically)
            {            
                ShiftRowsDown(undoItem.verticalShiftAmount);
                int downRow = undoItem.row;
            }
            // The view model and wrapper recorded at deletion return to both model lists and to
            // the grid; the final grid position comes from the KeyControl's stored cell.
            this.addButtonToModel(undoItem.buttonModel);
            ResizableButton rButton = undoItem.resizableButton;
            this.showButton(rButton);
            Grid.SetColumn(rButton, col);
            Grid.SetRow(rButton, row);
            Panel.SetZIndex(rButton, 0);
            Grid.SetColumn(rButton, undoItem.keyControl.KeyControlCol);
            Grid.SetRow(rButton, undoItem.keyControl.KeyControlRow);
            TemplateGrid.Children.Add(rButton);
        }
        /// <summary>
        /// Undoes an AddedKey: it removes the button from both model lists, hides and drops its
        /// wrapper, and shrinks the template if no remaining button touches row or column 0.
        /// </summary>
        private void UndoAddedKey(UndoItem itemToUndo)
        {
            KeyControl button = itemToUndo.keyControl;
            ButtonViewModel buttonViewModel = itemToUndo.buttonModel;
            
            button.Background = new SolidColorBrush(Colors.BlueViolet);

            // With fewer than two buttons the addition is not undone, and the popped item is
            // discarded.
            if (_editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons.Count < 2) //Last button in the template
            {
                return;
            }



            int row = (int)button.GetValue(Grid.RowProperty);
            int col = (int)button.GetValue(Grid.ColumnProperty);

            int horizontalShiftAmount = 0;
            int verticalShiftAmount = 0;
            if (row == 0)
            {
                verticalShiftAmount = _editTemplateModel.GetVerticalShiftAmount(row);
            }

            if (col == 0)
            {
                horizontalShiftAmount = _editTemplateModel.GetHorizontalShiftAmount(col);
            }


            this._editTemplateModel.KeyboardViewModel.SelectedLayout.Buttons.Remove(buttonViewModel);
            this._editTemplateModel.KeyboardViewModel.Set.Layouts[_editTemplateModel.KeyboardViewModel.LayoutPosition].Buttons.Remove(buttonViewModel.keyboardButton);

            int Row = button.KeyControlRow;
            int Col = button.KeyControlCol;
            // The query is deferred, so Count and ElementAt re-run it on the grid's current
            // children each time; the loop only hides elements, so the results do not change while
            // it runs.
            var results = TemplateGrid.Children.Cast<UIElement>().Where(es => Grid.GetRow(es) == Row && Grid.GetColumn(es) == Col);
            for (int i = 0; i < results.Count(); i++)
            {
                UIElement child = results.ElementAt(i);
                if (child is ResizableButton)
                {
                    ResizableButton rChild = child as ResizableButton;
                    // Matching the undoHash picks this button's wrapper among the other elements
                    // sharing the cell, including the cell rectangle.
                    if (rChild.undoHash == itemToUndo.resizableButton.undoHash)
                    {
                        (child as ResizableButton).ButtonContent.Background = new SolidColorBrush(Colors.DarkOrange);
                        rChild.Visibility = Visibility.Hidden;
                    }
                }               
            }
            // remove common row/col
            if (!this._editTemplateModel.containsFirstRow())
            {
                this.ShiftRowsUp(verticalShiftAmount);
            }


            if (!_editTemplateModel.containsFirstCol())
            {
                this.ShiftColsLeft(horizontalShiftAmount);
            }

            removeButtonFromModel(itemToUndo.buttonModel);

            button.Background = (SolidColorBrush)FindResource("LightBlueBrush");
            var parent = button.Parent;
            // Contains guards the removal, because the recorded wrapper may no longer be a child
            // of the grid.
            if (TemplateGrid.Children.Contains(itemToUndo.resizableButton))
            {
                TemplateGrid.Children.Remove(itemToUndo.resizableButton);
            }
        }
        /// <summary>
        /// Undoes a drop. If the recorded wrapper is no longer in the grid, the replacement wrapper
        /// at the drop cell is removed. The recorded wrapper then moves back to its old cell, and
        /// the model coordinates are recomputed from the current gaps, e.g. grid row 10 with
        /// TopCellCount 8 gives Row 2.
        /// </summary>
        private void UndoMovedKey(UndoItem itemToUndo)
        {
            KeyControl button = itemToUndo.resizableButton.ButtonContent;
            ResizableButton rButton = itemToUndo.resizableButton;
            int Row = itemToUndo.prevRowPosition;
            int Col = itemToUndo.prevColPosition; 
            if (!TemplateGrid.Children.Contains(rButton))
            {
                int PrevCol = Col;
                int PrevRow = Row;
                var results = TemplateGrid.Children.Cast<UIElement>().Where(es => Grid.GetRow(es) == PrevRow && Grid.GetColumn(es) == PrevCol);
                for (int i = 0; i < results.Count(); i++)
                {
                    UIElement child = results.ElementAt(i);
                    if (child is ResizableButton)
                    {
                        ResizableButton rChild = child as ResizableButton;
                        if (rChild.undoHash == rButton.undoHash)
                        {
                            TemplateGrid.Children.Remove(rChild);
                        }
                    }
                }
            }

            ButtonViewModel buttonViewModel = button.DataContext as ButtonViewModel;
            MoveButtonToDifferentLocation(itemToUndo.resizableButton,itemToUndo.row, itemToUndo.col);
            buttonViewModel.Row = itemToUndo.row - this.TopCellCount;
            buttonViewModel.Column = itemToUndo.col - this.LeftCellCount;
        }

        /// <summary>
        /// Restores the old cell width and height on the view model and recomputes pixels from the
        /// current grid size. The wrapper is looked up by undoHash at the KeyControl's stored cell;
        /// when none is found, the item is dropped with no change.
        /// </summary>
        private void UndoResizedKey(UndoItem itemToUndo)
        {
            ResizableButton rButton = itemToUndo.resizableButton;
            ButtonViewModel buttonViewModel = rButton.ButtonContent.DataContext as ButtonViewModel;
            int row = rButton.ButtonContent.KeyControlRow;
            int col = rButton.ButtonContent.KeyControlCol;
            rButton = findResizableButton(rButton, row, col);

            if(rButton != null)
            {
                if (itemToUndo.dragedVertically)
                {
                    double currentButtonHeight = _editTemplateModel.GCD(Convert.ToInt32(this.TemplateGrid.ActualHeight), Convert.ToInt32(this.TemplateHeight));
                    ButtonViewModel viewModel = rButton.ButtonContent.DataContext as ButtonViewModel;
                    buttonViewModel.Height = itemToUndo.buttonModelOldHeight;
                    rButton.ButtonHeight = viewModel.Height * (currentButtonHeight / WindowHeightCellCount);
                }
                if (itemToUndo.dragedHorizontally)
                {
                    double currentButtonWidth = _editTemplateModel.GCD(Convert.ToInt32(this.TemplateGrid.ActualWidth), Convert.ToInt32(this.TemplateWidth));
                    ButtonViewModel viewModel = rButton.ButtonContent.DataContext as ButtonViewModel;
                    buttonViewModel.Width = itemToUndo.buttonModelOldWidth;
                    rButton.ButtonWidth = viewModel.Width * (currentButtonWidth / WindowWidthCellCount);
                }
            }
        }
        /// <summary>
        /// Restores only the KeyControl's visibility and colour; the wrapper's own Visibility is
        /// left alone.
        /// </summary>
        private void showButton(ResizableButton button)
        {
            KeyControl kC = button.ButtonContent;
            kC.Visibility = Visibility.Visible;
            kC.Background = (SolidColorBrush)FindResource("DarkBlueBrush");
            
        }
        /// <summary>
        /// Returns the child at the given grid cell whose undoHash equals the given wrapper's, or
        /// null when none matches.
        /// </summary>
        private ResizableButton findResizableButton(ResizableButton button, int row, int col)
        {
            int PrevCol = col;
            int PrevRow = row;
            var results = TemplateGrid.Children.Cast<UIElement>().Where(es => Grid.GetRow(es) == PrevRow && Grid.GetColumn(es) == PrevCol);
            for (int i = 0; i < results.Count(); i++)
            {
                UIElement child = results.ElementAt(i);
                if (child is ResizableButton)
                {
                    ResizableButton rChild = child as ResizableButton;
                    if (rChild.undoHash == button.undoHash)
                    {
                        return rChild;
                    }
                }
            }
            return null;
        }
        #endregion Methods
    }
}
