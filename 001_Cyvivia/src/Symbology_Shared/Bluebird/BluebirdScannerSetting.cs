namespace Symbology_Shared.Bluebird
{
    /// <summary>
    /// Bluebird scanner settings of a host profile, edited by BluebirdScannerProfileViewModel.
    /// </summary>
    public class BluebirdScannerSetting : ScannerSetting
    {
        public BluebirdScannerSetting()
        {
            Vendor = ScannerConstants.VENDOR_BLUEBIRD;
            SymbologySettings = new BluebirdSymbologySettings();
            FixVolumeMode = new BluebirdFixVolumeMode();
        }

        public BluebirdSymbologySettings SymbologySettings { get; set; }
        public BluebirdFixVolumeMode FixVolumeMode { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// The symbologies a Bluebird scanner reads, each with its options, and the conversions between
    /// them.
    /// </summary>
    public class BluebirdSymbologySettings
    {
        public BluebirdSymbologySettings()
        {
            UPCA = new BluebirdUpc();
            UPCE = new BluebirdUpc();
            UPCE1 = new BluebirdUpc();
            EAN8 = new BluebirdEAN8();
            EAN13 = new BluebirdSymbology();
            BookLandEAN = new BluebirdBookLandEAN();
            SupplementalCode = new BluebirdSupplementalCode();
            Code39 = new BluebirdCode39();
            TriopticCode39 = new BluebirdSymbology();
            Code93 = new BluebirdLengthSymbology();
            Code128 = new BluebirdLengthSymbology();
            I2of5 = new BluebirdCheckDigitSymbology();
            Codabar = new BluebirdCodabar();
            Code11 = new BluebirdCheckDigitSymbology();
            MSI = new BluebirdMSI();
            GS1Databar = new BluebirdGS1Databar();
            PDF417 = new BluebirdSymbology();
            ISBT128 = new BluebirdISBT128();
            Matrix25 = new BluebirdMatrix25();
            Composite = new BluebirdComposite();
            DataMatrix = new BluebirdDataMatrix();
            MaxiCode = new BluebirdSymbology();
            AztecCode = new BluebirdInverseSymbology();
            MicroPDF = new BluebirdSymbology();
            D2of5 = new BluebirdLengthSymbology();
            UKPostal = new BluebirdPostal();
            USPS4State = new BluebirdSymbology();
            UPUFicsPostal = new BluebirdSymbology();
            AusPost = new BluebirdAusPost();
            ChinesePost = new BluebirdSymbology();
            JapanesePost = new BluebirdSymbology();
            NetherlandsPost = new BluebirdSymbology();
            KoreanPost = new BluebirdSymbology();
            USPostnet = new BluebirdPostal();
            USPlanet = new BluebirdSymbology();
            QRCode = new BluebirdInverseSymbology();
            MicroQR = new BluebirdSymbology();
            Specific = new BluebirdSpecific();
            UserSupplemental = new BluebirdUserSupplemental();
            HanXin = new BluebirdInverseSymbology();
            GS1128 = new BluebirdSymbology();
        }

        public BluebirdUpc UPCA { get; set; }
        public BluebirdUpc UPCE { get; set; }
        public BluebirdUpc UPCE1 { get; set; }
        public bool ConvertUPCEToUPCA { get; set; }
        public bool ConvertUPCE1ToUPCA { get; set; }
        public BluebirdEAN8 EAN8 { get; set; }
        public BluebirdSymbology EAN13 { get; set; }
        public CouponReportEnum CouponReport { get; set; }
        public BluebirdBookLandEAN BookLandEAN { get; set; }
        public bool EANTransmitISSN { get; set; }
        public BluebirdSupplementalCode SupplementalCode { get; set; }
        public BluebirdCode39 Code39 { get; set; }
        public bool ConvertCode39ToCode32 { get; set; }
        public BluebirdSymbology TriopticCode39 { get; set; }
        public BluebirdLengthSymbology Code93 { get; set; }
        public BluebirdLengthSymbology Code128 { get; set; }
        public BluebirdCheckDigitSymbology I2of5 { get; set; }
        public bool ConvertI2of5ToEan13 { get; set; }
        public BluebirdCodabar Codabar { get; set; }
        public BluebirdCheckDigitSymbology Code11 { get; set; }
        public BluebirdMSI MSI { get; set; }
        public BluebirdGS1Databar GS1Databar { get; set; }
        public BluebirdSymbology PDF417 { get; set; }
        public BluebirdISBT128 ISBT128 { get; set; }
        public BluebirdMatrix25 Matrix25 { get; set; }
        public BluebirdComposite Composite { get; set; }
        public BluebirdDataMatrix DataMatrix { get; set; }
        public BluebirdSymbology MaxiCode { get; set; }
        public BluebirdInverseSymbology AztecCode { get; set; }
        public BluebirdSymbology MicroPDF { get; set; }
        public BluebirdLengthSymbology D2of5 { get; set; }
        public BluebirdPostal UKPostal { get; set; }
        public BluebirdSymbology USPS4State { get; set; }
        public BluebirdSymbology UPUFicsPostal { get; set; }
        public BluebirdAusPost AusPost { get; set; }
        public BluebirdSymbology ChinesePost { get; set; }
        public BluebirdSymbology JapanesePost { get; set; }
        public BluebirdSymbology NetherlandsPost { get; set; }
        public BluebirdSymbology KoreanPost { get; set; }
        public BluebirdPostal USPostnet { get; set; }
        public BluebirdSymbology USPlanet { get; set; }
        public BluebirdInverseSymbology QRCode { get; set; }
        public BluebirdSymbology MicroQR { get; set; }
        public BluebirdSpecific Specific { get; set; }
        public BluebirdUserSupplemental UserSupplemental { get; set; }
        public BluebirdInverseSymbology HanXin { get; set; }
        public InverseEnum Inverse1D { get; set; }
        public BluebirdSymbology GS1128 { get; set; }
    }

    /// <summary>
    /// A Bluebird UPC symbology (UPC-A, UPC-E, UPC-E1): on or off, check digit and preamble.
    /// </summary>
    public class BluebirdUpc
    {
        public bool Enabled { get; set; }
        public bool CheckDigitTransmit { get; set; }
        public PreambleEnum Preamble { get; set; }
    }

    /// <summary>
    /// Bluebird EAN8 options.
    /// </summary>
    public class BluebirdEAN8
    {
        public bool Enabled { get; set; }
        public bool EAN8Extend { get; set; }
    }

    /// <summary>
    /// A Bluebird symbology that can only be switched on or off.
    /// </summary>
    public class BluebirdSymbology
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Bluebird BookLandEAN options.
    /// </summary>
    public class BluebirdBookLandEAN
    {
        public bool Enabled { get; set; }
        public BooklandISBNFormatEnum Format { get; set; }
    }

    /// <summary>
    /// How a Bluebird scanner reads UPC/EAN supplementals.
    /// </summary>
    public class BluebirdSupplementalCode
    {
        public SupplementalCodeEnum Code { get; set; }
        public int Redundancy { get; set; }
        public bool AIMID { get; set; }
    }

    /// <summary>
    /// Bluebird Code39 options.
    /// </summary>
    public class BluebirdCode39 : LengthRange
    {
        public bool Enabled { get; set; }
        public bool CheckDigit { get; set; }
        public bool CheckDigitTransmit { get; set; }
        public bool FullASCII { get; set; }
    }

    /// <summary>
    /// A Bluebird symbology with a length range.
    /// </summary>
    public class BluebirdLengthSymbology : LengthRange
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// A Bluebird symbology with a length range and a check digit (Interleaved 2 of 5, Code 11).
    /// </summary>
    public class BluebirdCheckDigitSymbology : LengthRange
    {
        public bool Enabled { get; set; }
        public bool CheckDigit { get; set; }
        public bool CheckDigitTransmit { get; set; }
    }

    /// <summary>
    /// Bluebird Codabar options.
    /// </summary>
    public class BluebirdCodabar : LengthRange
    {
        public bool Enabled { get; set; }
        public bool CLSIEditing { get; set; }
        public bool NOTISEditing { get; set; }
    }

    /// <summary>
    /// Bluebird MSI options.
    /// </summary>
    public class BluebirdMSI : LengthRange
    {
        public bool Enabled { get; set; }
        public MSICheckDigitEnum CheckDigit { get; set; }
        public MSICheckDigitAlgorithmEnum CheckDigitAlgorithm { get; set; }
        public bool CheckDigitTransmit { get; set; }
    }

    /// <summary>
    /// Bluebird GS1Databar options.
    /// </summary>
    public class BluebirdGS1Databar
    {
        public bool Enabled { get; set; }
        public bool Limited { get; set; }
        public GS1SecurityLevelEnum LimitedSecurityLevel { get; set; }
        public bool Expanded { get; set; }
        public bool GS1128EmulationMode { get; set; }
        public bool ConvertToUPCEAN { get; set; }
    }

    /// <summary>
    /// Bluebird ISBT128 options.
    /// </summary>
    public class BluebirdISBT128
    {
        public bool Enabled { get; set; }
        public bool Concatenation { get; set; }
        public bool CheckISBT128Table { get; set; }
        public bool ConcatenationRedundancy { get; set; }
    }

    /// <summary>
    /// Bluebird Matrix25 options.
    /// </summary>
    public class BluebirdMatrix25 : LengthRange
    {
        public bool Enabled { get; set; }
        public bool Redundancy { get; set; }
        public bool CheckDigit { get; set; }
        public bool CheckDigitTransmit { get; set; }
    }

    /// <summary>
    /// Bluebird Composite options.
    /// </summary>
    public class BluebirdComposite
    {
        public bool CompositeCC_C { get; set; }
        public bool CompositeCC_AB { get; set; }
        public bool CompositeTLC_39 { get; set; }
        public UPCCompositeModeEnum Mode { get; set; }
    }

    /// <summary>
    /// Bluebird DataMatrix options.
    /// </summary>
    public class BluebirdDataMatrix
    {
        public bool Enabled { get; set; }
        public InverseEnum Inverse { get; set; }
        public DecodeMirrorImagesEnum DecodeMirrorImages { get; set; }
    }

    /// <summary>
    /// A Bluebird 2D symbology that can also read inverse codes (Aztec, QR, Han Xin).
    /// </summary>
    public class BluebirdInverseSymbology
    {
        public bool Enabled { get; set; }
        public InverseEnum Inverse { get; set; }
    }

    /// <summary>
    /// A Bluebird postal symbology that can send its check digit (UK Postal, US Postnet).
    /// </summary>
    public class BluebirdPostal
    {
        public bool Enabled { get; set; }
        public bool CheckDigitTransmit { get; set; }
    }

    /// <summary>
    /// Bluebird AusPost options.
    /// </summary>
    public class BluebirdAusPost
    {
        public bool Enabled { get; set; }
        public AusPostFormatEnum Format { get; set; }
    }

    /// <summary>
    /// Bluebird reading levels shared by all symbologies: redundancy, security and intercharacter
    /// gap.
    /// </summary>
    public class BluebirdSpecific
    {
        public RedundancyLevelEnum RedundancyLevel { get; set; }
        public SecurityLevelEnum SecrityLevel { get; set; }
        public IntercharacterGapSizeEnum IntercharacterGapSize { get; set; }
    }

    /// <summary>
    /// The two user-programmable supplementals of Bluebird UPC/EAN codes.
    /// </summary>
    public class BluebirdUserSupplemental
    {
        public bool Supplementals1 { get; set; }
        public bool Supplementals2 { get; set; }
    }

    /// <summary>
    /// How a Bluebird scanner scans and hands over its data: trigger, aimer, illumination,
    /// timeouts, prefix, suffix, preamble, postamble and the wedge.
    /// </summary>
    public class BluebirdFixVolumeMode
    {
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public bool SoundMode { get; set; }
        public TriggerModeEnum TriggerMode { get; set; }
        public bool AimerMode { get; set; }
        public bool IlluminationMode { get; set; }
        public int DecodeTimeout { get; set; }
        public int TimeoutSameSymbol { get; set; }
        public string Preamble { get; set; }
        public string Postamble { get; set; }
        public DataWedgeTypeEnum DataWedgeType { get; set; }
        public bool PickLiskmode { get; set; }
    }
}
