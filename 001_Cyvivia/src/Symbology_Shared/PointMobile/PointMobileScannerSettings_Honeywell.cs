/*
 * Holds, as plain data objects, the options of a Point Mobile device whose scan engine is
 * Honeywell. The root settings object builds one instance of each group, and the decoder group
 * builds one object per symbology, so a freshly constructed tree has no null branch. Nothing here
 * reads or checks a value: every property is a public get/set, so whatever fills or edits the tree
 * writes straight into these objects, and no range or consistency rule is kept in this file. Most
 * per-symbology classes extend LengthRange and add only their engine-specific switches, and the
 * data formatting, basic and notification groups use the same types as the Zebra settings tree.
 */
namespace Symbology_Shared.PointMobile
{
    /// <summary>
    /// Settings of a Point Mobile device with a Honeywell scan engine, edited by
    /// PointMobileScannerProfileViewModel_Honeywell.
    /// </summary>
    public class PointMobileScannerSettings_Honeywell
    {
        /// <summary>
        /// Creates every group up front so a caller can write, for example,
        /// settings.PointMobileDecoderSettings.Code39.Redundancy without a null check; the setters
        /// stay public, though, so a group later replaced with null is not rebuilt.
        /// </summary>
        public PointMobileScannerSettings_Honeywell()
        {
            PointMobileBarcode = new PointMobileBarcode_Honeywell();
            PointMobileDecoderSettings = new PointMobileDecoderSettings_Honeywell();
            PointMobileScanOptions = new PointMobileScanOptions_Honeywell();
            // These three groups are not Honeywell-specific types; the Zebra settings class builds
            // the same three, so a change to their classes affects both engines.
            PointMobileDataFormatting = new PointMobileDataFormatting();
            PointMobileBasic = new PointMobileBasic();
            PointMobileNotifications = new PointMobileNotifications();
        }

        /// <summary>
        /// Each property is typed as the Honeywell subclass where one exists, so the
        /// engine-specific switches are reachable without a cast.
        /// </summary>
        public PointMobileBarcode_Honeywell PointMobileBarcode { get; set; }
        public PointMobileDecoderSettings_Honeywell PointMobileDecoderSettings { get; set; }
        public PointMobileScanOptions_Honeywell PointMobileScanOptions { get; set; }
        public PointMobileDataFormatting PointMobileDataFormatting { get; set; }
        public PointMobileBasic PointMobileBasic { get; set; }
        public PointMobileNotifications PointMobileNotifications { get; set; }
    }

    /// <summary>
    /// The barcode types only the Honeywell engine of a Point Mobile device reads.
    /// </summary>
    public class PointMobileBarcode_Honeywell : PointMobileBarcode
    {
        /// <summary>
        /// Each switch is a plain bool, so on a new object every one of these starts false until
        /// something sets it.
        /// </summary>
        public bool EnableBritishPost { get; set; }
        public bool EnableCanadianPost { get; set; }
        public bool EnableChinaPost { get; set; }
        public bool EnableCodablockF { get; set; }
        public bool EnableDotcode { get; set; }
        public bool EnableParaf { get; set; }
        public bool EnableReducedSpaceSymbology { get; set; }
        public bool EnableStraight2of5 { get; set; }
        public bool EnableStraight2of5AITA { get; set; }
        public bool EnableTLC39 { get; set; }
        public bool EnableTelepen { get; set; }
        public bool EnableUPUFICSPostal { get; set; }
    }

