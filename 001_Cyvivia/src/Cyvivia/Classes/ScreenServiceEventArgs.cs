/*
 * Event data carrying one settable integer, Index, for handlers of this event.
 */
using System;

namespace Cyvivia.Classes
{
    public class ScreenServiceEventArgs : EventArgs
    {
        public int Index { get; set; }
    }
}
