/*
 * Holds the options of a Point Mobile device whose scan engine is Zebra, built the same way as the
 * Honeywell tree: the root object creates each group, and the decoder group creates one object per
 * symbology, so a new tree has no null branch. Every field is a public get/set with no checks, so
 * values land as written and no bounds are enforced in this file. Symbologies with a length limit
 * extend LengthRange, and most of the rest are small classes of bools and enums. The only default
 * this file sets beyond object creation is the scan options' RedundancyLevel; every other field
 * declared here starts at its type's zero or null value.
 */
namespace Symbology_Shared.PointMobile
{
    /// <summary>
    /// Settings of a Point Mobile device with a Zebra scan engine, edited by
    /// PointMobileScannerProfileViewModel_Zebra.
    /// </summary>
    public class PointMobileScannerSettings_Zebra
    {
        /// <summary>
        /// Mirrors the Honeywell constructor: the engine-specific types differ, but the data
        /// formatting, basic and notification groups are the same classes, so a change to those
        /// classes affects both engines.
        /// </summary>
        public PointMobileScannerSettings_Zebra()
        {
            PointMobileBarcode = new PointMobileBarcode_Zebra();
            PointMobileDecoderSettings = new PointMobileDecoderSettings_Zebra();
            PointMobileScanOptions = new PointMobileScanOptions_Zebra();
            PointMobileDataFormatting = new PointMobileDataFormatting();
            PointMobileBasic = new PointMobileBasic();
            PointMobileNotifications = new PointMobileNotifications();
        }

        /// <summary>
        /// Typed as the Zebra subclasses so the engine's own options are reachable without a cast.
        /// </summary>
        public PointMobileBarcode_Zebra PointMobileBarcode { get; set; }
        public PointMobileDecoderSettings_Zebra PointMobileDecoderSettings { get; set; }
        public PointMobileScanOptions_Zebra PointMobileScanOptions { get; set; }
        public PointMobileDataFormatting PointMobileDataFormatting { get; set; }
        public PointMobileBasic PointMobileBasic { get; set; }
        public PointMobileNotifications PointMobileNotifications { get; set; }
    }

    /// <summary>
    /// The barcode types only the Zebra engine of a Point Mobile device reads.
    /// </summary>
    public class PointMobileBarcode_Zebra : PointMobileBarcode
    {
        /// <summary>
        /// Each switch is a bool that starts false on a new object.
        /// </summary>
        public bool EnableBooklandEAN { get; set; }
        public bool EnableChinese2of5 { get; set; }
        public bool EnableDiscrete2of5 { get; set; }
        public bool EnableGS1Databar14 { get; set; }
        public bool EnableGS1DatabarExpanded { get; set; }
        public bool EnableGS1DatabarLimited { get; set; }
        public bool EnableMicroQR { get; set; }
        public bool EnableUKPostal { get; set; }
    }

    /// <summary>
    /// The decoder options of the symbologies of the Zebra engine.
    /// </summary>
    public class PointMobileDecoderSettings_Zebra
    {
        /// <summary>
        /// Each symbology gets its own object: Aztec and HanXin share PointMobileInverse_Zebra, and
        /// UKPostal and USPostnet share PointMobilePostal_Zebra, as types only, so editing one
        /// leaves the other as it was.
        /// </summary>
        public PointMobileDecoderSettings_Zebra()
        {
            AustrailiaPost = new PointMobileAustrailiaPost_Zebra();
            Aztec = new PointMobileInverse_Zebra();
            BooklandEAN = new PointMobileBooklandEAN_Zebra();
            CodaBar = new PointMobileCodaBar_Zebra();
            Code11 = new PointMobileCode11_Zebra();
            Code39 = new PointMobileCode39_Zebra();
            // Code93, Code128 and Discrete2of5 have nothing beyond a length range here; unlike the
            // Honeywell Code128 they carry no redundancy field.
            Code93 = new LengthRange();
            Code128 = new LengthRange();
            CompositeAB = new PointMobileCompositeAB_Zebra();
            DataMatrix = new PointMobileDataMatrix_Zebra();
            Discrete2of5 = new LengthRange();
            Ean8 = new PointMobileEan8_Zebra();
            GS1Databar14 = new PointMobileGS1Databar14_Zebra();
            GS1DataBarLimited = new PointMobileGS1DataBarLimited_Zebra();
            HanXin = new PointMobileInverse_Zebra();
            Interleaved2of5 = new PointMobileInterleaved2of5_Zebra();
            ISBT128 = new PointMobileISBT128_Zebra();
            Matrix2of5 = new PointMobileMatrix2of5_Zebra();
            MicroPDF417 = new PointMobileMicroPDF417_Zebra();
            MSI = new PointMobileMSI_Zebra();
            OCR = new PointMobileOCR_Zebra();
            UKPostal = new PointMobilePostal_Zebra();
            UPCA = new PointMobileUPCA_Zebra();
            UPCE = new PointMobileUPCE_Zebra();
            UPCE1 = new PointMobileUPCE1_Zebra();
            UCCCoupon = new PointMobileUCCCoupon_Zebra();
            USPostnet = new PointMobilePostal_Zebra();
        }

