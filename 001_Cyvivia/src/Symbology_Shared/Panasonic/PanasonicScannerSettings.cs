/*
 * Holds the Panasonic part of a host profile as a tree of plain settings objects rooted at
 * PanasonicScannerSettings. The root constructor builds the five sections, and the sections that
 * have children build those in turn, so a new tree has an object at every branch, ready to read or
 * edit. The leaves are auto-properties with no checks. Every switch starts false, every number at
 * zero, every enum at its zero value and every string null until something sets it. Each branch is
 * its own instance, so a change to one symbology or section never shows up in another.
 */
namespace Symbology_Shared.Panasonic
{
    /// <summary>
    /// Panasonic scanner settings of a host profile, edited by PanasonicScannerProfileViewModel.
    /// </summary>
    public class PanasonicScannerSettings : ScannerSetting
    {
        /// <summary>
        /// Sets Vendor to the Panasonic constant and creates all five sections. Code can therefore
        /// write settings.ReaderSettings.MultiDecodeMode.Enabled right after construction without a
        /// null check. The section setters are public, so that guarantee holds only until a caller
        /// assigns null to one of them.
        /// </summary>
        public PanasonicScannerSettings()
        {
            Vendor = ScannerConstants.VENDOR_PANASONIC;
            Symbologies = new PanasonicSymbologies();
            DataTransmissionSettings = new PanasonicDataTransmissionSettings();
            ReaderSettings = new PanasonicReaderSettings();
            SecurityLevels = new PanasonicSecurityLevels();
            IntentOutputSettings = new PanasonicIntentOutputSettings();
        }

        public PanasonicSymbologies Symbologies { get; set; }
        public PanasonicDataTransmissionSettings DataTransmissionSettings { get; set; }
        public PanasonicReaderSettings ReaderSettings { get; set; }
        public PanasonicSecurityLevels SecurityLevels { get; set; }
        public PanasonicIntentOutputSettings IntentOutputSettings { get; set; }

        /// <summary>
        /// Returns what the base class's CopyThroughXml builds. The result is typed as
        /// ScannerSetting, so a caller must cast it back to PanasonicScannerSettings to reach
        /// Symbologies, ReaderSettings and the other sections.
        /// </summary>
        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// The Panasonic symbologies, each with its switch and options.
    /// </summary>
    public class PanasonicSymbologies
    {
        /// <summary>
        /// Creates one object for each of the 29 symbologies. Several symbologies share a settings
        /// type, but each gets its own instance, so switching one on leaves the others untouched.
        /// All of them start with Enabled false, so a new profile reads no symbology until one is
        /// switched on.
        /// </summary>
        public PanasonicSymbologies()
        {
            // AztecCode and QRCode share PanasonicInverseSymbology but are separate objects.
            // Setting QRCode.Inverse does not change AztecCode.Inverse.
            AztecCode = new PanasonicInverseSymbology();
            Code39 = new PanasonicCode39();
            Code128 = new PanasonicCode128();
            DataMatrix = new PanasonicDataMatrix();
            UpcEanJan = new PanasonicUpcEanJan();
            QRCode = new PanasonicInverseSymbology();
            AustralianPostal = new PanasonicAustralianPostal();
            // Chinese2Of5, Code93 and Discrete2Of5 all use the plain length type, so each carries
            // only Enabled, Length1 and Length2. Both lengths start at 0.
            Chinese2Of5 = new PanasonicLengthSymbology();
            Codabar = new PanasonicCodabar();
            Code11 = new PanasonicCode11();
            Code93 = new PanasonicLengthSymbology();
            Composite = new PanasonicComposite();
            Discrete2Of5 = new PanasonicLengthSymbology();
            GS1DataBar = new PanasonicGS1DataBar();
            HanXin = new PanasonicHanXin();
            Interleaved2of5 = new PanasonicInterleaved2of5();
            // JapanPostal, Korean3Of5, Maxicode, MicroQR, NetherlandsKIXCode, PDF417,
            // UPUFICSPostal and USPS4CBOneCodeIntelligentMail use the on/off type, so each of
            // these eight has only an Enabled switch.
            JapanPostal = new PanasonicSymbology();
            Korean3Of5 = new PanasonicSymbology();
            Matrix2Of5 = new PanasonicMatrix2Of5();
            Maxicode = new PanasonicSymbology();
            MicroPdf417 = new PanasonicMicroPdf417();
            MicroQR = new PanasonicSymbology();
            MSI = new PanasonicMSI();
            NetherlandsKIXCode = new PanasonicSymbology();
            PDF417 = new PanasonicSymbology();
            UKPostal = new PanasonicUKPostal();
            UPUFICSPostal = new PanasonicSymbology();
            USPS4CBOneCodeIntelligentMail = new PanasonicSymbology();
            USPostal = new PanasonicUSPostal();
        }

