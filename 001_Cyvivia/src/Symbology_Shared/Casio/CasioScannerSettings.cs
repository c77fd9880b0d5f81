/*
 * Holds a host profile's Casio scanner options as a tree of plain objects. The
 * CasioScannerSettings constructor tags the object with the Casio vendor constant and builds all
 * six option groups. The CasioDecoderSettings constructor then builds one group per decoder
 * property, so a freshly made object has no null branch. Most decoder groups derive from
 * LengthRange and add flags of their own, while CasioEan, CasioUPCA and CasioUPCE hold only flags.
 * Every value is a public get/set property that keeps its type's default unless a constructor sets
 * it, and DeepClone leaves the copying to the base class's CopyThroughXml.
 */
namespace Symbology_Shared.Casio
{
    /// <summary>
    /// Casio scanner settings of a host profile, edited by CasioScannerProfileViewModel.
    /// </summary>
    public class CasioScannerSettings : ScannerSetting
    {
        /// <summary>
        /// Builds every group up front, so reading a path such as CasioScanOptions.EnableAimer or
        /// CasioBasic.TriggerTimeout on a new object gives a value instead of a null reference.
        /// </summary>
        public CasioScannerSettings()
        {
            // Vendor is declared on the base class, so reading it through a plain ScannerSetting
            // reference to this object yields VENDOR_CASIO.
            Vendor = ScannerConstants.VENDOR_CASIO;
            // Each group is a new instance made for this object alone, so at construction no two
            // settings objects share a group, and changing one profile's group leaves the others
            // untouched.
            CasioBarcode = new CasioBarcode();
            CasioDecoderSettings = new CasioDecoderSettings();
            CasioScanOptions = new CasioScanOptions();
            CasioWedge = new CasioWedge();
            CasioBasic = new CasioBasic();
            CasioNotifications = new CasioNotifications();
        }

        /// <summary>
        /// The setters accept any value, null included. A caller that replaces a group takes over
        /// keeping it non-null, since the constructor's instance is then gone.
        /// </summary>
        public CasioBarcode CasioBarcode { get; set; }
        public CasioDecoderSettings CasioDecoderSettings { get; set; }
        public CasioScanOptions CasioScanOptions { get; set; }
        public CasioWedge CasioWedge { get; set; }
        public CasioBasic CasioBasic { get; set; }
        public CasioNotifications CasioNotifications { get; set; }

        /// <summary>
        /// Returns the base class's CopyThroughXml result typed as ScannerSetting. A caller that
        /// needs the Casio groups casts the result back to CasioScannerSettings.
        /// </summary>
        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// The barcode types a Casio scanner reads, one switch each.
    /// </summary>
    public class CasioBarcode
    {
        /// <summary>
        /// Every switch defaults to false, so a new settings object has all barcode types off until
        /// something sets them.
        /// </summary>
        public bool EnableAustraliaPostal { get; set; }
        public bool EnableAztec { get; set; }
        public bool EnableBooklandEAN { get; set; }
        public bool EnableBritishPost { get; set; }
        public bool EnableCanadianPost { get; set; }
        public bool EnableChinaPost { get; set; }
        public bool EnableChinese2of5 { get; set; }
        public bool EnableCodabar { get; set; }
        public bool EnableCodablockF { get; set; }
        public bool EnableCode11 { get; set; }
        public bool EnableCode32Pharmaceutical { get; set; }
        public bool EnableCode128 { get; set; }
        public bool EnableCode39 { get; set; }
        public bool EnableCode93 { get; set; }
        public bool EnableCompositeAB { get; set; }
        public bool EnableDataMatrix { get; set; }
        public bool EnableDiscrete2of5 { get; set; }
        public bool EnableEAN13 { get; set; }
        public bool EnableEAN8 { get; set; }
        public bool EnableGS1128EAN128 { get; set; }
        public bool EnableGS1Databar14 { get; set; }
        public bool EnableGS1DatabarExpanded { get; set; }
        public bool EnableGS1DatabarLimited { get; set; }
        public bool EnableHANXIN { get; set; }
        public bool EnableISBT128 { get; set; }
        public bool EnableInterleaved2of5 { get; set; }
        public bool EnableJapanPostal { get; set; }
        public bool EnableKorean3of5 { get; set; }
        public bool EnableMatrix2of5 { get; set; }
        public bool EnableMaxicode { get; set; }
        public bool EnableMicroPDF { get; set; }
        public bool EnableMicroQR { get; set; }
        public bool EnableMSI { get; set; }
        public bool EnableNetherlandsKixCode { get; set; }
        public bool EnablePDF { get; set; }
        public bool EnableQRCode { get; set; }
        public bool EnableReducedSpace { get; set; }
        public bool EnableStraight2of5 { get; set; }
        public bool EnableStraight2of5Iata { get; set; }
        public bool EnableTelepen { get; set; }
        public bool EnableTlcCode39 { get; set; }
        public bool EnableTrioptic39 { get; set; }
        public bool EnableUCCCoupon { get; set; }
        public bool EnableUKPostal { get; set; }
        public bool EnableUPCA { get; set; }
        public bool EnableUPCE { get; set; }
        public bool EnableUPCE1 { get; set; }
        public bool EnableUpuFicsPostal { get; set; }
        public bool EnableUSPlanet { get; set; }
        public bool EnableUSPS4CB { get; set; }
        public bool EnableUSPostnet { get; set; }
    }