    /// <summary>
    /// The decoder options of the symbologies of the Honeywell engine, most of them length ranges.
    /// </summary>
    public class PointMobileDecoderSettings_Honeywell
    {
        /// <summary>
        /// Gives each symbology its own instance even where types repeat: EAN13 and EAN8, Code128,
        /// PDF417 and QRCode, and USPlanet and USPostnet share classes but not objects, so setting
        /// EAN13.AddendaRequired leaves EAN8 untouched.
        /// </summary>
        public PointMobileDecoderSettings_Honeywell()
        {
            AustrailiaPost = new PointMobileAustrailiaPost_Honeywell();
            // Symbologies with nothing beyond a length range use LengthRange's parameterless
            // constructor, so their starting bounds are whatever that constructor sets; no
            // per-symbology bounds are passed here.
            Aztec = new LengthRange();
            ChinaPost = new LengthRange();
            CodaBar = new PointMobileCodaBar_Honeywell();
            CodablockF = new LengthRange();
            Code11 = new PointMobileCode11_Honeywell();
            Code39 = new PointMobileCode39_Honeywell();
            Code93 = new LengthRange();
            Code128 = new PointMobileRedundantLength_Honeywell();
            CompositeAB = new PointMobileCompositeAB_Honeywell();
            DataMatrix = new LengthRange();
            Dotcode = new LengthRange();
            EAN13 = new PointMobileEan_Honeywell();
            EAN8 = new PointMobileEan_Honeywell();
            GS1128EAN128 = new LengthRange();
            HanXin = new LengthRange();
            Interleaved2of5 = new PointMobileInterleaved2of5_Honeywell();
            Korean3of5 = new LengthRange();
            Matrix2of5 = new LengthRange();
            Maxicode = new LengthRange();
            MicroPDF417 = new LengthRange();
            MSI = new PointMobileMSI_Honeywell();
            OCR = new PointMobileOCR_Honeywell();
            PDF417 = new PointMobileRedundantLength_Honeywell();
            QRCode = new PointMobileRedundantLength_Honeywell();
            ReducedSpaceSymbology = new PointMobileReducedSpaceSymbology_Honeywell();
            Straight2of5 = new LengthRange();
            Straight2of5IATA = new LengthRange();
            Telepen = new PointMobileTelepen_Honeywell();
            UPCA = new PointMobileUPCA_Honeywell();
            UPCE = new PointMobileUPCE_Honeywell();
            USPlanet = new PointMobilePostal_Honeywell();
            USPostnet = new PointMobilePostal_Honeywell();
        }

        public PointMobileAustrailiaPost_Honeywell AustrailiaPost { get; set; }
        public LengthRange Aztec { get; set; }
        public LengthRange ChinaPost { get; set; }
        public PointMobileCodaBar_Honeywell CodaBar { get; set; }
        public LengthRange CodablockF { get; set; }
        public PointMobileCode11_Honeywell Code11 { get; set; }
        public PointMobileCode39_Honeywell Code39 { get; set; }
        public LengthRange Code93 { get; set; }
        public PointMobileRedundantLength_Honeywell Code128 { get; set; }
        public PointMobileCompositeAB_Honeywell CompositeAB { get; set; }
        public LengthRange DataMatrix { get; set; }
        public LengthRange Dotcode { get; set; }
        public PointMobileEan_Honeywell EAN13 { get; set; }
        public PointMobileEan_Honeywell EAN8 { get; set; }
        public LengthRange GS1128EAN128 { get; set; }
        public LengthRange HanXin { get; set; }
        public PointMobileInterleaved2of5_Honeywell Interleaved2of5 { get; set; }
        public LengthRange Korean3of5 { get; set; }
        public LengthRange Matrix2of5 { get; set; }
        public LengthRange Maxicode { get; set; }
        public LengthRange MicroPDF417 { get; set; }
        public PointMobileMSI_Honeywell MSI { get; set; }
        public PointMobileOCR_Honeywell OCR { get; set; }
        public PointMobileRedundantLength_Honeywell PDF417 { get; set; }
        public PointMobileRedundantLength_Honeywell QRCode { get; set; }
        public PointMobileReducedSpaceSymbology_Honeywell ReducedSpaceSymbology { get; set; }
        public LengthRange Straight2of5 { get; set; }
        public LengthRange Straight2of5IATA { get; set; }
        public PointMobileTelepen_Honeywell Telepen { get; set; }
        public PointMobileUPCA_Honeywell UPCA { get; set; }
        public PointMobileUPCE_Honeywell UPCE { get; set; }
        public PointMobilePostal_Honeywell USPlanet { get; set; }
        public PointMobilePostal_Honeywell USPostnet { get; set; }
    }

