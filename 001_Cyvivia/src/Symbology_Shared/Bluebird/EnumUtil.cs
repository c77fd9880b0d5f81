/*
 * Option lists for Bluebird scanner settings; every enum is numbered implicitly from 0 in
 * declaration order, so inserting or reordering members shifts the integer value of those after
 * it.
 */
namespace Symbology_Shared.Bluebird
{
    public enum AusPostFormatEnum
    {
        Autodiscriminate,
        RawFormat,
        AlphanumericEncoding,
        NumericEncoding
    }

    public enum BooklandISBNFormatEnum
    {
        BooklandISBN10,
        BooklandISBN13
    }

    public enum CouponReportEnum
    {
        OldCouponSymbols,
        NewCouponSymbols,
        BothCouponFormats
    }

    public enum DataWedgeTypeEnum
    {
        Keyboard,
        Clipboard
    }

    public enum DecodeMirrorImagesEnum
    {
        Never,
        Always,
        Auto
    }

    /// <summary>
    /// Level1 here has value 0, so each number in a name is one above its value;
    /// RedundancyLevelEnum follows the same pattern.
    /// </summary>
    public enum GS1SecurityLevelEnum
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    public enum IntercharacterGapSizeEnum
    {
        Six,
        A
    }

    public enum InverseEnum
    {
        RegularOnly,
        InverseOnly,
        InverseAutodetect
    }

    public enum MSICheckDigitAlgorithmEnum
    {
        MOD10_10,
        MOD10_11
    }

    public enum MSICheckDigitEnum
    {
        Check1,
        Check2
    }

    public enum PreambleEnum
    {
        NoPreamble,
        CharacterOnly,
        CharacterAndCountry
    }

    public enum RedundancyLevelEnum
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Starts at Level0, so here a name's number equals its value.
    /// </summary>
    public enum SecurityLevelEnum
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    public enum SupplementalCodeEnum
    {
        Ignore,
        Decode,
        Autodiscriminate
    }

    public enum TriggerModeEnum
    {
        Level,
        Pulse,
        Edge,
        Autostand
    }

    /// <summary>
    /// Autodiscriminate is 2 here but 0 in AusPostFormatEnum, so shared names do not mean shared
    /// values.
    /// </summary>
    public enum UPCCompositeModeEnum
    {
        UPCNeverLinked,
        UPCAlwaysLinked,
        Autodiscriminate
    }
}