        public PanasonicInverseSymbology AztecCode { get; set; }
        public PanasonicCode39 Code39 { get; set; }
        public PanasonicCode128 Code128 { get; set; }
        public PanasonicDataMatrix DataMatrix { get; set; }
        public PanasonicUpcEanJan UpcEanJan { get; set; }
        public PanasonicInverseSymbology QRCode { get; set; }
        public PanasonicAustralianPostal AustralianPostal { get; set; }
        public PanasonicLengthSymbology Chinese2Of5 { get; set; }
        public PanasonicCodabar Codabar { get; set; }
        public PanasonicCode11 Code11 { get; set; }
        public PanasonicLengthSymbology Code93 { get; set; }
        public PanasonicComposite Composite { get; set; }
        public PanasonicLengthSymbology Discrete2Of5 { get; set; }
        public PanasonicGS1DataBar GS1DataBar { get; set; }
        public PanasonicHanXin HanXin { get; set; }
        public PanasonicInterleaved2of5 Interleaved2of5 { get; set; }
        public PanasonicSymbology JapanPostal { get; set; }
        public PanasonicSymbology Korean3Of5 { get; set; }
        public PanasonicMatrix2Of5 Matrix2Of5 { get; set; }
        public PanasonicSymbology Maxicode { get; set; }
        public PanasonicMicroPdf417 MicroPdf417 { get; set; }
        public PanasonicSymbology MicroQR { get; set; }
        public PanasonicMSI MSI { get; set; }
        public PanasonicSymbology NetherlandsKIXCode { get; set; }
        public PanasonicSymbology PDF417 { get; set; }
        public PanasonicUKPostal UKPostal { get; set; }
        public PanasonicSymbology UPUFICSPostal { get; set; }
        public PanasonicSymbology USPS4CBOneCodeIntelligentMail { get; set; }
        public PanasonicUSPostal USPostal { get; set; }
    }

    /// <summary>
    /// A Panasonic 2D symbology that can also read inverse codes (Aztec, QR).
    /// </summary>
    public class PanasonicInverseSymbology
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// Starts at the zero value of InverseEnum, because nothing here assigns it.
        /// </summary>
        public InverseEnum Inverse { get; set; }
    }

    /// <summary>
    /// Panasonic Code39 options.
    /// </summary>
    public class PanasonicCode39
    {
        public bool Enabled { get; set; }
        public bool InternalCode39 { get; set; }
        public bool TriopticCode39 { get; set; }
        /// <summary>
        /// The lengths are signed ints with no check, so negative values or a Length1 above Length2
        /// can be stored; nothing in this class orders or bounds them. Both start at 0.
        /// </summary>
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        public bool ConvertCode39ToCode32 { get; set; }
        public bool ReportCode32Prefix { get; set; }
        public bool VerifyCheckDigit { get; set; }
        public bool ReportCheckDigit { get; set; }
        public bool FullASCII { get; set; }
        public bool Code39ReducedQuietZone { get; set; }
    }

    /// <summary>
    /// Panasonic Code128 options.
    /// </summary>
    public class PanasonicCode128
    {
        public bool Enabled { get; set; }
        public bool InternalCode128 { get; set; }
        public bool GS1_128 { get; set; }
        public bool ISBT_128 { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// The concatenation mode is an enum and its redundancy a uint, so the redundancy can never
        /// hold a negative number. It starts at 0.
        /// </summary>
        public ConcatenationMode ISBT128ConcatenationMode { get; set; }
        public uint ISBT128ConcatenationRedundancy { get; set; }
        public bool CheckISBTTable { get; set; }
        public bool Code128ReducedQuietZone { get; set; }
        public bool IgnoreCode128Fnc4 { get; set; }
    }

    /// <summary>
    /// Panasonic DataMatrix options.
    /// </summary>
    public class PanasonicDataMatrix
    {
        public bool Enabled { get; set; }
        public InverseEnum Inverse { get; set; }
        public DecodeMirrorImagesEnum DecodeMirrorImages { get; set; }
    }