    /// <summary>
    /// Honeywell-engine AustrailiaPost options.
    /// </summary>
    public class PointMobileAustrailiaPost_Honeywell
    {
        /// <summary>
        /// Without a constructor, AustrailiaPostProperty starts at its enum's zero value; its type
        /// differs from the AustrailiaPostProperties the Zebra class uses, so one cannot be
        /// assigned to the other without a cast.
        /// </summary>
        public AustrailiaPostProperties_Honeywell AustrailiaPostProperty_Honeywell { get; set; }
    }

    /// <summary>
    /// Honeywell-engine CodaBar options.
    /// </summary>
    public class PointMobileCodaBar_Honeywell : LengthRange
    {
        /// <summary>
        /// Redundancy is an int with no bounds kept here; a new object holds 0.
        /// </summary>
        public int Redundancy { get; set; }
        public bool IncludeStartStopCharacters { get; set; }
        public bool CheckCharacter { get; set; }
        public bool SendCheckCharacter { get; set; }
        public bool Concatenate { get; set; }
    }

    /// <summary>
    /// Honeywell-engine Code11 options.
    /// </summary>
    public class PointMobileCode11_Honeywell : LengthRange
    {
        /// <summary>
        /// Code11 on this engine has only a bool check switch, where the Zebra Code11 class uses a
        /// VerifyCheckDigits enum, so the two classes cannot be copied field by field.
        /// </summary>
        public bool CheckCharacter { get; set; }
    }

    /// <summary>
    /// Honeywell-engine Code39 options.
    /// </summary>
    public class PointMobileCode39_Honeywell : LengthRange
    {
        public int Redundancy { get; set; }
        public bool IncludeStartStopCharacters { get; set; }
        public bool CheckCharacter { get; set; }
        public bool SendCheckCharacter { get; set; }
        public bool FullASCII { get; set; }
    }

    /// <summary>
    /// A Honeywell-engine symbology with a length range and a redundancy (Code 128, PDF417, QR).
    /// </summary>
    public class PointMobileRedundantLength_Honeywell : LengthRange
    {
        /// <summary>
        /// Shared by Code128, PDF417 and QRCode, which need only this one field on top of the
        /// length range.
        /// </summary>
        public int Redundancy { get; set; }
    }

    /// <summary>
    /// Honeywell-engine CompositeAB options.
    /// </summary>
    public class PointMobileCompositeAB_Honeywell : LengthRange
    {
        public bool UPCCompositeCodes { get; set; }
    }

    /// <summary>
    /// Honeywell-engine EAN-8 and EAN-13 options: check character and addenda.
    /// </summary>
    public class PointMobileEan_Honeywell
    {
        /// <summary>
        /// Not a LengthRange, so EAN options carry no length bounds; EAN13 and EAN8 each hold a
        /// separate instance.
        /// </summary>
        public bool SendCheckCharacter { get; set; }
        public bool AddendaRequired { get; set; }
        public bool IncludeAddendaSeparator { get; set; }
        public bool Digit2Addenda { get; set; }
        public bool Digit5Addenda { get; set; }
    }

    /// <summary>
    /// Honeywell-engine Interleaved2of5 options.
    /// </summary>
    public class PointMobileInterleaved2of5_Honeywell : LengthRange
    {
        public bool CheckCharacter { get; set; }
        public bool SendCheckCharacter { get; set; }
    }

    /// <summary>
    /// Honeywell-engine MSI options.
    /// </summary>
    public class PointMobileMSI_Honeywell : LengthRange
    {
        public bool SendCheckCharacter { get; set; }
    }

