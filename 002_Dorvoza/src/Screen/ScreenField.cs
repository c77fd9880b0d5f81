/*
 * Holds one screen field as start row, start column, length and a FieldTypes category, built
 * through GetInstance because the constructor is private, and compared by value over all four
 * properties.
 */
namespace Dorvoza.Screen
{
    public class ScreenField
    {
        public int StartRow { get; set; }
        public int StartCol { get; set; }
        public int Length { get; set; }
        public FieldTypes Type { get; set; }

        public enum FieldTypes
        {
            AlphabeticShift,
            AlphabeticOnly,
            NumericShift,
            NumericOnly,
            KatakanaShift,
            DigitsOnly,
            IoReader,
            SignedNumeric,
            Protected,
            Autoskip,
            Any
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a plain ScreenField.
            if (obj == null || !GetType().Equals(obj.GetType())) {
                return false;
            }

            ScreenField other = obj as ScreenField;
            return StartRow == other.StartRow &&
                StartCol == other.StartCol &&
                Length == other.Length &&
                Type == other.Type;
        }

        public override int GetHashCode()
        {
            // Example: row 2, column 3, length 5, Protected (8) gives 6 ^ 20 ^ 8 = 26; swapped row
            // and column hash alike, which Equals still tells apart.
            return (StartRow*StartCol) ^ (Length << 2) ^ ((int)Type);
        }

        private ScreenField()
        {
        }

        public static ScreenField GetInstance(int startRow, int startCol, int length, FieldTypes fieldType)
        {
            return new ScreenField()
            {
                StartRow = startRow,
                StartCol = startCol,
                Length = length,
                Type = fieldType
            };
        }
    }
}