    /// <summary>
    /// Panasonic UPC, EAN and JAN options: the sub-types, supplementals, check digits, preambles
    /// and conversions.
    /// </summary>
    public class PanasonicUpcEanJan
    {
        public bool Enabled { get; set; }
        public bool UPC_A { get; set; }
        public bool UPC_E { get; set; }
        public bool UPC_E1 { get; set; }
        public bool EAN_8_JAN_8 { get; set; }
        public bool EAN_13_JAN_13 { get; set; }
        public bool BooklandEAN { get; set; }
        public bool ISSN_EAN { get; set; }
        /// <summary>
        /// The supplemental mode, the two user-programmable supplementals and the supplemental
        /// redundancy are independent values. The three numbers are uints starting at 0, whatever
        /// mode is chosen.
        /// </summary>
        public SupplementalMode SupplementalMode { get; set; }
        public uint UserProgrammableSupplemental1 { get; set; }
        public uint UserProgrammableSupplemental2 { get; set; }
        public uint SupplementalRedundancy { get; set; }
        /// <summary>
        /// The report-check-digit flags and the preamble modes below come in the same order: UPC_A,
        /// UPC_E, UPC_E1. Each UPC type is set on its own, so turning on UPC_A_ReportCheckDigit
        /// leaves UPC_E and UPC_E1 as they were.
        /// </summary>
        public bool UPC_A_ReportCheckDigit { get; set; }
        public bool UPC_E_ReportCheckDigit { get; set; }
        public bool UPC_E1_ReportCheckDigit { get; set; }
        public PreambleMode UPC_A_Preamble { get; set; }
        public PreambleMode UPC_E_Preamble { get; set; }
        public PreambleMode UPC_E1_Preamble { get; set; }
        public bool Convert_UPC_E_To_UPC_A { get; set; }
        public bool Convert_UPC_E1_To_UPC_A { get; set; }
        public bool EAN_8_Jan_8_Zero_Extend { get; set; }
        public SupplementalAimIdFormat SupplementalAimIdFormat { get; set; }
        public BooklandFormat BooklandFormat { get; set; }
        public bool UCCCouponExtendedCode { get; set; }
        public CouponReportMode CouponReport { get; set; }
        public bool UPCReducedQuietZone { get; set; }
    }

    /// <summary>
    /// Panasonic AustralianPostal options.
    /// </summary>
    public class PanasonicAustralianPostal
    {
        public bool Enabled { get; set; }
        public AusPostFormatEnum Format { get; set; }
    }

    /// <summary>
    /// A Panasonic symbology with a length range.
    /// </summary>
    public class PanasonicLengthSymbology
    {
        public bool Enabled { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
    }

    /// <summary>
    /// Panasonic Codabar options.
    /// </summary>
    public class PanasonicCodabar
    {
        public bool Enabled { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        public bool CLSIEditing { get; set; }
        public bool NOTISEditing { get; set; }
    }

    /// <summary>
    /// Panasonic Code11 options.
    /// </summary>
    public class PanasonicCode11
    {
        public bool Enabled { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// Here VerifyCheckDigit is a VerifyCheckDigitMode enum. In PanasonicInterleaved2of5 the
        /// same name has the VerifyCheckDigit enum type, and in PanasonicMatrix2Of5 it is a bool.
        /// Code that copies this setting between symbologies cannot assign one to another directly.
        /// </summary>
        public VerifyCheckDigitMode VerifyCheckDigit { get; set; }
        public bool ReportCheckDigit { get; set; }
    }

    /// <summary>
    /// Panasonic Composite options.
    /// </summary>
    public class PanasonicComposite
    {
        public bool Enabled { get; set; }
        public bool CompositeCC_C { get; set; }
        public bool CompositeCC_AB { get; set; }
        public bool CompositeTLC_39 { get; set; }
        /// <summary>
        /// Starts at the zero value of UPCCompositeModeEnum, because the constructor of
        /// PanasonicSymbologies creates this object without setting it.
        /// </summary>
        public UPCCompositeModeEnum UPCCompositeMode { get; set; }
        public bool GST128_EmulationMode_UCC_EAN128 { get; set; }
    }