        public PointMobileAustrailiaPost_Zebra AustrailiaPost { get; set; }
        public PointMobileInverse_Zebra Aztec { get; set; }
        public PointMobileBooklandEAN_Zebra BooklandEAN { get; set; }
        public PointMobileCodaBar_Zebra CodaBar { get; set; }
        public PointMobileCode11_Zebra Code11 { get; set; }
        public PointMobileCode39_Zebra Code39 { get; set; }
        public LengthRange Code93 { get; set; }
        public LengthRange Code128 { get; set; }
        public PointMobileCompositeAB_Zebra CompositeAB { get; set; }
        public PointMobileDataMatrix_Zebra DataMatrix { get; set; }
        public LengthRange Discrete2of5 { get; set; }
        public PointMobileEan8_Zebra Ean8 { get; set; }
        public PointMobileGS1Databar14_Zebra GS1Databar14 { get; set; }
        public PointMobileGS1DataBarLimited_Zebra GS1DataBarLimited { get; set; }
        public PointMobileInverse_Zebra HanXin { get; set; }
        public PointMobileInterleaved2of5_Zebra Interleaved2of5 { get; set; }
        public PointMobileISBT128_Zebra ISBT128 { get; set; }
        public PointMobileMatrix2of5_Zebra Matrix2of5 { get; set; }
        public PointMobileMicroPDF417_Zebra MicroPDF417 { get; set; }
        public PointMobileMSI_Zebra MSI { get; set; }
        public PointMobileOCR_Zebra OCR { get; set; }
        public PointMobilePostal_Zebra UKPostal { get; set; }
        public PointMobileUPCA_Zebra UPCA { get; set; }
        public PointMobileUPCE_Zebra UPCE { get; set; }
        public PointMobileUPCE1_Zebra UPCE1 { get; set; }
        public PointMobileUCCCoupon_Zebra UCCCoupon { get; set; }
        public PointMobilePostal_Zebra USPostnet { get; set; }
    }

    /// <summary>
    /// Zebra-engine AustrailiaPost options.
    /// </summary>
    public class PointMobileAustrailiaPost_Zebra
    {
        /// <summary>
        /// AustrailiaPostProperties is a different type from the Honeywell
        /// AustrailiaPostProperties_Honeywell, so a value from one engine's settings cannot be
        /// assigned to the other without a cast.
        /// </summary>
        public AustrailiaPostProperties AustrailiaPostProperty { get; set; }
    }

    /// <summary>
    /// A Zebra-engine 2D symbology that can also read inverse codes (Aztec, Han Xin).
    /// </summary>
    public class PointMobileInverse_Zebra
    {
        /// <summary>
        /// Not a LengthRange: Aztec and HanXin on this engine keep only the inverse choice, which
        /// starts at the enum's zero value.
        /// </summary>
        public InverseTypes InverseType { get; set; }
    }

    /// <summary>
    /// Zebra-engine BooklandEAN options.
    /// </summary>
    public class PointMobileBooklandEAN_Zebra
    {
        public BooklandFormats IsbnFormat { get; set; }
        public bool EnableIssnEan { get; set; }
    }

