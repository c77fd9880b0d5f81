using System.Xml.Serialization;

namespace Symbology_Shared.M3Mobile
{
    /// <summary>
    /// How a trigger press reads. The code uses it only by index and names no member; the members
    /// are a plain list.
    /// </summary>
    public enum ReadModes
    {
        Single,
        Continuous
    }

    /// <summary>
    /// Sound on a read. The code uses it only by index and names no member; the members are a plain
    /// list.
    /// </summary>
    public enum SoundModes
    {
        None,
        Beep
    }

    /// <summary>
    /// Scan angle of 1D codes. The code uses it only by index; the members follow CipherLab's
    /// ScanAngleTypeEnum.
    /// </summary>
    public enum ScanAngle
    {
        Narrow,
        Wide
    }

    /// <summary>
    /// Security level of 1D codes. The view's index 0 is value 1 (M3MobileScannerProfileViewModel
    /// adds one), so the members start at 1; the code names none.
    /// </summary>
    public enum LinearCodeTypeSecurityLevel
    {
        Level1 = 1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Inverse 1D reading. The code uses it only by index; the members follow Casio's
    /// Inverse1DModes.
    /// </summary>
    [XmlType("M3MobileInverse1DModes")]
    public enum Inverse1DModes
    {
        RegularTypeOnly,
        InverseTypeOnly,
        InverseAutoDetect
    }

    /// <summary>
    /// Code ID character sent before the data. The code uses it only by index and names no member;
    /// the members are a plain list.
    /// </summary>
    public enum TransmitCodeIDCharacters
    {
        None,
        AimId,
        CodeId
    }

    /// <summary>
    /// UPC/EAN supplementals. The view model names the five autodiscriminate and user-programmable
    /// members; IgnoreSupplementals and DecodeSupplementals are plain additions so that a mode
    /// without supplementals exists.
    /// </summary>
    [XmlType("M3MobileSupplementalMode")]
    public enum SupplementalMode
    {
        IgnoreSupplementals,
        DecodeSupplementals,
        AutodiscriminateUPCEANSupplementals,
        SupplementalUserProgrammable1,
        SupplementalUserProgrammable1And2,
        SmartSupplementalUserProgrammable1,
        SmartSupplementalPlusUserProgrammable1And2
    }

    /// <summary>
    /// AIM ID format of UPC/EAN supplementals. The code uses it only by index and names no member;
    /// the members are a plain list.
    /// </summary>
    public enum SupplementalAimIDFormat
    {
        Combined,
        Separate
    }

    /// <summary>
    /// Coupon report. The code uses it only by index; the members follow Bluebird's
    /// CouponReportEnum.
    /// </summary>
    public enum CouponReport
    {
        OldCouponSymbols,
        NewCouponSymbols,
        BothCouponFormats
    }

    /// <summary>
    /// UPC/EAN security level. The code uses it only by index; the members follow Bluebird's
    /// SecurityLevelEnum.
    /// </summary>
    [XmlType("M3MobileSecurityLevel")]
    public enum SecurityLevel
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// UPC preamble. The code uses it only by index; the members follow Bluebird's PreambleEnum.
    /// </summary>
    [XmlType("M3MobilePreamble")]
    public enum Preamble
    {
        NoPreamble,
        CharacterOnly,
        CharacterAndCountry
    }

    /// <summary>
    /// UPC composite mode. The code uses it only by index; the members follow Bluebird's
    /// UPCCompositeModeEnum.
    /// </summary>
    public enum CompositeMode
    {
        UPCNeverLinked,
        UPCAlwaysLinked,
        Autodiscriminate
    }

    /// <summary>
    /// Bookland ISBN format. The code uses it only by index; the members follow Bluebird's
    /// BooklandISBNFormatEnum.
    /// </summary>
    public enum Bookland
    {
        ISBN10,
        ISBN13
    }

    /// <summary>
    /// ISBT 128 concatenation. The view model names Autodiscriminate; the others are plain.
    /// </summary>
    public enum ISBTConcatenation
    {
        Disable,
        Enable,
        Autodiscriminate
    }

    /// <summary>
    /// Code 11 check digit verification. The view model names Disabled; the others are plain.
    /// </summary>
    public enum Code11CheckDigitVerification
    {
        Disabled,
        OneCheckDigit,
        TwoCheckDigits
    }

    /// <summary>
    /// Interleaved 2 of 5 check digit verification. The code uses it only by index; the members
    /// follow CipherLab's CheckDigitVerificationEnum.
    /// </summary>
    public enum I2O5CheckDigitVerification
    {
        Disable,
        USS,
        OPCC
    }

    /// <summary>
    /// Interleaved 2 of 5 security level. The code uses it only by index; the members follow
    /// Bluebird's SecurityLevelEnum.
    /// </summary>
    public enum I2O5SecurityLevel
    {
        Level0,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Number of MSI check digits. The code uses it only by index; the members follow Bluebird's
    /// MSICheckDigitEnum.
    /// </summary>
    public enum MSICheckDigits
    {
        OneCheckDigit,
        TwoCheckDigits
    }

    /// <summary>
    /// MSI check digit algorithm. The code uses it only by index; the members follow Bluebird's
    /// MSICheckDigitAlgorithmEnum.
    /// </summary>
    public enum MSICheckDigitAlgorithm
    {
        MOD10_10,
        MOD10_11
    }

    /// <summary>
    /// Australia Post format. The code uses it only by index; the members follow Bluebird's
    /// AusPostFormatEnum.
    /// </summary>
    public enum AustraliaPostFormat
    {
        Autodiscriminate,
        RawFormat,
        AlphanumericEncoding,
        NumericEncoding
    }

    /// <summary>
    /// GS1 DataBar Limited security level, from 0 in the view. The code uses it only by index; the
    /// members follow Bluebird's GS1SecurityLevelEnum.
    /// </summary>
    public enum GS1DataBarLimitedSecurityLevel
    {
        Level1,
        Level2,
        Level3,
        Level4
    }

    /// <summary>
    /// Code 128 emulation of MicroPDF417. The code uses it only by index and names no member; the
    /// members are a plain list.
    /// </summary>
    public enum Code128Emulation
    {
        Disabled,
        Enabled
    }
}
