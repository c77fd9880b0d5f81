/*
 * Holds the M3 Mobile scanner options of a host profile as a tree of property-only classes under
 * M3MobileScannerSettings. The root constructor sets the vendor tag and builds the four groups.
 * The decoder and symbology groups then build their own nested objects, so a freshly made tree has
 * an object behind every group property until a caller replaces one. Unset values take the
 * language defaults: false, 0, null strings and the enum member numbered 0, with one exception set
 * by hand in M3MobileDecoder1D. DeepClone hands the whole tree to the base class's CopyThroughXml.
 */
namespace Symbology_Shared.M3Mobile
{
    /// <summary>
    /// M3 Mobile scanner settings of a host profile, edited by M3MobileScannerProfileViewModel.
    /// </summary>
    public class M3MobileScannerSettings : ScannerSetting
    {
        /// <summary>
        /// Each group is created here so that code reaching into nested settings on a new profile,
        /// such as DecoderParameters.Decoder1D.ScanAngle, finds an object rather than null.
        /// </summary>
        public M3MobileScannerSettings()
        {
            // Tags the object with the M3 Mobile vendor constant through the base class's Vendor
            // property, which this file sets nowhere else.
            Vendor = ScannerConstants.VENDOR_M3MOBILE;
            // M3MobileReadingOptions has no constructor of its own, so the new object starts with
            // vibration and pick list off, ReadMode and SoundMode at member 0, and Prefix and
            // Postfix null rather than empty.
            ReadingOptions = new M3MobileReadingOptions();
            DecoderParameters = new M3MobileDecoderParameters();
            // Every switch in the new M3MobileEnabledSymbologies is false, so a new profile
            // enables no symbology until one is turned on.
            EnabledSymbologies = new M3MobileEnabledSymbologies();
            SymbologySettings = new M3MobileSymbologySettings();
        }

        /// <summary>
        /// A setter takes a whole replacement group, which then stands in place of the one built in
        /// the constructor.
        /// </summary>
        public M3MobileReadingOptions ReadingOptions { get; set; }
        public M3MobileDecoderParameters DecoderParameters { get; set; }
        public M3MobileEnabledSymbologies EnabledSymbologies { get; set; }
        public M3MobileSymbologySettings SymbologySettings { get; set; }

        /// <summary>
        /// The declared return type is the base ScannerSetting, so reaching the M3 Mobile groups on
        /// the result takes a cast.
        /// </summary>
        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// How an M3 Mobile scanner reads and reports: vibration, pick list, read mode, prefix,
    /// postfix, sound.
    /// </summary>
    public class M3MobileReadingOptions
    {
        public bool EnableVibration { get; set; }
        public bool EnablePickListMode { get; set; }
        public ReadModes ReadMode { get; set; }
        /// <summary>
        /// Prefix and Postfix are free text with no length or content check here.
        /// </summary>
        public string Prefix { get; set; }
        public string Postfix { get; set; }
        public SoundModes SoundMode { get; set; }
    }

    /// <summary>
    /// M3 Mobile decoder parameters: the code ID sent and the 1D and 2D decoder options.
    /// </summary>
    public class M3MobileDecoderParameters
    {
        /// <summary>
        /// Both decoder groups are created up front, while TransmitCodeIdCharacter needs no setup
        /// and starts at None, member 0.
        /// </summary>
        public M3MobileDecoderParameters()
        {
            Decoder1D = new M3MobileDecoder1D();
            Decoder2D = new M3MobileDecoder2D();
        }

        public M3MobileDecoder1D Decoder1D { get; set; }
        public M3MobileDecoder2D Decoder2D { get; set; }
        public TransmitCodeIDCharacters TransmitCodeIdCharacter { get; set; }
    }

    /// <summary>
    /// M3 Mobile 1D decoder options: redundancy, scan angle, timeouts and security level.
    /// </summary>
    public class M3MobileDecoder1D
    {
        /// <summary>
        /// LinearCodeSecurityLevel starts at Level1, the first level the view offers.
        /// </summary>
        public M3MobileDecoder1D()
        {
            // Without this line the property would hold the enum default 0, which matches no
            // member, because LinearCodeTypeSecurityLevel numbers its members from 1 to 4.
            LinearCodeSecurityLevel = LinearCodeTypeSecurityLevel.Level1;
        }

