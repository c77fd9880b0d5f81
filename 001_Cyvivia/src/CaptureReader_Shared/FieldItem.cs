using System;
using Dorvoza.Screen;

namespace CaptureReader_Shared
{
    /// <summary>
    /// A host field of a captured screen: 0-based start row and column, length in cells and the
    /// field type. Items sort by position, row first.
    /// </summary>
    public class FieldItem : IFieldItem
    {
        private readonly byte _row;
        private readonly byte _column;
        private readonly UInt16 _length;

        public FieldItem(byte row, byte column, UInt16 length, ScreenField.FieldTypes type)
        {
            _row = row;
            _column = column;
            _length = length;
            Type = type;
        }

        public ScreenField.FieldTypes Type { get; }

        public byte GetRow() => _row;
        public byte GetColumn() => _column;
        public UInt16 GetLength() => _length;

        /// <summary>
        /// Null sorts first; an object that is not an IFieldItem throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            IFieldItem other = obj as IFieldItem;
            if (other == null)
            {
                throw new ArgumentException("Not an IFieldItem.", nameof(obj));
            }
            int order = _row.CompareTo(other.GetRow());
            return order != 0 ? order : _column.CompareTo(other.GetColumn());
        }

        public ScreenField ToScreenField()
        {
            return ScreenField.GetInstance(_row, _column, _length, Type);
        }
    }
}
