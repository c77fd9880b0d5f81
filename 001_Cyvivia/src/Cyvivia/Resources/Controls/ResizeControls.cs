/*
 * Resize thumb whose alignment picks the edge it drags on the Control in its DataContext: top or
 * bottom changes the height, left or right changes the width. Each change is capped so the item
 * never shrinks below its MinHeight or MinWidth, and EditTemplate's static flags record which axis
 * was dragged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cyvivia.Resources.Controls
{
	public class ResizeControls : Thumb
	{
		public ResizeControls()
		{
			DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
		}

		private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			var designerItem = this.DataContext as Control;

			if (designerItem != null)
			{
				if (this.VerticalAlignment == VerticalAlignment.Top)
				{
					// Top edge: moving the top by delta and shrinking Height by the same amount
					// keeps the bottom fixed; e.g. ActualHeight 50, MinHeight 20 and a drag down
					// of 40 give delta 30 and Height 20.
					var deltaVertical = Math.Min(e.VerticalChange, designerItem.ActualHeight - designerItem.MinHeight);
					double yAdjust = Canvas.GetTop(designerItem) + deltaVertical;

					Canvas.SetTop(designerItem, yAdjust);

					designerItem.Height -= deltaVertical;

					Cyvivia.Views.EditTemplate.isVerticalDragged = true;
				}
				else if (this.VerticalAlignment == VerticalAlignment.Bottom)
				{
					// The bottom edge negates the change, so dragging down 10 gives delta -10 and
					// grows Height by 10; growth is not capped.
					var deltaVertical = Math.Min(-e.VerticalChange, designerItem.ActualHeight - designerItem.MinHeight);
					designerItem.Height -= deltaVertical;
					Cyvivia.Views.EditTemplate.isVerticalDragged = true;
				}

				switch (this.HorizontalAlignment)
				{
					case HorizontalAlignment.Left:
						// The left edge mirrors the top edge: Left moves by the capped delta and
						// Width shrinks by it, so the right edge stays put.
						var deltaHorizontalLeft = Math.Min(e.HorizontalChange, designerItem.ActualWidth - designerItem.MinWidth);
						Canvas.SetLeft(designerItem, Canvas.GetLeft(designerItem) + deltaHorizontalLeft);
						designerItem.Width -= deltaHorizontalLeft;
						Cyvivia.Views.EditTemplate.isHorizontalDragged = true;
						break;
					case HorizontalAlignment.Right:
						var deltaHorizontalRight = Math.Min(-e.HorizontalChange, designerItem.ActualWidth - designerItem.MinWidth);
						designerItem.Width -= deltaHorizontalRight;
						Cyvivia.Views.EditTemplate.isHorizontalDragged = true;
						break;
				}
			}
			// Marked handled even when there is no item, so the drag event does not bubble
			// further.
			e.Handled = true;
		}
	}
}