        public bool EnableBidirectionalRedundancy { get; set; }
        public ScanAngle ScanAngle { get; set; }
        /// <summary>
        /// The two timeouts are plain ints that start at 0; this class keeps no range or unit for
        /// them.
        /// </summary>
        public int TimeoutBetweenSameSymbolDecodes { get; set; }
        public int TimeoutBetweenDifferentSymbolDecodes { get; set; }
        public LinearCodeTypeSecurityLevel LinearCodeSecurityLevel { get; set; }
    }

    /// <summary>
    /// M3 Mobile 2D decoder options: phone display mode, session timeout, inverse 1D and
    /// illumination.
    /// </summary>
    public class M3MobileDecoder2D
    {
        public bool EnableMobilePhoneDisplayMode { get; set; }
        /// <summary>
        /// DecodeSessionTimeout and IlluminationPowerLevel are plain ints starting at 0, with no
        /// bounds kept here.
        /// </summary>
        public int DecodeSessionTimeout { get; set; }
        public Inverse1DModes Inverse1DMode { get; set; }
        public int IlluminationPowerLevel { get; set; }
        public bool EnableDecodingIllumination { get; set; }
        public bool EnableDecodeAimingPattern { get; set; }
    }

    /// <summary>
    /// The symbologies an M3 Mobile scanner reads, one switch each.
    /// </summary>
    public class M3MobileEnabledSymbologies
    {
        /// <summary>
        /// Each switch is independent of the options objects in M3MobileSymbologySettings. Turning
        /// one on neither creates nor changes its options, and an options object exists even for a
        /// symbology left off.
        /// </summary>
        public bool UPCA { get; set; }
        public bool UPCE { get; set; }
        public bool UPCE1 { get; set; }
        public bool EAN8 { get; set; }
        public bool EAN13 { get; set; }
        public bool Code128 { get; set; }
        public bool Code39 { get; set; }
        public bool Code93 { get; set; }
        public bool Code11 { get; set; }
        public bool I2O5 { get; set; }
        public bool D2O5 { get; set; }
        public bool Chinese2Of5 { get; set; }
        public bool Korean3Of5 { get; set; }
        public bool Matrix2Of5 { get; set; }
        public bool Codabar { get; set; }
        public bool MSI { get; set; }
        public bool CompositeCC { get; set; }
        public bool CompositeCC_AB { get; set; }
        public bool CompositeTLC39 { get; set; }
        public bool USPostnet { get; set; }
        public bool USPlanet { get; set; }
        public bool UKPostal { get; set; }
        public bool JapanPostal { get; set; }
        public bool AustraliaPost { get; set; }
        public bool NetherlandsKIXCode { get; set; }
        public bool USPS4CBOneCodeIntelligentMail { get; set; }
        public bool UPUFICSPostal { get; set; }
        public bool DataMatrix { get; set; }
        public bool Maxicode { get; set; }
        public bool GS1DataBar14 { get; set; }
        public bool GS1DataBarLimited { get; set; }
        public bool GS1DataBarExpanded { get; set; }
        public bool PDF417 { get; set; }
        public bool MicroPDF417 { get; set; }
        public bool QRCode { get; set; }
        public bool MicroQRCode { get; set; }
        public bool Aztec { get; set; }
        public bool HanXin { get; set; }
    }

    /// <summary>
    /// The options of the M3 Mobile symbologies.
    /// </summary>
    public class M3MobileSymbologySettings
    {
        public M3MobileSymbologySettings()
        {
            // Only symbologies with options get an object here; switched symbologies such as
            // QRCode or Aztec have no counterpart in this class.
            UPCEANSharedSettings = new M3MobileUPCEANSharedSettings();
            UPC = new M3MobileUPC();
            EAN = new M3MobileEAN();
            Code128 = new M3MobileCode128();
            Code39 = new M3MobileCode39();
            // Code93 and Discrete2Of5 share the type M3MobileLengths but get separate instances,
            // so a length set on one does not show on the other.
            Code93 = new M3MobileLengths();
            Code11 = new M3MobileCode11();
            Interleaved2Of5 = new M3MobileInterleaved2Of5();
            Discrete2Of5 = new M3MobileLengths();
            Codabar = new M3MobileCodabar();
            MSI = new M3MobileMSI();
            Matrix2Of5 = new M3MobileMatrix2Of5();
            // USPostal and UKPostal likewise share M3MobilePostal but hold separate instances.
            USPostal = new M3MobilePostal();
            UKPostal = new M3MobilePostal();
            AustraliaPost = new M3MobileAustraliaPost();
            GS1DataBar = new M3MobileGS1DataBar();
            MicroPDF417 = new M3MobileMicroPDF417();
        }

