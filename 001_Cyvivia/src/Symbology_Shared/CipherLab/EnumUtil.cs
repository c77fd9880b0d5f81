/*
 * CipherLab scanner option enums, all implicitly numbered from 0 in declaration order; every one
 * except CheckDigitAlgorithmEnum carries Serializable. Several share names with the Bluebird
 * enums, but sit in a separate namespace, so each is a distinct type.
 */
using System;

namespace Symbology_Shared.CipherLab
{
    [Serializable]
    public enum BooklandISBNFormatEnum
    {
        ISBN_10,
        ISBN_13
    }

    public enum CheckDigitAlgorithmEnum
    {
        Modulo_10_11,
        DoubleModulo_10
    }

    [Serializable]
    public enum CheckDigitOptionEnum
    {
        OneDigit,
        TwoDigits
    }

    [Serializable]
    public enum CheckDigitVerificationEnum
    {
        Disable,
        USS,
        OPCC
    }

    [Serializable]
    public enum InterCharacterGapSizeEnum
    {
        Normal,
        Large
    }

    /// <summary>
    /// Same names and order as DataLogic's LengthControlMode, and the implicit values 0 to 3 equal
    /// its explicit ones.
    /// </summary>
    [Serializable]
    public enum LengthOption
    {
        None,
        OneFixed,
        TwoFixed,
        Range
    }

    /// <summary>
    /// ABCD and abcd differ only by case, so telling them apart by name needs a case-sensitive
    /// comparison.
    /// </summary>
    [Serializable]
    public enum NotisEditingTypeEnum
    {
        None,
        ABCD,
        abcd
    }

    /// <summary>
    /// Here One is 1 and Two is 2, matching the digit count, whereas CheckDigitOptionEnum gives
    /// OneDigit 0 and TwoDigits 1.
    /// </summary>
    [Serializable]
    public enum NumberOfCheckDigitsEnum
    {
        None,
        One,
        Two
    }

    [Serializable]
    public enum PreambleEnum
    {
        None,

        SysChar,

        SysCharAndCtyCode
    }

    [Serializable]
    public enum RedundancyLevelEnum
    {
        Level1,

        Level2,

        Level3,

        Level4
    }

    [Serializable]
    public enum ScanModeEnum
    {
        LevelMode,
        ContinuousMode,
        PresentationMode,
        ReleaseScanMode
    }

    [Serializable]
    public enum SecurityLevelEnum
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Level1 is 0 in this list but 1 in SecurityLevelEnum just above, so the two do not share
    /// values.
    /// </summary>
    [Serializable]
    public enum SecurityLevelList
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    [Serializable]
    public enum TelepenFormatEnum
    {
        ASCII,
        Numeric
    }

    [Serializable]
    public enum UPCCompositeModeEnum
    {
        NeverLinksUPC,

        AlwaysLinksUPC,

        Auto
    }

    [Serializable]
    public enum VerifyCheckDigitEnum
    {
        None,
        Modulo_16,
        Modulo_7DR,
        Modulo_Both
    }

    [Serializable]
    public enum ConcatenationEnum
    {
        Disable,
        Enable,
        Auto
    }

    [Serializable]
    public enum FieldDelimEnum
    {
        None,
        Comma,
        Semicolon,
        FullStop
    }

    [Serializable]
    public enum InverseTypeEnum
    {
        RegularOnly,
        InverseOnly,
        AutoDetect
    }

    [Serializable]
    public enum MirrorImageEnum
    {
        Never,
        Always,
        Auto
    }

    /// <summary>
    /// Mute is 0 and each SoundN has value N, for example Sound5 is 5.
    /// </summary>
    [Serializable]
    public enum BeepTypeEnum
    {
        Mute,
        Sound1,
        Sound2,
        Sound3,
        Sound4,
        Sound5,
        Sound6,
        Sound7,
        Sound8,
        Sound9
    }

    [Serializable]
    public enum AddonEnum
    {
        IgnoresAddon,
        AutoDiscriminate
    }

    [Serializable]
    public enum ScanAngleTypeEnum
    {
        Narrow,

        Wide
    }
}