    /// <summary>
    /// Panasonic GS1DataBar options.
    /// </summary>
    public class PanasonicGS1DataBar
    {
        public bool Enabled { get; set; }
        public bool GS1_DataBar14 { get; set; }
        public bool GS1_DataBarLimited { get; set; }
        public bool GS1_DataBarExpanded { get; set; }
        /// <summary>
        /// Typed as SecurityLevel, which differs from the InterleavedSecurityLevel of
        /// Interleaved2of5 and the SecurityLevelsEnum of PanasonicSecurityLevels. The three
        /// security settings are separate values of separate types.
        /// </summary>
        public SecurityLevel GS1_DataBarLimitedSecurityLevel { get; set; }
        public bool ConvertGS1DataBarToUPC_EAN { get; set; }
    }

    /// <summary>
    /// Panasonic HanXin options.
    /// </summary>
    public class PanasonicHanXin
    {
        public bool Enabled { get; set; }
        public InverseEnum HanXinInverse { get; set; }
    }

    /// <summary>
    /// Panasonic Interleaved2of5 options.
    /// </summary>
    public class PanasonicInterleaved2of5
    {
        public bool Enabled { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// The property has the same name as its enum type. Inside this class the name resolves to
        /// the type where a type is expected and to the property elsewhere, as C# allows.
        /// </summary>
        public VerifyCheckDigit VerifyCheckDigit { get; set; }
        public bool ReportCheckDigit { get; set; }
        public bool Convert_I_2_Of_5_To_EAN13 { get; set; }
        /// <summary>
        /// A per-symbology security value, set apart from the shared SecurityLevel in
        /// PanasonicSecurityLevels; changing one does not touch the other.
        /// </summary>
        public InterleavedSecurityLevel SecurityLevel { get; set; }
        public bool ReducedQuietZone { get; set; }
    }

    /// <summary>
    /// A Panasonic symbology that can only be switched on or off.
    /// </summary>
    public class PanasonicSymbology
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Panasonic Matrix2Of5 options.
    /// </summary>
    public class PanasonicMatrix2Of5
    {
        public bool Enabled { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// Unlike the uint redundancy counts elsewhere, Matrix2Of5 has only an on/off redundancy
        /// switch.
        /// </summary>
        public bool Redundancy { get; set; }
        public bool VerifyCheckDigit { get; set; }
        public bool ReportCheckDigit { get; set; }
    }

    /// <summary>
    /// Panasonic MicroPdf417 options.
    /// </summary>
    public class PanasonicMicroPdf417
    {
        public bool Enabled { get; set; }
        public bool Code128Emulation { get; set; }
    }

    /// <summary>
    /// Panasonic MSI options.
    /// </summary>
    public class PanasonicMSI
    {
        public bool Enabled { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// Both the check digit option and the algorithm are enums, starting at their zero values.
        /// ReportCheckDigit is stored separately from them.
        /// </summary>
        public CheckDigitOptionEnum CheckDigitOption { get; set; }
        public CheckDigitAlgorithmEnum CheckDigitAlgorithm { get; set; }
        public bool ReportCheckDigit { get; set; }
    }

    /// <summary>
    /// Panasonic UKPostal options.
    /// </summary>
    public class PanasonicUKPostal
    {
        public bool Enabled { get; set; }
        public bool ReportCheckDigit { get; set; }
    }

    /// <summary>
    /// Panasonic USPostal options.
    /// </summary>
    public class PanasonicUSPostal
    {
        public bool Enabled { get; set; }
        public bool USPostnet { get; set; }
        public bool USPlanet { get; set; }
        public bool ReportCheckDigit { get; set; }
    }

    /// <summary>
    /// How a Panasonic scanner sends its data: preamble, postamble, key after the scan, code ID and
    /// encoding.
    /// </summary>
    public class PanasonicDataTransmissionSettings
    {
        /// <summary>
        /// Creates DataEditing so the four output scripts can be set straight away.
        /// </summary>
        public PanasonicDataTransmissionSettings()
        {
            DataEditing = new PanasonicDataEditing();
        }

        /// <summary>
        /// Preamble and Postamble start null, not empty, because nothing assigns them here. Code
        /// that builds the output from them must handle null.
        /// </summary>
        public string Preamble { get; set; }
        public string Postamble { get; set; }
        public PostScanActionKeys PostScanAction { get; set; }
        public TransmitCodeIDType TransmitCodeID { get; set; }
        public bool TransmitNoReadMessage { get; set; }
        /// <summary>
        /// Starts at the zero value of EncodingTypes until set.
        /// </summary>
        public EncodingTypes Encoding { get; set; }
        public PanasonicDataEditing DataEditing { get; set; }
    }