        public M3MobileUPCEANSharedSettings UPCEANSharedSettings { get; set; }
        public M3MobileUPC UPC { get; set; }
        public M3MobileEAN EAN { get; set; }
        public M3MobileCode128 Code128 { get; set; }
        public M3MobileCode39 Code39 { get; set; }
        public M3MobileLengths Code93 { get; set; }
        public M3MobileCode11 Code11 { get; set; }
        public M3MobileInterleaved2Of5 Interleaved2Of5 { get; set; }
        public M3MobileLengths Discrete2Of5 { get; set; }
        public M3MobileCodabar Codabar { get; set; }
        public M3MobileMSI MSI { get; set; }
        public M3MobileMatrix2Of5 Matrix2Of5 { get; set; }
        public M3MobilePostal USPostal { get; set; }
        public M3MobilePostal UKPostal { get; set; }
        public M3MobileAustraliaPost AustraliaPost { get; set; }
        public M3MobileGS1DataBar GS1DataBar { get; set; }
        public M3MobileMicroPDF417 MicroPDF417 { get; set; }
    }

    /// <summary>
    /// Options shared by the M3 Mobile UPC and EAN codes: supplementals, coupons and security
    /// level.
    /// </summary>
    public class M3MobileUPCEANSharedSettings
    {
        public bool UCCCouponExtendedCode { get; set; }
        public bool EnableGS1_128EmulationMode { get; set; }
        /// <summary>
        /// SupplementalMode starts at IgnoreSupplementals, member 0. The two user-programmable ints
        /// start at 0 and are stored whatever the mode, because this class does not tie them to the
        /// user-programmable members.
        /// </summary>
        public SupplementalMode SupplementalMode { get; set; }
        public int UserProgrammableSupplemental1 { get; set; }
        public int UserProgrammableSupplemental2 { get; set; }
        public int UPCEANSupplementalRedundancy { get; set; }
        public SupplementalAimIDFormat SupplementalAimIdFormat { get; set; }
        public CouponReport CouponReport { get; set; }
        /// <summary>
        /// Starts at Level0, since this enum counts from 0, unlike LinearCodeTypeSecurityLevel on
        /// the 1D decoder.
        /// </summary>
        public SecurityLevel SecurityLevel { get; set; }
    }

    /// <summary>
    /// M3 Mobile UPC options.
    /// </summary>
    public class M3MobileUPC
    {
        public bool ReducedQuietZone { get; set; }
        public bool TransmitUPCACheckDigit { get; set; }
        public bool TransmitUPCECheckDigit { get; set; }
        public bool TransmitUPCE1CheckDigit { get; set; }
        /// <summary>
        /// Each of the three UPC variants keeps its own Preamble, all starting at NoPreamble.
        /// </summary>
        public Preamble UPCA_Preamble { get; set; }
        public Preamble UPCE_Preamble { get; set; }
        public Preamble UPCE1_Preamble { get; set; }
        public bool ConvertUPCEToUPCA { get; set; }
        public bool ConvertUPCE1ToUPCA { get; set; }
        public CompositeMode CompositeMode { get; set; }
    }

    /// <summary>
    /// M3 Mobile EAN options.
    /// </summary>
    public class M3MobileEAN
    {
        public bool EnableEan8Extend { get; set; }
        public bool ISSN_EAN { get; set; }
        public bool BooklandEAN { get; set; }
        /// <summary>
        /// Starts at ISBN10, member 0, whether or not BooklandEAN is on.
        /// </summary>
        public Bookland BooklandISBNFormat { get; set; }
    }

    /// <summary>
    /// M3 Mobile Code128 options.
    /// </summary>
    public class M3MobileCode128
    {
        public bool EnableGS1_128 { get; set; }
        public bool EnableISBT128 { get; set; }
        public bool EnableReducedQuiteZone { get; set; }
        public bool CheckISBTTable { get; set; }
        public bool IgnoreFNC4 { get; set; }
        /// <summary>
        /// Length1 and Length2 are two plain ints with no check of order or range, and a new object
        /// holds 0 for both. The same unchecked pair recurs in the Code39, lengths-only, Code11,
        /// Interleaved2Of5, Codabar, MSI and Matrix2Of5 classes, none of which use LengthRange.
        /// </summary>
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// ISBTConcatenation starts at Disable, and ISBTConcatenationRedundancy is a separate int
        /// starting at 0.
        /// </summary>
        public ISBTConcatenation ISBTConcatenation { get; set; }
        public int ISBTConcatenationRedundancy { get; set; }
    }