    /// <summary>
    /// Honeywell-engine OCR options.
    /// </summary>
    public class PointMobileOCR_Honeywell
    {
        /// <summary>
        /// Template is a string with no initializer, so it is null until set; the two enum fields
        /// start at their zero values.
        /// </summary>
        public string Template { get; set; }
        /// <summary>
        /// InverseTypes_Honeywell is a distinct type from the InverseTypes the Zebra OCR,
        /// DataMatrix and inverse classes use, so a value of one cannot be assigned to the other
        /// without a cast.
        /// </summary>
        public InverseTypes_Honeywell InverseType { get; set; }
        public OCRTemplateTypes TemplateType { get; set; }
    }

    /// <summary>
    /// Honeywell-engine ReducedSpaceSymbology options.
    /// </summary>
    public class PointMobileReducedSpaceSymbology_Honeywell : LengthRange
    {
        /// <summary>
        /// These three bools sit beside the inherited length range, so one range covers all three
        /// RSS variants.
        /// </summary>
        public bool RSESymbologyEnable { get; set; }
        public bool RSLSymbologyEnable { get; set; }
        public bool RSSSymbologyEnable { get; set; }
    }

    /// <summary>
    /// Honeywell-engine Telepen options.
    /// </summary>
    public class PointMobileTelepen_Honeywell : LengthRange
    {
        public bool TelepenOldStyleMode { get; set; }
    }

    /// <summary>
    /// Honeywell-engine UPCA options.
    /// </summary>
    public class PointMobileUPCA_Honeywell
    {
        /// <summary>
        /// Repeats the EAN fields instead of inheriting PointMobileEan_Honeywell, so a field added
        /// to the EAN class does not appear here.
        /// </summary>
        public bool SendCheckCharacter { get; set; }
        public bool AddendaRequired { get; set; }
        public bool IncludeAddendaSeparator { get; set; }
        public bool Digit2Addenda { get; set; }
        public bool Digit5Addenda { get; set; }
        public bool SendNumSys { get; set; }
        public bool ConvertUPCAToEAN13 { get; set; }
    }

    /// <summary>
    /// Honeywell-engine UPCE options.
    /// </summary>
    public class PointMobileUPCE_Honeywell
    {
        /// <summary>
        /// Like UPCA, UPCE copies the addenda fields rather than inheriting them; ExtendedUPCE and
        /// SendNumSys are its own.
        /// </summary>
        public bool SendCheckCharacter { get; set; }
        public bool ExtendedUPCE { get; set; }
        public bool AddendaRequired { get; set; }
        public bool IncludeAddendaSeparator { get; set; }
        public bool Digit2Addenda { get; set; }
        public bool Digit5Addenda { get; set; }
        public bool SendNumSys { get; set; }
    }

    /// <summary>
    /// A Honeywell-engine postal symbology that can send its check character (US Planet, US
    /// Postnet).
    /// </summary>
    public class PointMobilePostal_Honeywell
    {
        /// <summary>
        /// USPlanet and USPostnet each hold their own instance of this class.
        /// </summary>
        public bool SendCheckCharacter { get; set; }
    }

    /// <summary>
    /// How the Honeywell engine reads beyond the common scan options: center window tolerance,
    /// decode mode and delay, power save.
    /// </summary>
    public class PointMobileScanOptions_Honeywell : PointMobileScanOptions
    {
        /// <summary>
        /// The int fields carry no bounds or units here and start at 0, as does DecodeMode's enum
        /// value; nothing in this class rejects a negative value.
        /// </summary>
        public int CenterWindowTolerance { get; set; }
        public DecodeModes DecodeMode { get; set; }
        public int DelayBeforeDecoding { get; set; }
        public bool PowerSaveMode { get; set; }
        public int PowerSaveTimeout { get; set; }
    }
}
