using System;

namespace CaptureReader_Shared
{
    /// <summary>
    /// FIT_MAX stays last so it equals the count of real types before it.
    /// </summary>
    public enum FieldItemType
    {
        /// <summary>
        /// Field Item type is unknown
        /// </summary>
        FIT_UNKNOWN = 0,
        /// <summary>
        /// 5250 host type
        /// </summary>
        FIT_5250,
        /// <summary>
        /// 3270 host type
        /// </summary>
        FIT_3270,
        /// <summary>
        /// VT or HP host type
        /// </summary>
        FIT_VTHP,
        /// <summary>
        /// Max number of host field item types
        /// </summary>
        FIT_MAX
    }
    /// <summary>
    /// Row and column are bytes, so positions stop at 255; length is 16-bit. IComparable lets items
    /// be sorted.
    /// </summary>
    public interface IFieldItem : IComparable
    {
        byte GetRow();
        byte GetColumn();
        UInt16 GetLength();
    }
}
