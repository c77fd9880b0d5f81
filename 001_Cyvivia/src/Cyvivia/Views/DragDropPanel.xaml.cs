/*
 * A stack panel base turns a left press and move inside a ListView into a drag. While something is
 * dragged over it, it scrolls the surrounding ScrollViewer near its edges and tracks whether the
 * pointer is past the last child. OnPreviewMouseDown records the press point and the pressed
 * ListViewItem, and OnPreviewMouseMove hands them to DoDrag, which runs the subclass's BeginDrag
 * once the pointer has moved far enough. OnDragOver sets DraggedToEnd, OnRender draws an
 * end-of-list line from it, and OnDragLeave clears it. Orientation is mirrored into isHorizontal,
 * which every axis decision reads.
 */
using Cyvivia.Classes;
using log4net;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Cyvivia.Views
{
  public abstract class DragDropPanel : VirtualizingStackPanel
  {
    private static readonly ILog log = LogManager.GetLogger("velocity.console.ViewModel");
    /// <summary>
    /// Distance from the scroll viewer's leading edge within which a drag-over scrolls back one
    /// step.
    /// </summary>
    protected int _dragStartTolerance = 17;
    /// <summary>
    /// Distance from the trailing edge that triggers forward scrolling; OnDragOver adds 15 to it
    /// when a cross-axis scroll bar is visible.
    /// </summary>
    protected int _dragEndTolerance = 17;
    protected bool isHorizontal;
    /// <summary>
    /// Set during drag-over when the pointer is beyond the last child; AffectsRender makes each
    /// change redraw the end-of-list line.
    /// </summary>
    public static readonly DependencyProperty DraggedToEndProperty = DependencyProperty.Register("DraggedToEnd", typeof (bool), typeof (DragDropPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty DragToEndLineColorProperty = DependencyProperty.Register("DragToEndLineColor", typeof (System.Windows.Media.Color), typeof (DragDropPanel), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty DragEndSpaceProperty = DependencyProperty.Register("DragEndSpace", typeof (double), typeof (DragDropPanel), new FrameworkPropertyMetadata(20.0, FrameworkPropertyMetadataOptions.AffectsRender));
    /// <summary>
    /// True only while DoDrag's dispatcher call to BeginDrag is running, so moves arriving during
    /// that call do not start a second drag.
    /// </summary>
    public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register("IsDragging", typeof (bool), typeof (DragDropPanel), new FrameworkPropertyMetadata(false));
    /// <summary>
    /// When true, DoDrag returns before starting any drag.
    /// </summary>
    public static readonly DependencyProperty ShouldBlockDragProperty = DependencyProperty.Register("ShouldBlockDrag", typeof (bool), typeof (DragDropPanel), new FrameworkPropertyMetadata(false));
    protected bool isMeasureOverrideInProgress;
    protected Point _startPoint;
    /// <summary>
    /// Cache for ListViewAncestor, filled on first successful lookup.
    /// </summary>
    protected ListView _listView;
    /// <summary>
    /// Item under the pointer at the last left press, or whatever FindAnchestor returns when the
    /// press was not on an item.
    /// </summary>
    protected ListViewItem _draggedListViewItem;

    /// <summary>
    /// Subclasses start the actual drag-and-drop here; the argument is the MouseEventArgs of the
    /// move that crossed the threshold.
    /// </summary>
    protected abstract void BeginDrag(object e);

    static DragDropPanel()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof (DragDropPanel), new FrameworkPropertyMetadata(typeof (DragDropPanel)));
      // The callback keeps isHorizontal in step with the inherited Orientation property; the
      // default Vertical matches the field's default of false, so no callback is needed until
      // Orientation changes.
      VirtualizingStackPanel.OrientationProperty.OverrideMetadata(typeof (DragDropPanel), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnOrientationChanged)));
    }

    public Orientation Orientation
    {
      get => (Orientation) GetValue(VirtualizingStackPanel.OrientationProperty);
      set => SetValue(VirtualizingStackPanel.OrientationProperty, value);
    }

    public bool DraggedToEnd
    {
      get => (bool) GetValue(DraggedToEndProperty);
      set => SetValue(DraggedToEndProperty, value);
    }

    public System.Windows.Media.Color DragToEndLineColor
    {
      get => (System.Windows.Media.Color) GetValue(DragToEndLineColorProperty);
      set => SetValue(DragToEndLineColorProperty, value);
    }

    public double DragEndSpace
    {
      get => (double) GetValue(DragEndSpaceProperty);
      set => SetValue(DragEndSpaceProperty, value);
    }

    public bool ShouldBlockDrag
    {
      get => (bool) GetValue(ShouldBlockDragProperty);
      set => SetValue(ShouldBlockDragProperty, value);
    }

    public bool IsDragging
    {
      get => (bool) GetValue(IsDraggingProperty);
      private set => SetValue(IsDraggingProperty, value);
    }

    public int DragStartTolerance
    {
      get => this._dragStartTolerance;
      set => this._dragStartTolerance = value;
    }

    public int DragEndTolerance
    {
      get => this._dragEndTolerance;
      set => this._dragEndTolerance = value;
    }

    /// <summary>
    /// A null lookup result is not cached, so the search repeats on the next access.
    /// </summary>
    public ListView ListViewAncestor => this._listView != null ? this._listView : (this._listView = this.FindAnchestor<ListView>());

    /// <summary>
    /// Copies the children into a list to read the last one; null when the panel is empty.
    /// </summary>
    private UIElement LastChild => this.Children.Count > 0 ? this.Children.Cast<UIElement>().ToList<UIElement>()[this.Children.Count - 1] : null;

    private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DragDropPanel dragDropPanel = (DragDropPanel) d;
      dragDropPanel.isHorizontal = dragDropPanel.Orientation == Orientation.Horizontal;
    }

    /// <summary>
    /// Children get unlimited room along the stacking axis and the panel's own size across it, e.g.
    /// vertical with 200x300 available yields 200 by infinity.
    /// </summary>
    private Size GetChildrenConstraint(Size availableSize)
    {
      double width = !this.isHorizontal ? availableSize.Width : double.PositiveInfinity;
      double height = !this.isHorizontal ? double.PositiveInfinity : availableSize.Height;
      return new Size(width, height);
    }

    /// <summary>
    /// Extent along the stacking axis: height when vertical, width when horizontal.
    /// </summary>
    private double GetSizePart(System.Windows.Size size) => !this.isHorizontal ? size.Height : size.Width;

    /// <summary>
    /// Only a left press counts; its position is the reference point for DoDrag's movement
    /// threshold.
    /// </summary>
    protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
    {
      if (e.LeftButton != MouseButtonState.Pressed)
        return;
      this._startPoint = e.GetPosition(this);
      this._draggedListViewItem = ((DependencyObject) e.OriginalSource).FindAnchestor<ListViewItem>();
      base.OnPreviewMouseDown(e);
    }

    protected override void OnPreviewMouseMove(MouseEventArgs e)
    {
      base.OnPreviewMouseMove(e);
      this.DoDrag(this, e, new Action<object>(this.BeginDrag));
    }

    /// <summary>
    /// A drag starts once the pointer has moved more than 10 units from the press point on either
    /// axis, e.g. press at (50,50) and move to (58,62) starts one because dy is 12, while (58,59)
    /// does not.
    /// </summary>
    protected void DoDrag(object sender, MouseEventArgs e, Action<object> action)
    {
      if (e.LeftButton != MouseButtonState.Pressed)
        return;
      Point position = e.GetPosition(this);
      // Releases any mouse capture held by the ListView on each left-button move, before the
      // threshold check.
      this.ListViewAncestor.ReleaseMouseCapture();
      if (Math.Abs(position.X - this._startPoint.X) <= 10.0 && Math.Abs(position.Y - this._startPoint.Y) <= 10.0 || this.IsDragging || this.ShouldBlockDrag)
        return;
      try
      {
        this.IsDragging = true;
        this.AllowDrop = true;
        // The action runs synchronously on the application dispatcher with the mouse args; an
        // InvalidOperationException is swallowed, and finally resets IsDragging whatever the
        // outcome.
        System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ParameterizedThreadStart(action.Invoke), e);
      }
      catch (InvalidOperationException ex)
      {
      }
      finally
      {
        this.IsDragging = false;
      }
    }

    protected override void OnDragOver(DragEventArgs e)
    {
      // Pointer position is measured in the ScrollViewer that contains the element under the
      // pointer.
      ScrollViewer scrollViewer = ((DependencyObject) e.OriginalSource).FindAnchestor<ScrollViewer>();
      System.Windows.Point position = e.GetPosition(scrollViewer);
      // Each auto-scroll step moves the offset by 30 units.
      double scrollStep = 30.0;
      // With no children there is no end to compare against, so neither scrolling nor DraggedToEnd
      // changes.
      if (this.Children.Count <= 0)
        return;
      UIElement lastChild = this.LastChild;
      // Last child's top-left in ListView coordinates, compared below with the pointer's
      // ScrollViewer coordinates.
      System.Windows.Point lastChildPosition = this.GetPosition(lastChild, this.ListViewAncestor);
      // The end tolerance grows by 15 when the scroll bar crossing the stacking axis is visible,
      // e.g. vertical layout with a visible horizontal bar and the default 17 gives 32.
      int endTolerance = this.isHorizontal && scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible || !this.isHorizontal && scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible ? this.DragEndTolerance + 15 : this.DragEndTolerance;
      if (this.isHorizontal)
      {
        // Within DragStartTolerance of the leading edge it scrolls back, within endTolerance of
        // the trailing edge forward; in between nothing scrolls.
        if (position.X < this.DragStartTolerance)
          scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - scrollStep);
        else if (position.X > scrollViewer.ActualWidth - endTolerance)
          scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + scrollStep);
        // True once the pointer is past the last child's far edge, e.g. a child at X 400 with
        // width 120 gives true for X above 520.
        this.DraggedToEnd = position.X > lastChildPosition.X + lastChild.DesiredSize.Width;
      }
      else
      {
        if (position.Y < this.DragStartTolerance)
          scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - scrollStep);
        else if (position.Y > scrollViewer.ActualHeight - endTolerance)
          scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + scrollStep);
        this.DraggedToEnd = position.Y > lastChildPosition.Y + lastChild.DesiredSize.Height;
      }
    }

    protected override void OnDragLeave(DragEventArgs e)
    {
      // Clears the end marker so the line disappears when the drag leaves the panel.
      this.DraggedToEnd = false;
      base.OnDragLeave(e);
    }

    protected override void OnDrop(DragEventArgs e) => base.OnDrop(e);

    /// <summary>
    /// Top-left corner of element in Ancestor's coordinate space; element must be a descendant of
    /// Ancestor or the transform throws.
    /// </summary>
    private Point GetPosition(System.Windows.Media.Visual element, System.Windows.Media.Visual Ancestor) => element.TransformToAncestor(Ancestor).Transform(new Point(0.0, 0.0));

    /// <summary>
    /// Draws a 1-unit line in DragToEndLineColor 5 units past the last child, across the panel's
    /// full cross extent, only while DraggedToEnd is true.
    /// </summary>
    protected override void OnRender(DrawingContext dc)
    {
      base.OnRender(dc);
      if (!this.DraggedToEnd || this.Children.Count <= 0)
        return;
      UIElement lastChild = this.LastChild;
      System.Windows.Point position = this.GetPosition(lastChild, this);
      if (this.isHorizontal)
      {
        // E.g. a last child at X 0 with width 100 puts the line at X 105, running from Y 1 to
        // ActualHeight.
        double x = position.X + lastChild.DesiredSize.Width + 5.0;
        dc.DrawLine(new Pen(new SolidColorBrush(this.DragToEndLineColor), 1.0), new Point(x, 1.0), new Point(x, this.ActualHeight));
      }
      else
      {
        double y = position.Y + lastChild.DesiredSize.Height + 5.0;
        dc.DrawLine(new Pen(new SolidColorBrush(this.DragToEndLineColor), 1.0), new Point(1.0, y), new Point(this.ActualWidth, y));
      }
    }
  }
}
