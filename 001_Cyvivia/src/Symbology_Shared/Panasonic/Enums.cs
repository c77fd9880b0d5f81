using System.Xml.Serialization;

namespace Symbology_Shared.Panasonic
{
    /// <summary>
    /// Inverse reading. The code uses it only by index; the members follow Bluebird's InverseEnum.
    /// </summary>
    [XmlType("PanasonicInverseEnum")]
    public enum InverseEnum
    {
        RegularOnly,
        InverseOnly,
        InverseAutodetect
    }

    /// <summary>
    /// Mirror image decoding of Data Matrix. The code uses it only by index; the members follow
    /// Bluebird's DecodeMirrorImagesEnum.
    /// </summary>
    [XmlType("PanasonicDecodeMirrorImagesEnum")]
    public enum DecodeMirrorImagesEnum
    {
        Never,
        Always,
        Auto
    }

    /// <summary>
    /// ISBT 128 concatenation. The code uses it only by index; the members follow CipherLab's
    /// ConcatenationEnum.
    /// </summary>
    public enum ConcatenationMode
    {
        Disable,
        Enable,
        Auto
    }

    /// <summary>
    /// UPC/EAN supplementals. The code uses it only by index; the members follow Bluebird's
    /// SupplementalCodeEnum.
    /// </summary>
    [XmlType("PanasonicSupplementalMode")]
    public enum SupplementalMode
    {
        Ignore,
        Decode,
        Autodiscriminate
    }

    /// <summary>
    /// UPC preamble. The code uses it only by index; the members follow Bluebird's PreambleEnum.
    /// </summary>
    public enum PreambleMode
    {
        NoPreamble,
        CharacterOnly,
        CharacterAndCountry
    }

    /// <summary>
    /// AIM ID format of UPC/EAN supplementals. The code uses it only by index and names no member;
    /// the members are a plain list.
    /// </summary>
    public enum SupplementalAimIdFormat
    {
        Combined,
        Separate
    }

    /// <summary>
    /// Bookland ISBN format. The code uses it only by index; the members follow Bluebird's
    /// BooklandISBNFormatEnum.
    /// </summary>
    public enum BooklandFormat
    {
        ISBN10,
        ISBN13
    }

    /// <summary>
    /// Coupon report. The code uses it only by index; the members follow Bluebird's
    /// CouponReportEnum.
    /// </summary>
    public enum CouponReportMode
    {
        OldCouponSymbols,
        NewCouponSymbols,
        BothCouponFormats
    }

    /// <summary>
    /// Australia Post format. The code uses it only by index; the members follow Bluebird's
    /// AusPostFormatEnum.
    /// </summary>
    [XmlType("PanasonicAusPostFormatEnum")]
    public enum AusPostFormatEnum
    {
        Autodiscriminate,
        RawFormat,
        AlphanumericEncoding,
        NumericEncoding
    }

    /// <summary>
    /// Code 11 check digit verification. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum VerifyCheckDigitMode
    {
        Disabled,
        OneCheckDigit,
        TwoCheckDigits
    }

    /// <summary>
    /// UPC composite mode. The code uses it only by index; the members follow Bluebird's
    /// UPCCompositeModeEnum.
    /// </summary>
    [XmlType("PanasonicUPCCompositeModeEnum")]
    public enum UPCCompositeModeEnum
    {
        UPCNeverLinked,
        UPCAlwaysLinked,
        Autodiscriminate
    }

    /// <summary>
    /// GS1 DataBar Limited security level, listed by SecurityLevelTypeValues. The code uses it only
    /// by index; the members follow Bluebird's GS1SecurityLevelEnum.
    /// </summary>
    [XmlType("PanasonicSecurityLevel")]
    public enum SecurityLevel
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Interleaved 2 of 5 check digit verification. The code uses it only by index; the members
    /// follow CipherLab's CheckDigitVerificationEnum.
    /// </summary>
    public enum VerifyCheckDigit
    {
        Disable,
        USS,
        OPCC
    }

    /// <summary>
    /// Interleaved 2 of 5 security level. The code uses it only by index; the members follow
    /// Bluebird's SecurityLevelEnum.
    /// </summary>
    public enum InterleavedSecurityLevel
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Number of MSI check digits. The code uses it only by index; the members follow CipherLab's
    /// CheckDigitOptionEnum.
    /// </summary>
    [XmlType("PanasonicCheckDigitOptionEnum")]
    public enum CheckDigitOptionEnum
    {
        OneDigit,
        TwoDigits
    }

    /// <summary>
    /// MSI check digit scheme. The code uses it only by index; the members follow CipherLab's
    /// CheckDigitAlgorithmEnum.
    /// </summary>
    [XmlType("PanasonicCheckDigitAlgorithmEnum")]
    public enum CheckDigitAlgorithmEnum
    {
        Modulo_10_11,
        DoubleModulo_10
    }

    /// <summary>
    /// Key sent after the data. The code uses it only by index and names no member; the members are
    /// a plain list.
    /// </summary>
    public enum PostScanActionKeys
    {
        None,
        Enter,
        Tab
    }

    /// <summary>
    /// Code ID sent before the data. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum TransmitCodeIDType
    {
        None,
        AimId,
        CodeId
    }

    /// <summary>
    /// Text encoding of the data. The code uses it only by index and names no member; the members
    /// are a plain list.
    /// </summary>
    public enum EncodingTypes
    {
        UTF8,
        UTF16,
        ASCII
    }

    /// <summary>
    /// Trigger mode. The members are the four the view model names, in the order it names them.
    /// </summary>
    [XmlType("PanasonicTriggerModeEnum")]
    public enum TriggerModeEnum
    {
        Manual,
        ContinuousMobilePhoneModeHandsFree,
        ContinuousUses,
        ContinuousMD
    }

    /// <summary>
    /// Sound on a read. The code uses it only by index and names no member; the members are a plain
    /// list.
    /// </summary>
    public enum AudioFeedbackEnum
    {
        Off,
        Beep
    }

    /// <summary>
    /// Redundancy level, listed by RedundancyLevelEnumTypeValues. The code uses it only by index;
    /// the members follow Bluebird's RedundancyLevelEnum.
    /// </summary>
    [XmlType("PanasonicRedundancyLevelEnum")]
    public enum RedundancyLevelEnum
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Security level of the reader. The code uses it only by index; the members follow Bluebird's
    /// SecurityLevelEnum.
    /// </summary>
    public enum SecurityLevelsEnum
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Intercharacter gap size, listed by IntercharacterGapSizeEnumTypeValues. The code uses it
    /// only by index; the members follow CipherLab's InterCharacterGapSizeEnum.
    /// </summary>
    [XmlType("PanasonicIntercharacterGapSizeEnum")]
    public enum IntercharacterGapSizeEnum
    {
        Normal,
        Large
    }

    /// <summary>
    /// Quiet zone level. The code uses it only by index and names no member; the members are a
    /// plain list.
    /// </summary>
    public enum QuietZoneLevels
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// How the intent output is delivered. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum IntentDeliveryType
    {
        Broadcast,
        StartActivity,
        StartService
    }
}