    /// <summary>
    /// Zebra-engine CodaBar options.
    /// </summary>
    public class PointMobileCodaBar_Zebra : LengthRange
    {
        public bool EnableCLSIEditing { get; set; }
        public bool EnableNOTISEditing { get; set; }
    }

    /// <summary>
    /// Zebra-engine Code11 options.
    /// </summary>
    public class PointMobileCode11_Zebra : LengthRange
    {
        /// <summary>
        /// Where the Honeywell Code11 has a bool check switch, this engine holds a
        /// VerifyCheckDigits value, so the two Code11 classes cannot be copied field by field.
        /// </summary>
        public VerifyCheckDigits VerifyCheckDigit { get; set; }
        public bool SendCheckDigit { get; set; }
    }

    /// <summary>
    /// Zebra-engine Code39 options.
    /// </summary>
    public class PointMobileCode39_Zebra : LengthRange
    {
        /// <summary>
        /// These five bools are independent fields; nothing here ties Code32PrefixCharA to
        /// EnableConvert39To32, or SendCheckDigit to CheckDigit.
        /// </summary>
        public bool EnableConvert39To32 { get; set; }
        public bool EnableFullASCII { get; set; }
        public bool Code32PrefixCharA { get; set; }
        public bool CheckDigit { get; set; }
        public bool SendCheckDigit { get; set; }
    }

    /// <summary>
    /// Zebra-engine CompositeAB options.
    /// </summary>
    public class PointMobileCompositeAB_Zebra
    {
        /// <summary>
        /// Not a LengthRange, unlike the Honeywell CompositeAB, so this engine's composite options
        /// hold no length bounds.
        /// </summary>
        public bool EnableCompositeC { get; set; }
        public bool EnableCompositeTLC39 { get; set; }
        public bool GS1128EmulationMode { get; set; }
        public UPCLinkMode UPCLinkMode { get; set; }
    }

    /// <summary>
    /// Zebra-engine DataMatrix options.
    /// </summary>
    public class PointMobileDataMatrix_Zebra
    {
        /// <summary>
        /// Repeats InverseType rather than extending PointMobileInverse_Zebra, so a
        /// PointMobileInverse_Zebra reference cannot point at a DataMatrix object.
        /// </summary>
        public InverseTypes InverseType { get; set; }
        public MirrorImageEnum MirrorImage { get; set; }
    }

    /// <summary>
    /// Zebra-engine Ean8 options.
    /// </summary>
    public class PointMobileEan8_Zebra
    {
        /// <summary>
        /// EAN8ZeroExtend starts false, and the class holds no length range.
        /// </summary>
        public bool EAN8ZeroExtend { get; set; }
    }

    /// <summary>
    /// Zebra-engine GS1Databar14 options.
    /// </summary>
    public class PointMobileGS1Databar14_Zebra
    {
        public bool ConvertGS1DatabarToUPCEAN { get; set; }
    }

    /// <summary>
    /// Zebra-engine GS1DataBarLimited options.
    /// </summary>
    public class PointMobileGS1DataBarLimited_Zebra
    {
        public Gs1DatabarLimitedSecurityLevels SecurityLevel { get; set; }
    }

    /// <summary>
    /// Zebra-engine Interleaved2of5 options.
    /// </summary>
    public class PointMobileInterleaved2of5_Zebra : LengthRange
    {
        public bool SendCheckDigit { get; set; }
        /// <summary>
        /// SecurityLevels is the same enum type as the scan options' SecurityLevel, but each is a
        /// separate value; setting one does not change the other.
        /// </summary>
        public SecurityLevels SecurityLevel { get; set; }
        public bool EnableConvertI2Of5ToEAN13 { get; set; }
        /// <summary>
        /// Digit uses CheckDigit, while the MSI class uses the separate CheckDigit_MSI type plus a
        /// DigitScheme, so the two check-digit fields do not take each other's values.
        /// </summary>
        public CheckDigit Digit { get; set; }
    }

    /// <summary>
    /// Zebra-engine ISBT128 options.
    /// </summary>
    public class PointMobileISBT128_Zebra
    {
        public bool EnableCheckISBTTable { get; set; }
        public bool EnableISBTConcatenation { get; set; }
    }

