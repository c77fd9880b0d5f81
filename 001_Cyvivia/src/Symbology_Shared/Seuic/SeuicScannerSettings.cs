namespace Symbology_Shared.Seuic
{
    /// <summary>
    /// Seuic scanner settings of a host profile, edited by SeuicScannerProfileViewModel.
    /// </summary>
    public class SeuicScannerSettings : ScannerSetting
    {
        public SeuicScannerSettings()
        {
            Vendor = ScannerConstants.VENDOR_SEUIC;
            SeuicBarcode = new SeuicBarcode();
            SeuicGeneralSettings = new GeneralSettings();
            SeuicBasicSettings = new SeuicBasicSettings();
            SeuicSymbologies = new SeuicSymbologies();
        }

        public SeuicBarcode SeuicBarcode { get; set; }
        public GeneralSettings SeuicGeneralSettings { get; set; }
        public SeuicBasicSettings SeuicBasicSettings { get; set; }
        public SeuicSymbologies SeuicSymbologies { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// The barcode types a Seuic scanner reads, one switch each.
    /// </summary>
    public class SeuicBarcode
    {
        public bool EnableCode128 { get; set; }
        public bool EnableDataMatrix { get; set; }
        public bool EnableOcr { get; set; }
        public bool EnableIsbt128 { get; set; }
        public bool EnableChinaPost { get; set; }
        public bool EnableChinese2of5 { get; set; }
        public bool EnableCodabar { get; set; }
        public bool EnableDiscrete2of5 { get; set; }
        public bool EnableInterleaved2of5 { get; set; }
        public bool EnableGs1128 { get; set; }
        public bool EnableMatrix2of5 { get; set; }
        public bool EnableMicroQr { get; set; }
        public bool EnableMsi { get; set; }
        public bool EnableQrCode { get; set; }
        public bool EnableRss { get; set; }
        public bool EnableUpcA { get; set; }
        public bool EnableUpcE { get; set; }
        public bool EnableUpcE1 { get; set; }
        public bool EnableEan8 { get; set; }
        public bool EnableEan13 { get; set; }
        public bool EnableBooklandEan { get; set; }
        public bool EnableCode39 { get; set; }
        public bool EnableTriopticCode39 { get; set; }
        public bool EnableCode93 { get; set; }
        public bool EnableCode11 { get; set; }
        public bool EnableUsPostnet { get; set; }
        public bool EnableUsPlanet { get; set; }
        public bool EnableBritishPost { get; set; }
        public bool EnableJapnanesePost { get; set; }
        public bool EnableAustralianPost { get; set; }
        public bool EnableUpuFicsPostal { get; set; }
        public bool EnableUsps4CB { get; set; }
        public bool EnableNetherlandsKix { get; set; }
        public bool EnableKorean2of5 { get; set; }
        public bool EnableEanUccComposite { get; set; }
        public bool EnableMaxiCode { get; set; }
        public bool EnablePdf417 { get; set; }
        public bool EnableMicroPdf417 { get; set; }
        public bool EnableAztec { get; set; }
        public bool EnableCodablock { get; set; }
        public bool EnableTelepen { get; set; }
        public bool EnableCompositeCcAB { get; set; }
        public bool EnableCompositeCcC { get; set; }
        public bool EnableCompositeTlc39 { get; set; }
        public bool EnableUpcComposite { get; set; }
        public bool EnableGridMatrix { get; set; }
    }

    /// <summary>
    /// General Seuic options: vibration, data filters, prefix, suffix and the scan interval.
    /// </summary>
    public class GeneralSettings
    {
        /// <summary>
        /// Bounds of Interval, which the view model clamps to. The code states no unit or values;
        /// 0 to 10000 (milliseconds) is a plain choice.
        /// </summary>
        public const int IntervalMin = 0;
        public const int IntervalMax = 10000;

        public GeneralSettings()
        {
            Interval = IntervalMin;
        }

        public bool VibrateEnabled { get; set; }
        public bool FilterInvisibleChar { get; set; }
        public bool FilterPreSuffBlank { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int Interval { get; set; }
    }

    /// <summary>
    /// Basic Seuic reading options: security level, aimer and light, continuous scan, pick list,
    /// inverse and exposure.
    /// </summary>
    public class SeuicBasicSettings
    {
        /// <summary>
        /// SecurityLevel starts at 1, the first level the view offers (it shows the level less
        /// one).
        /// </summary>
        public SeuicBasicSettings()
        {
            SecurityLevel = 1;
        }

        public int SecurityLevel { get; set; }
        public LightingCombos AimerIlluminationCombo { get; set; }
        public bool ContinuousScan { get; set; }
        public bool PicklistMode { get; set; }
        public bool Gs1AiSeparator { get; set; }
        public bool InverseMode { get; set; }
        public ExposureModes ExposureMode { get; set; }
    }

    /// <summary>
    /// The options of the Seuic symbologies. Each length range starts at the bounds
    /// SeuicScannerProfileViewModel checks it against and falls back to; Chinese 2 of 5 and
    /// Discrete 2 of 5, which it does not check, start at 0.
    /// </summary>
    public class SeuicSymbologies
    {
        public SeuicSymbologies()
        {
            Aztec = new SeuicAztec();
            Codablock = new LengthRange(0, 2048);
            ChinaPost = new LengthRange(4, 80);
            Chinese2of5 = new LengthRange();
            Codabar = new SeuicCodabar();
            Code11 = new SeuicCode11();
            Code39 = new SeuicCode39();
            Code93 = new LengthRange(0, 80);
            Code128 = new LengthRange(0, 80);
            DataMatrix = new DataMatrix();
            Discrete2of5 = new LengthRange();
            Ean8 = new SeuicEan();
            Ean13 = new SeuicEan();
            EanUccComposite = new LengthRange(1, 300);
            Interleaved2of5 = new LengthRange(0, 80);
            Isbt128 = new SeuicIsbt128();
            Matrix2of5 = new LengthRange(4, 80);
            MaxiCode = new LengthRange(1, 150);
            MicroPdf417 = new LengthRange(1, 2750);
            Msi = new LengthRange(4, 48);
            Pdf417 = new LengthRange(1, 2750);
            QrCode = new SeuicQrCode();
            Rss = new SeuicRss();
            Telepen = new SeuicTelepen();
            UPCA = new SeuicUPCA();
            UPCE = new SeuicUPCE();
            UPCE1 = new SeuicUPCE1();
            UsPostal = new SeuicUsPostal();
        }

        public SeuicAztec Aztec { get; set; }
        public LengthRange Codablock { get; set; }
        public LengthRange ChinaPost { get; set; }
        public LengthRange Chinese2of5 { get; set; }
        public SeuicCodabar Codabar { get; set; }
        public SeuicCode11 Code11 { get; set; }
        public SeuicCode39 Code39 { get; set; }
        public LengthRange Code93 { get; set; }
        public LengthRange Code128 { get; set; }
        public DataMatrix DataMatrix { get; set; }
        public LengthRange Discrete2of5 { get; set; }
        public SeuicEan Ean8 { get; set; }
        public SeuicEan Ean13 { get; set; }
        public LengthRange EanUccComposite { get; set; }
        public LengthRange Interleaved2of5 { get; set; }
        public SeuicIsbt128 Isbt128 { get; set; }
        public LengthRange Matrix2of5 { get; set; }
        public LengthRange MaxiCode { get; set; }
        public LengthRange MicroPdf417 { get; set; }
        public LengthRange Msi { get; set; }
        public LengthRange Pdf417 { get; set; }
        public SeuicQrCode QrCode { get; set; }
        public SeuicRss Rss { get; set; }
        public SeuicTelepen Telepen { get; set; }
        public SeuicUPCA UPCA { get; set; }
        public SeuicUPCE UPCE { get; set; }
        public SeuicUPCE1 UPCE1 { get; set; }
        public SeuicUsPostal UsPostal { get; set; }
    }

    /// <summary>
    /// Seuic Aztec options.
    /// </summary>
    public class SeuicAztec : LengthRange
    {
        public SeuicAztec()
            : base(1, 3832)
        {
        }

        public bool Inverse { get; set; }
    }

    /// <summary>
    /// Seuic Codabar options.
    /// </summary>
    public class SeuicCodabar : LengthRange
    {
        public SeuicCodabar()
            : base(2, 60)
        {
        }

        public bool TransmitStartStopChars { get; set; }
    }

    /// <summary>
    /// Seuic Code11 options.
    /// </summary>
    public class SeuicCode11 : LengthRange
    {
        public SeuicCode11()
            : base(1, 80)
        {
        }

        public bool VerifyCheckDigit { get; set; }
        public bool SendCheckDigit { get; set; }
    }

    /// <summary>
    /// Seuic Code39 options.
    /// </summary>
    public class SeuicCode39 : LengthRange
    {
        public SeuicCode39()
            : base(0, 48)
        {
        }

        public bool EnableConvert39To32 { get; set; }
        public bool EnableFullASCII { get; set; }
        public bool Code32Prefix { get; set; }
        public bool CheckDigitVerify { get; set; }
        public bool SendCheckDigit { get; set; }
        public bool TransmitStartStopChars { get; set; }
        public bool QuietZone { get; set; }
    }

    /// <summary>
    /// Seuic Data Matrix options: length range, inverse and mirror images.
    /// </summary>
    public class DataMatrix : LengthRange
    {
        /// <summary>
        /// Bounds of the lengths, which the view model checks against. The code states no values;
        /// 1 to 3116 (the most digits a Data Matrix symbol holds) is a plain choice, like the other
        /// symbologies' ranges there.
        /// </summary>
        public const int MinLengthVal = 1;
        public const int MaxLengthVal = 3116;

        public DataMatrix()
            : base(MinLengthVal, MaxLengthVal)
        {
        }

        public bool Inverse { get; set; }
        public bool DecodeMirrorImages { get; set; }
    }

    /// <summary>
    /// Seuic EAN-8 and EAN-13 options: check digit and addenda.
    /// </summary>
    public class SeuicEan
    {
        public bool SendCheckDigit { get; set; }
        public bool Enable2CharAddenda { get; set; }
        public bool Enable5CharAddenda { get; set; }
    }

    /// <summary>
    /// Seuic Isbt128 options.
    /// </summary>
    public class SeuicIsbt128
    {
        public bool EnableISBTConcatenation { get; set; }
    }

    /// <summary>
    /// Seuic QrCode options.
    /// </summary>
    public class SeuicQrCode : LengthRange
    {
        public SeuicQrCode()
            : base(0, 7089)
        {
        }

        public bool QrInverse { get; set; }
    }

    /// <summary>
    /// Seuic Rss options.
    /// </summary>
    public class SeuicRss
    {
        public bool Limit { get; set; }
        public bool Expanded { get; set; }
        public bool ConvertRsstoUpcEan { get; set; }
    }

    /// <summary>
    /// Seuic Telepen options.
    /// </summary>
    public class SeuicTelepen : LengthRange
    {
        public SeuicTelepen()
            : base(1, 60)
        {
        }

        public bool OldStyleMode { get; set; }
    }

    /// <summary>
    /// Seuic UPCA options.
    /// </summary>
    public class SeuicUPCA
    {
        public Preamble Preamble { get; set; }
        public bool SendCheckDigit { get; set; }
        public bool Enable2CharAddenda { get; set; }
        public bool Enable5CharAddenda { get; set; }
        public bool UccCouponExtended { get; set; }
    }

    /// <summary>
    /// Seuic UPCE options.
    /// </summary>
    public class SeuicUPCE
    {
        public bool EnableConvertUPCEtoUPCA { get; set; }
        public Preamble Preamble { get; set; }
        public bool SendCheckDigit { get; set; }
        public bool Expanded { get; set; }
        public bool Enable2CharAddenda { get; set; }
        public bool Enable5CharAddenda { get; set; }
    }

    /// <summary>
    /// Seuic UPCE1 options.
    /// </summary>
    public class SeuicUPCE1
    {
        public bool EnableConvertUPCE1toUPCA { get; set; }
        public Preamble Preamble { get; set; }
        public bool SendCheckDigit { get; set; }
    }

    /// <summary>
    /// Seuic UsPostal options.
    /// </summary>
    public class SeuicUsPostal
    {
        public bool SendCheckDigit { get; set; }
    }
}
