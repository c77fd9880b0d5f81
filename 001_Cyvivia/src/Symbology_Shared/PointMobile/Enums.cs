using System.Xml.Serialization;

namespace Symbology_Shared.PointMobile
{
    /// <summary>
    /// Group separator between the barcodes of one scan, in the order of the view models'
    /// GroupSeparators lists (the same as Casio's GroupSeparator), so a list index is the value.
    /// </summary>
    [XmlType("PointMobileGroupSeparator")]
    public enum GroupSeparator
    {
        SOH, STX, EXT, EOT, ENQ, ACK, BEL, BS,
        HT, LF, VT, FF, CR, SO, SI, DLE,
        DC1, DC2, DC3, DC4, NAK, SYN, ETB, CAN,
        EM, SUB, ESC, FS, GS, RS, US
    }

    /// <summary>
    /// Trigger mode. The code uses it only by index; the members follow Casio's TriggerModes.
    /// </summary>
    [XmlType("PointMobileTriggerModes")]
    public enum TriggerModes
    {
        None,
        Continuous,
        MultiStep,
        Package
    }

    /// <summary>
    /// Terminator after the data. The values are the keys of the view models' TerminatorKeyValues.
    /// </summary>
    [XmlType("PointMobileTerminators")]
    public enum Terminators
    {
        None = 0,
        Space = 2,
        Tab = 3,
        LF = 5,
        TabAndLF = 6
    }

    /// <summary>
    /// Inverse 1D reading. The code uses it only by index; the members follow Casio's
    /// Inverse1DModes.
    /// </summary>
    [XmlType("PointMobileInverse1DModes")]
    public enum Inverse1DModes
    {
        RegularTypeOnly,
        InverseTypeOnly,
        InverseAutoDetect
    }

    /// <summary>
    /// Decode mode of the Honeywell engine. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum DecodeModes
    {
        Standard,
        Fast
    }

    /// <summary>
    /// Inverse OCR reading of the Honeywell engine. The code uses it only by index; the members
    /// follow CipherLab's InverseTypeEnum.
    /// </summary>
    public enum InverseTypes_Honeywell
    {
        RegularOnly,
        InverseOnly,
        AutoDetect
    }

    /// <summary>
    /// OCR template of the Honeywell engine. The code uses it only by index and names no member;
    /// the members are a plain list.
    /// </summary>
    public enum OCRTemplateTypes
    {
        Standard,
        UserDefined
    }

    /// <summary>
    /// Australia Post format of the Honeywell engine. The code uses it only by index; the members
    /// follow Casio's AusiProps.
    /// </summary>
    public enum AustrailiaPostProperties_Honeywell
    {
        BarOutput,
        NumericNTable,
        AlphanumericCTable,
        ComboNAndCTables
    }

    /// <summary>
    /// Australia Post format of the Zebra engine. The code uses it only by index; the members
    /// follow Bluebird's AusPostFormatEnum.
    /// </summary>
    public enum AustrailiaPostProperties
    {
        Autodiscriminate,
        RawFormat,
        AlphanumericEncoding,
        NumericEncoding
    }

    /// <summary>
    /// Inverse reading of the Zebra engine. The code uses it only by index; the members follow
    /// CipherLab's InverseTypeEnum.
    /// </summary>
    public enum InverseTypes
    {
        RegularOnly,
        InverseOnly,
        AutoDetect
    }

    /// <summary>
    /// Bookland ISBN format. The code uses it only by index; the members follow Bluebird's
    /// BooklandISBNFormatEnum.
    /// </summary>
    public enum BooklandFormats
    {
        ISBN10,
        ISBN13
    }

    /// <summary>
    /// Code 11 check digit verification. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum VerifyCheckDigits
    {
        Disabled,
        OneCheckDigit,
        TwoCheckDigits
    }

    /// <summary>
    /// UPC composite link mode. The code uses it only by index; the members follow Bluebird's
    /// UPCCompositeModeEnum.
    /// </summary>
    public enum UPCLinkMode
    {
        UPCNeverLinked,
        UPCAlwaysLinked,
        Autodiscriminate
    }

    /// <summary>
    /// Mirror image decoding of Data Matrix. The code uses it only by index; the members follow
    /// CipherLab's MirrorImageEnum.
    /// </summary>
    [XmlType("PointMobileMirrorImageEnum")]
    public enum MirrorImageEnum
    {
        Never,
        Always,
        Auto
    }

    /// <summary>
    /// GS1 DataBar Limited security level. The code uses it only by index; the members follow
    /// Bluebird's GS1SecurityLevelEnum.
    /// </summary>
    public enum Gs1DatabarLimitedSecurityLevels
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Security level. The code uses it only by index; the members follow Bluebird's
    /// SecurityLevelEnum.
    /// </summary>
    [XmlType("PointMobileSecurityLevels")]
    public enum SecurityLevels
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Interleaved 2 of 5 check digit. The code uses it only by index; the members follow
    /// CipherLab's CheckDigitVerificationEnum.
    /// </summary>
    public enum CheckDigit
    {
        Disable,
        USS,
        OPCC
    }

    /// <summary>
    /// Number of MSI check digits. The code uses it only by index; the members follow Bluebird's
    /// MSICheckDigitEnum.
    /// </summary>
    public enum CheckDigit_MSI
    {
        OneCheckDigit,
        TwoCheckDigits
    }

    /// <summary>
    /// MSI check digit scheme. The code uses it only by index; the members follow Bluebird's
    /// MSICheckDigitAlgorithmEnum.
    /// </summary>
    public enum CheckDigitScheme
    {
        MOD10_10,
        MOD10_11
    }

    /// <summary>
    /// UPC preamble. The code uses it only by index; the members follow Bluebird's PreambleEnum.
    /// </summary>
    [XmlType("PointMobilePreamble")]
    public enum Preamble
    {
        NoPreamble,
        CharacterOnly,
        CharacterAndCountry
    }

    /// <summary>
    /// UPC-A supplementals. The code uses it only by index; the members follow Bluebird's
    /// SupplementalCodeEnum.
    /// </summary>
    public enum Supplementals
    {
        Ignore,
        Decode,
        Autodiscriminate
    }

    /// <summary>
    /// UCC coupon format. The code uses it only by index; the members follow Bluebird's
    /// CouponReportEnum.
    /// </summary>
    public enum CouponFormats
    {
        OldCouponSymbols,
        NewCouponSymbols,
        BothCouponFormats
    }

    /// <summary>
    /// Redundancy level. The view's index 0 is value 1 (the Zebra view model adds one), so the
    /// members start at 1; the names follow Bluebird's RedundancyLevelEnum.
    /// </summary>
    public enum RedundancyLevels
    {
        Level1 = 1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Quiet zone level of 1D codes. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum QuietZoneLevels1D
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Intercharacter gap size. The code uses it only by index; the members follow CipherLab's
    /// InterCharacterGapSizeEnum.
    /// </summary>
    public enum IntercharacterGapSizes
    {
        Normal,
        Large
    }
}
