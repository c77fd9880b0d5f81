/*
 * Record of one editing action for undo: UndoItemType names the action, and the other properties
 * carry the controls, view model, positions, sizes and shift data involved. Nothing here ties a
 * property to an item type, and any unset property keeps its default of null, zero or false.
 */
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public class UndoItem
    {
        /// <summary>
        /// Each member names one kind of key edit that an item can record.
        /// </summary>
        public enum ItemType
        {
            DeletedKey,
            AddedKey,
            ResizedKey,
            MovedKey
        }

        public ItemType UndoItemType { get; set; }
        public ResizableButton resizableButton { get; set; }
        public ButtonViewModel buttonModel { get; set; }
        public ContentControl contentControl { get; set; }
        public KeyControl keyControl { get; set; }
        public int keyboardButtonRow { get; set; }
        public int keyboardButtonCol { get; set; }
        public int buttonModelRow { get; set; }
        public int buttonModelCol { get; set; }
        public int verticalShiftAmount { get; set; }
        public int horizontalShiftAmount { get; set; }
        public bool wasShiftedVertically { get; set; }
        public bool wasShiftedHorizontally { get; set; }
        public int row { get; set; }
        public int col { get; set; }
        public int prevColPosition { get; set; }
        public int prevRowPosition { get; set; }
        public double resizableButtonOldWidth { get; set; }
        public int buttonModelOldWidth { get; set; }
        public bool dragedHorizontally { get; set; }
        public bool dragedVertically { get; set; }
        public double resizableButtonOldHeight { get; set; }
        public int buttonModelOldHeight { get; set; }
    }
}