    /// <summary>
    /// The decoder options of the Casio symbologies, most of them length ranges.
    /// </summary>
    public class CasioDecoderSettings
    {
        /// <summary>
        /// Builds one group per property. Ean8 and Ean13 are two separate CasioEan instances, so
        /// their addenda and check character flags are set independently of each other.
        /// </summary>
        public CasioDecoderSettings()
        {
            // The parameterless LengthRange constructor leaves MinLength and MaxLength at 0, so
            // each fresh range reads 0 to 0, and no rule here ties the two values together.
            Aztec = new LengthRange();
            CodaBar = new CasioCodaBar();
            CodaBlockF = new LengthRange();
            Code39 = new CasioCode39();
            Code93 = new LengthRange();
            Code128 = new LengthRange();
            CompositeAB = new CasioCompositeAB();
            DataMatrix = new LengthRange();
            // CasioEan, CasioUPCA and CasioUPCE do not derive from LengthRange, so the EAN and UPC
            // groups carry no length range, only flags.
            Ean8 = new CasioEan();
            Ean13 = new CasioEan();
            GS1128 = new LengthRange();
            HanXin = new LengthRange();
            Interleaved2of5 = new CasioInterleaved2of5();
            Maxicode = new LengthRange();
            MicroPDF417 = new LengthRange();
            MSI = new CasioMSI();
            PDF417 = new LengthRange();
            QRCode = new LengthRange();
            ReducedSpaced = new CasioReducedSpaced();
            UPCA = new CasioUPCA();
            UPCE = new CasioUPCE();
        }

        /// <summary>
        /// Where the declared type is a LengthRange subclass, such as CasioCode39 for Code39, the
        /// group holds both the inherited MinLength and MaxLength and its own flags. Properties
        /// typed as plain LengthRange hold the range alone.
        /// </summary>
        public LengthRange Aztec { get; set; }
        public CasioCodaBar CodaBar { get; set; }
        public LengthRange CodaBlockF { get; set; }
        public CasioCode39 Code39 { get; set; }
        public LengthRange Code93 { get; set; }
        public LengthRange Code128 { get; set; }
        public CasioCompositeAB CompositeAB { get; set; }
        public LengthRange DataMatrix { get; set; }
        public CasioEan Ean8 { get; set; }
        public CasioEan Ean13 { get; set; }
        public LengthRange GS1128 { get; set; }
        public LengthRange HanXin { get; set; }
        public CasioInterleaved2of5 Interleaved2of5 { get; set; }
        public LengthRange Maxicode { get; set; }
        public LengthRange MicroPDF417 { get; set; }
        public CasioMSI MSI { get; set; }
        public LengthRange PDF417 { get; set; }
        public LengthRange QRCode { get; set; }
        public CasioReducedSpaced ReducedSpaced { get; set; }
        public CasioUPCA UPCA { get; set; }
        public CasioUPCE UPCE { get; set; }
    }

    /// <summary>
    /// Casio CodaBar options.
    /// </summary>
    public class CasioCodaBar : LengthRange
    {
        /// <summary>
        /// CheckCharacter and SendCheckCharacter are stored as two independent flags. This class
        /// sets no rule between them, so any of the four combinations can be saved.
        /// </summary>
        public bool IncludeStopStartCharacters { get; set; }
        public bool SendCheckCharacter { get; set; }
        public bool CheckCharacter { get; set; }
        public bool CodabarConcatenate { get; set; }
    }

    /// <summary>
    /// Casio Code39 options.
    /// </summary>
    public class CasioCode39 : LengthRange
    {
        /// <summary>
        /// With the inherited range, a new CasioCode39 reads MinLength 0, MaxLength 0 and all four
        /// of these flags false.
        /// </summary>
        public bool CheckCharacter { get; set; }
        public bool FullAscii { get; set; }
        public bool IncludeStopStartChars { get; set; }
        public bool SendCheckCharacter { get; set; }
    }

    /// <summary>
    /// Casio CompositeAB options.
    /// </summary>
    public class CasioCompositeAB : LengthRange
    {
        public bool UpcCompositeCodes { get; set; }
    }

    /// <summary>
    /// Casio EAN-8 and EAN-13 options: check character and addenda.
    /// </summary>
    public class CasioEan
    {
        /// <summary>
        /// One type serves both Ean8 and Ean13. Unlike CasioUPCA and CasioUPCE, it has no
        /// SendNumSys flag.
        /// </summary>
        public bool AddendaRequired { get; set; }
        public bool FiveDigitAddenda { get; set; }
        public bool IncludeAddendaSeparator { get; set; }
        public bool SendCheckCharacter { get; set; }
        public bool TwoDigitAddenda { get; set; }
    }