    /// <summary>
    /// M3 Mobile Code39 options.
    /// </summary>
    public class M3MobileCode39
    {
        public bool EnableTrioptic39 { get; set; }
        public bool EnableCheckDigitVerification { get; set; }
        public bool ConvertToCode32 { get; set; }
        public bool EnableCode32Prefix { get; set; }
        public bool TransmitCheckDigit { get; set; }
        public bool EnableFullASCIIConversion { get; set; }
        public bool EnableReducedQuietZone { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
    }

    /// <summary>
    /// An M3 Mobile symbology with a length range only (Code 93, Discrete 2 of 5).
    /// </summary>
    public class M3MobileLengths
    {
        public int Length1 { get; set; }
        public int Length2 { get; set; }
    }

    /// <summary>
    /// M3 Mobile Code11 options.
    /// </summary>
    public class M3MobileCode11
    {
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// CheckDigitVerification starts at Disabled, and TransmitCheckDigits is a separate switch
        /// that this class does not relate to it.
        /// </summary>
        public Code11CheckDigitVerification CheckDigitVerification { get; set; }
        public bool TransmitCheckDigits { get; set; }
    }

    /// <summary>
    /// M3 Mobile Interleaved2Of5 options.
    /// </summary>
    public class M3MobileInterleaved2Of5
    {
        public bool TransmitCheckDigit { get; set; }
        public bool ConvertToEAN13 { get; set; }
        public bool EnableReducedQuietZone { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// CheckDigitVerification starts at Disable and SecurityLevel at Level0, both member 0 of
        /// their enums.
        /// </summary>
        public I2O5CheckDigitVerification CheckDigitVerification { get; set; }
        public I2O5SecurityLevel SecurityLevel { get; set; }
    }

    /// <summary>
    /// M3 Mobile Codabar options.
    /// </summary>
    public class M3MobileCodabar
    {
        public bool CLSIEditing { get; set; }
        public bool NOTISEditing { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
    }

    /// <summary>
    /// M3 Mobile MSI options.
    /// </summary>
    public class M3MobileMSI
    {
        public bool TransmitCheckDigits { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
        /// <summary>
        /// CheckDigits starts at OneCheckDigit and CheckDigitAlgorithm at MOD10_10.
        /// </summary>
        public MSICheckDigits CheckDigits { get; set; }
        public MSICheckDigitAlgorithm CheckDigitAlgorithm { get; set; }
    }

    /// <summary>
    /// M3 Mobile Matrix2Of5 options.
    /// </summary>
    public class M3MobileMatrix2Of5
    {
        public bool EnableRedundancy { get; set; }
        public bool EnableCheckDigit { get; set; }
        public bool TransmitCheckDigit { get; set; }
        public int Length1 { get; set; }
        public int Length2 { get; set; }
    }

    /// <summary>
    /// An M3 Mobile postal symbology that can send its check digit (US, UK).
    /// </summary>
    public class M3MobilePostal
    {
        /// <summary>
        /// One class serves the US and UK postal settings, each through its own instance.
        /// </summary>
        public bool TransmitCheckDigit { get; set; }
    }

    /// <summary>
    /// M3 Mobile AustraliaPost options.
    /// </summary>
    public class M3MobileAustraliaPost
    {
        /// <summary>
        /// Starts at Autodiscriminate, member 0.
        /// </summary>
        public AustraliaPostFormat PostFormat { get; set; }
    }

    /// <summary>
    /// M3 Mobile GS1DataBar options.
    /// </summary>
    public class M3MobileGS1DataBar
    {
        public bool ConvertGS1DataBarToUPCEAN { get; set; }
        /// <summary>
        /// Starts at Level1 without any constructor, because GS1DataBarLimitedSecurityLevel numbers
        /// Level1 as 0, unlike LinearCodeTypeSecurityLevel.
        /// </summary>
        public GS1DataBarLimitedSecurityLevel LimitedSecurityLevel { get; set; }
    }

    /// <summary>
    /// M3 Mobile MicroPDF417 options.
    /// </summary>
    public class M3MobileMicroPDF417
    {
        /// <summary>
        /// Starts at Disabled, member 0.
        /// </summary>
        public Code128Emulation Code128Emulation { get; set; }
    }
}
