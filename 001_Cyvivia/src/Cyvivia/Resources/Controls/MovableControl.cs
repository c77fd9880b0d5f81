/*
 * Drag thumb that moves the Control in its DataContext across a Canvas by each drag delta, adds
 * the same deltas to EditTemplate's static totals and marks it as moved.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cyvivia.Resources.Controls
{
	internal class MovableControl : Thumb
	{

		public MovableControl()
		{
			DragDelta += new DragDeltaEventHandler(this.MoveThumb_DragDelta);
		}

		public void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			var designerItem = this.DataContext as Control;

			if (designerItem != null)
			{
				// The item needs Canvas.Left and Canvas.Top set, since unset values read as NaN
				// and the sums stay NaN.
				double left = Canvas.GetLeft(designerItem);
				double top = Canvas.GetTop(designerItem);

				Canvas.SetLeft(designerItem, left + e.HorizontalChange);
				Canvas.SetTop(designerItem, top + e.VerticalChange);

				Cyvivia.Views.EditTemplate.horizontalChange += e.HorizontalChange;
                Cyvivia.Views.EditTemplate.verticalChange += e.VerticalChange;
                Cyvivia.Views.EditTemplate.wasMoved = true;
            }
		}
	}
}
