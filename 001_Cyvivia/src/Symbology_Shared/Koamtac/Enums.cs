namespace Symbology_Shared.Koamtac
{
    /// <summary>
    /// Check digit handling of Codabar, Code 39 and Interleaved 2 of 5. The code uses it only by
    /// index and names no member; the members are a plain list.
    /// </summary>
    public enum CheckDigitOptions
    {
        Disabled,
        Verify,
        VerifyAndTransmit
    }

    /// <summary>
    /// Check digits of Code 11. The code uses it only by index and names no member; the members are
    /// a plain list.
    /// </summary>
    public enum Code11CheckDigitOptions
    {
        Disabled,
        OneCheckDigit,
        TwoCheckDigits
    }

    /// <summary>
    /// Concatenation of Codabar. The code uses it only by index; the members follow CipherLab's
    /// ConcatenationEnum.
    /// </summary>
    public enum ConcatOptions
    {
        Disable,
        Enable,
        Auto
    }

    /// <summary>
    /// PosiCode variants read. The code uses it only by index and names no member; the members are
    /// a plain list.
    /// </summary>
    public enum PosiCodeOptions
    {
        Standard,
        LimitedA,
        LimitedB
    }

    /// <summary>
    /// Telepen output. The code uses it only by index; the members follow CipherLab's
    /// TelepenFormatEnum.
    /// </summary>
    public enum TelepenOutputOptions
    {
        ASCII,
        Numeric
    }
}