    /// <summary>
    /// Panasonic data editing scripts, one for each output.
    /// </summary>
    public class PanasonicDataEditing
    {
        /// <summary>
        /// Each output keeps its own script, and all four start null. Setting the keyboard wedge
        /// script leaves the intent, IP and Toughpad API scripts unset.
        /// </summary>
        public string ToughpadApi { get; set; }
        public string IntentOutput { get; set; }
        public string KeyboardWedge { get; set; }
        public string IPOutput { get; set; }
    }

    /// <summary>
    /// How a Panasonic scanner reads: trigger mode, timeouts, illumination, aiming and feedback.
    /// </summary>
    public class PanasonicReaderSettings
    {
        /// <summary>
        /// Creates MultiDecodeMode so its switch and count can be read before anything else is set.
        /// </summary>
        public PanasonicReaderSettings()
        {
            MultiDecodeMode = new PanasonicMultiDecodeMode();
        }

        public TriggerModeEnum TriggerMode { get; set; }
        public bool PicklistMode { get; set; }
        /// <summary>
        /// The timeout switch and its period are kept apart. DecodeTimeoutPeriod holds its value,
        /// starting at 0, whether DecodeTimeout is on or off.
        /// </summary>
        public bool DecodeTimeout { get; set; }
        public uint DecodeTimeoutPeriod { get; set; }
        /// <summary>
        /// The timing values are uints, so none can be negative, and all start at 0.
        /// </summary>
        public uint TimeoutBetweenDecodes { get; set; }
        public uint ContinuousDecodeInterval { get; set; }
        public bool Illumination { get; set; }
        /// <summary>
        /// The power level is stored apart from the Illumination switch and starts at 0, even
        /// though Illumination starts false.
        /// </summary>
        public uint IlluminationPowerLevel { get; set; }
        public bool MotionIllumination { get; set; }
        /// <summary>
        /// Shares InverseEnum with the 2D symbologies, but this value covers 1D reading and is kept
        /// apart from each symbology's own Inverse.
        /// </summary>
        public InverseEnum Inverse1DMode { get; set; }
        public bool Fuzzy1DProcessing { get; set; }
        public bool MobilePhoneDisplayMode { get; set; }
        public bool DecodeAimingPattern { get; set; }
        public bool HandsFreeDocedeAimingPattern { get; set; }
        public AudioFeedbackEnum AudioFeedback { get; set; }
        public bool HapticFeedback { get; set; }
        public bool LEDFeedback { get; set; }
        public PanasonicMultiDecodeMode MultiDecodeMode { get; set; }
    }

    /// <summary>
    /// Panasonic reading of several barcodes at once.
    /// </summary>
    public class PanasonicMultiDecodeMode
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// Starts at 0 while Enabled is false. Enabling multi-decode does not raise it, so the
        /// count must be set on its own.
        /// </summary>
        public uint BarCodesToRead { get; set; }
        public bool FullReadMode { get; set; }
    }

    /// <summary>
    /// Panasonic reading levels shared by all symbologies: redundancy, security, gap size and quiet
    /// zone.
    /// </summary>
    public class PanasonicSecurityLevels
    {
        /// <summary>
        /// These four levels start at the zero values of their enums. Unlike the per-symbology
        /// settings, they are single values kept once for the whole profile.
        /// </summary>
        public RedundancyLevelEnum RedundancyLevel { get; set; }
        public SecurityLevelsEnum SecurityLevel { get; set; }
        public IntercharacterGapSizeEnum IntercharacterGapSize { get; set; }
        public QuietZoneLevels QuietZoneLevel { get; set; }
    }

    /// <summary>
    /// Panasonic output of the data as an Android intent.
    /// </summary>
    public class PanasonicIntentOutputSettings
    {
        /// <summary>
        /// The switch and the intent names are separate. IntentActionName and IntentCategoryName
        /// stay null until set, even after IntentOutput is turned on, and IntentDeliveryType starts
        /// at its zero value.
        /// </summary>
        public bool IntentOutput { get; set; }
        public string IntentActionName { get; set; }
        public string IntentCategoryName { get; set; }
        public IntentDeliveryType IntentDeliveryType { get; set; }
    }
}