    /// <summary>
    /// Casio Interleaved2of5 options.
    /// </summary>
    public class CasioInterleaved2of5 : LengthRange
    {
        public bool CheckCharacter { get; set; }
        public bool SendCheckCharacter { get; set; }
    }

    /// <summary>
    /// Casio MSI options.
    /// </summary>
    public class CasioMSI : LengthRange
    {
        public bool SendCheckCharacter { get; set; }
    }

    /// <summary>
    /// Casio ReducedSpaced options.
    /// </summary>
    public class CasioReducedSpaced : LengthRange
    {
        /// <summary>
        /// The three flags share the single inherited range, so one MinLength and MaxLength pair
        /// applies to all three.
        /// </summary>
        public bool RseEnabled { get; set; }
        public bool RslEnabled { get; set; }
        public bool RssEnabled { get; set; }
    }

    /// <summary>
    /// Casio UPCA options.
    /// </summary>
    public class CasioUPCA
    {
        public bool AddendaRequired { get; set; }
        /// <summary>
        /// ConvertToEan13 is a plain bool beside the addenda flags. Setting it changes none of the
        /// other flags in this class.
        /// </summary>
        public bool ConvertToEan13 { get; set; }
        public bool FiveDigitAddenda { get; set; }
        public bool IncludeAddendaSeparator { get; set; }
        public bool SendCheckCharacter { get; set; }
        public bool SendNumSys { get; set; }
        public bool TwoDigitAddenda { get; set; }
    }

    /// <summary>
    /// Casio UPCE options.
    /// </summary>
    public class CasioUPCE
    {
        public bool AddendaRequired { get; set; }
        public bool Extended { get; set; }
        public bool FiveDigitAddenda { get; set; }
        public bool IncludeAddendaSeparator { get; set; }
        public bool SendCheckCharacter { get; set; }
        public bool SendNumSys { get; set; }
        public bool TwoDigitAddenda { get; set; }
    }

    /// <summary>
    /// How a Casio scanner looks for a code: center window, power save, aimer, light and inverse 1D
    /// codes.
    /// </summary>
    public class CasioScanOptions
    {
        /// <summary>
        /// DetectionAreaSize and PowerSaveTimeout are plain ints that default to 0 and carry no
        /// range check here. Each follows the switch whose name it matches.
        /// </summary>
        public bool EnableCenterWindow { get; set; }
        public int DetectionAreaSize { get; set; }
        public bool EnablePowerSaveMode { get; set; }
        public int PowerSaveTimeout { get; set; }
        public bool EnableAimer { get; set; }
        public bool EnableIllumination { get; set; }
        /// <summary>
        /// Holds the enum's value 0 until set, because this class has no constructor to choose
        /// another starting mode.
        /// </summary>
        public Inverse1DModes Inverse1DMode { get; set; }
    }

    /// <summary>
    /// How a Casio scanner types its data: group separator, barcode and AIM IDs, character set,
    /// prefix and suffix.
    /// </summary>
    public class CasioWedge
    {
        public GroupSeparator GroupSeparator { get; set; }
        public bool TransmitBarcodeId { get; set; }
        public bool TransmitAimId { get; set; }
        /// <summary>
        /// Charset, Prefix and Suffix default to null, not to an empty string, so code that writes
        /// or joins them must handle null.
        /// </summary>
        public string Charset { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
    }

    /// <summary>
    /// Casio trigger options and where the result goes.
    /// </summary>
    public class CasioBasic
    {
        /// <summary>
        /// TriggerTimeout and BarcodesToScan start at the smallest values the view offers: 1 second
        /// and 2 barcodes.
        /// </summary>
        public CasioBasic()
        {
            TriggerTimeout = 1;
            BarcodesToScan = 2;
        }

        /// <summary>
        /// TriggerTimeout and BarcodesToScan get starting values only from the constructor. The
        /// setters accept any number, 0 and negatives included.
        /// </summary>
        public int TriggerTimeout { get; set; }
        /// <summary>
        /// TriggerMode and ResultType keep their enum's value 0 until set, since the constructor
        /// does not assign them.
        /// </summary>
        public TriggerModes TriggerMode { get; set; }
        public int BarcodesToScan { get; set; }
        /// <summary>
        /// PackageScanDelimeter is an int, not a character or string, and defaults to 0.
        /// </summary>
        public int PackageScanDelimeter { get; set; }
        public ResultTypes ResultType { get; set; }
    }

    /// <summary>
    /// Casio LED and vibrator on a good or failed read.
    /// </summary>
    public class CasioNotifications
    {
        public bool EnableLed { get; set; }
        public bool EnableVibratorSuccess { get; set; }
        public bool EnableVibratorFail { get; set; }
        /// <summary>
        /// Both intervals are stored as strings and default to null. This class does not parse them
        /// or check that they hold numbers.
        /// </summary>
        public string VibratorFailInterval { get; set; }
        public string VibratorSuccessInterval { get; set; }
    }
}
