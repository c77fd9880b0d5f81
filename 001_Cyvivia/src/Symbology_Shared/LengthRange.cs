namespace Symbology_Shared
{
    /// <summary>
    /// The shortest and longest barcode a scanner reads of one symbology. The vendors' groups that
    /// hold more options build on it.
    /// </summary>
    public class LengthRange
    {
        public LengthRange()
        {
        }

        public LengthRange(int minLength, int maxLength)
        {
            MinLength = minLength;
            MaxLength = maxLength;
        }

        public int MinLength { get; set; }
        public int MaxLength { get; set; }
    }
}