    /// <summary>
    /// Zebra-engine Matrix2of5 options.
    /// </summary>
    public class PointMobileMatrix2of5_Zebra : LengthRange
    {
        /// <summary>
        /// EnableRedundancy is a bool here, unlike the int Redundancy fields of the Honeywell
        /// classes.
        /// </summary>
        public bool EnableRedundancy { get; set; }
        public bool CheckDigit { get; set; }
        public bool SendCheckDigit { get; set; }
    }

    /// <summary>
    /// Zebra-engine MicroPDF417 options.
    /// </summary>
    public class PointMobileMicroPDF417_Zebra
    {
        public bool Code128Emulation { get; set; }
    }

    /// <summary>
    /// Zebra-engine MSI options.
    /// </summary>
    public class PointMobileMSI_Zebra : LengthRange
    {
        public CheckDigit_MSI Digit { get; set; }
        public bool SendCheckDigit { get; set; }
        public CheckDigitScheme DigitScheme { get; set; }
    }

    /// <summary>
    /// Zebra-engine OCR options.
    /// </summary>
    public class PointMobileOCR_Zebra : LengthRange
    {
        /// <summary>
        /// Unlike the Honeywell OCR class this one extends LengthRange; Template is null until set,
        /// and OcrDecodeLine is an int that starts at 0 with no bounds kept here.
        /// </summary>
        public string Template { get; set; }
        public bool EnableOcrA { get; set; }
        public bool EnableOcrB { get; set; }
        public int OcrDecodeLine { get; set; }
        public InverseTypes InverseType { get; set; }
    }

    /// <summary>
    /// A Zebra-engine postal symbology that can send its check digit (UK Postal, US Postnet).
    /// </summary>
    public class PointMobilePostal_Zebra
    {
        public bool SendCheckDigit { get; set; }
    }

    /// <summary>
    /// Zebra-engine UPCA options.
    /// </summary>
    public class PointMobileUPCA_Zebra
    {
        /// <summary>
        /// Preamble here is looked up through the PointMobile and Symbology_Shared namespaces, so
        /// it does not refer to Symbology_Shared.Seuic.Preamble, which carries its own XmlType
        /// name.
        /// </summary>
        public Preamble Preamble { get; set; }
        public bool SendCheckCharacter { get; set; }
        public Supplementals Supplementals { get; set; }
    }

    /// <summary>
    /// Zebra-engine UPCE options.
    /// </summary>
    public class PointMobileUPCE_Zebra
    {
        /// <summary>
        /// UPCE and UPCE1 have the same three fields but are separate classes with separate
        /// instances.
        /// </summary>
        public bool EnableConvertUPCEtoUPCA { get; set; }
        public Preamble Preamble { get; set; }
        public bool SendCheckChar { get; set; }
    }

    /// <summary>
    /// Zebra-engine UPCE1 options.
    /// </summary>
    public class PointMobileUPCE1_Zebra
    {
        public bool EnableConvertUPCE1toUPCA { get; set; }
        public Preamble Preamble { get; set; }
        public bool SendCheckChar { get; set; }
    }

    /// <summary>
    /// Zebra-engine UCCCoupon options.
    /// </summary>
    public class PointMobileUCCCoupon_Zebra
    {
        /// <summary>
        /// CouponFormat starts at its enum's zero value.
        /// </summary>
        public CouponFormats CouponFormat { get; set; }
    }

    /// <summary>
    /// How the Zebra engine reads beyond the common scan options: phone display mode and reading
    /// levels.
    /// </summary>
    public class PointMobileScanOptions_Zebra : PointMobileScanOptions
    {
        /// <summary>
        /// RedundancyLevel starts at Level1, the first level the view offers.
        /// </summary>
        public PointMobileScanOptions_Zebra()
        {
            // Only RedundancyLevel is given a starting value; SecurityLevel, QuietZoneLevel1D and
            // IntercharacterGapSize keep their enum's zero value.
            RedundancyLevel = RedundancyLevels.Level1;
        }

        public bool MobilePhoneDisplayMode { get; set; }
        public RedundancyLevels RedundancyLevel { get; set; }
        public SecurityLevels SecurityLevel { get; set; }
        public QuietZoneLevels1D QuietZoneLevel1D { get; set; }
        public IntercharacterGapSizes IntercharacterGapSize { get; set; }
    }
}
