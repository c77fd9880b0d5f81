/*
 * Shows the wait cursor for the object's lifetime: construction saves the current override cursor
 * and sets Cursors.Wait, and Dispose restores the saved cursor, so nested uses unwind in order.
 */
using System;
using System.Windows.Input;

namespace Cyvivia.Classes
{
    public class WaitCursor : IDisposable
    {
        private readonly Cursor _previousCursor;

        public WaitCursor()
        {
            _previousCursor = Mouse.OverrideCursor;

            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        } 

        #endregion
    }
}
