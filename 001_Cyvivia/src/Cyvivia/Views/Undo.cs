/*
 * Keeps the editor's undo history as a stack of UndoItem records, so the most recently pushed item
 * is popped first.
 */
using Cyvivia.Resources.Controls;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public class Undo
    {
        private Stack<UndoItem> _undoStack;
        public Undo()
        {
            _undoStack = new Stack<UndoItem>();

        }
        public Stack<UndoItem> UndoStack { get => _undoStack; set => _undoStack = value; }
    }
}
