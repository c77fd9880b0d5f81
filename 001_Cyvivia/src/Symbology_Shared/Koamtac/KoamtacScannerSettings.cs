/*
 * Holds a host profile's Koamtac scanner options in two groups. KoamtacBarcodes has one on/off
 * switch per symbology, and KoamtacDecoderSettings has flags and enum choices for check digits,
 * addenda, concatenation and conversions. The KoamtacScannerSettings constructor tags the object
 * with the Koamtac vendor constant and builds both groups. A new object therefore has no null
 * branch, every switch reads false and every enum reads its first member. DeepClone leaves the
 * copying to the base class's CopyThroughXml.
 */
namespace Symbology_Shared.Koamtac
{
    /// <summary>
    /// Koamtac scanner settings of a host profile: which barcodes are read and how they are
    /// decoded, edited by KoamtacScannerProfileViewModel.
    /// </summary>
    public class KoamtacScannerSettings : ScannerSetting
    {
        /// <summary>
        /// Each call makes fresh Barcodes and KoamtacDecoderSettings instances, so two settings
        /// objects never start out sharing a group. A setter that later assigns null removes that
        /// guarantee.
        /// </summary>
        public KoamtacScannerSettings()
        {
            Vendor = ScannerConstants.VENDOR_KOAMTAC;
            Barcodes = new KoamtacBarcodes();
            KoamtacDecoderSettings = new KoamtacDecoderSettings();
        }

        public KoamtacBarcodes Barcodes { get; set; }
        public KoamtacDecoderSettings KoamtacDecoderSettings { get; set; }

        /// <summary>
        /// Returns the base class's CopyThroughXml result typed as ScannerSetting. Callers that
        /// need Barcodes or KoamtacDecoderSettings cast it back to KoamtacScannerSettings.
        /// </summary>
        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// The barcode types a Koamtac scanner reads, one switch each.
    /// </summary>
    public class KoamtacBarcodes
    {
        /// <summary>
        /// All switches default to false, and each symbology is separate. For example,
        /// Gs1OmniEnabled, Gs1LimitedEnabled and Gs1ExpandedEnabled are turned on one by one.
        /// </summary>
        public bool CodabarEnabled { get; set; }
        public bool Code11Enabled { get; set; }
        public bool Code32Enabled { get; set; }
        public bool Code39Enabled { get; set; }
        public bool Code93Enabled { get; set; }
        public bool Code128Enabled { get; set; }
        public bool Ean8Enabled { get; set; }
        public bool Ean13Enabled { get; set; }
        public bool Gs1CompositeEnabled { get; set; }
        public bool I2of5Enabled { get; set; }
        public bool Matrix2of5Enabled { get; set; }
        public bool MsiEnabled { get; set; }
        public bool PlessyEnabled { get; set; }
        public bool PosiCodeEnabled { get; set; }
        public bool Gs1OmniEnabled { get; set; }
        public bool Gs1LimitedEnabled { get; set; }
        public bool Gs1ExpandedEnabled { get; set; }
        public bool Straight2of5IndustrialEnabled { get; set; }
        public bool Tlc39Enabled { get; set; }
        public bool Straight2of5IataEnabled { get; set; }
        public bool TelepenEnabled { get; set; }
        public bool TriopicEnabled { get; set; }
        public bool UpcaEnabled { get; set; }
        public bool Upce0Enabled { get; set; }
        public bool Upce1Enabled { get; set; }
        public bool AztecCodeEnabled { get; set; }
        public bool AztecRunesEnabled { get; set; }
        public bool CodablockFEnabled { get; set; }
        public bool Code16KEnabled { get; set; }
        public bool Code49Enabled { get; set; }
        public bool DataMatrixEnabled { get; set; }
        public bool MaxiCodeEnabled { get; set; }
        public bool MicroPdfEnabled { get; set; }
        public bool PdfEnabled { get; set; }
        public bool QrCodeEnabled { get; set; }
        public bool HanXinEnabled { get; set; }
        public bool PostnetEnabled { get; set; }
        public bool PlanetCodeEnabled { get; set; }
        public bool BritishPostEnabled { get; set; }
        public bool CanadianPostEnabled { get; set; }
        public bool JapanesePostEnabled { get; set; }
        public bool AustrailianPostEnabled { get; set; }
        public bool ChinaPostEnabled { get; set; }
        public bool KixPostEnabled { get; set; }
        public bool KoreaPostEnabled { get; set; }
    }

    /// <summary>
    /// The decoder options of the Koamtac symbologies: check digits, addenda, conversions.
    /// </summary>
    public class KoamtacDecoderSettings
    {
        /// <summary>
        /// Enum properties start at value 0, their first member: CheckDigitOptions.Disabled,
        /// ConcatOptions.Disable, Code11CheckDigitOptions.Disabled, PosiCodeOptions.Standard and
        /// TelepenOutputOptions.ASCII. Because these enums are used by index, an index of 2 stored
        /// here reads as CheckDigitOptions.VerifyAndTransmit.
        /// </summary>
        public CheckDigitOptions CodabarVerifyCheckDigitOption { get; set; }
        public ConcatOptions CodabarConcatOption { get; set; }
        public bool CodabarTransmitStartStop { get; set; }
        public Code11CheckDigitOptions Code11CheckDigitOption { get; set; }
        public bool Code39Append { get; set; }
        public CheckDigitOptions Code39CheckDigitOptions { get; set; }
        public bool Code39FullAscii { get; set; }
        public bool Code39TransmitStartStop { get; set; }
        public bool Code128IsbtConcat { get; set; }
        /// <summary>
        /// EAN-8, EAN-13, UPC-A and UPC-E each repeat their own set of addenda, separator, required
        /// and check digit flags rather than sharing one type. A change meant for all four must
        /// therefore be made in each set.
        /// </summary>
        public bool Ean8_2DigitAddenda { get; set; }
        public bool Ean8_5DigitAddenda { get; set; }
        public bool Ean8AddendaRequired { get; set; }
        public bool Ean8AddendaSeparator { get; set; }
        public bool Ean8VerifyCheckDigit { get; set; }
        public bool Ean13_2DigitAddenda { get; set; }
        public bool Ean13_5DigitAddenda { get; set; }
        public bool Ean13AddendaRequired { get; set; }
        public bool Ean13AddendaSeparator { get; set; }
        public bool Ean13VerifyCheckDigit { get; set; }
        public bool Ean13IsbnTranslate { get; set; }
        public CheckDigitOptions I2of5CheckDigitOptions { get; set; }
        /// <summary>
        /// MSI, Planet and Postnet keep only a transmit flag for their check digit. Codabar, Code
        /// 39 and Interleaved 2 of 5 instead take a three-way CheckDigitOptions choice.
        /// </summary>
        public bool MsiCheckDigitTransmit { get; set; }
        public bool PlanetCodeCheckDigitTransmit { get; set; }
        public PosiCodeOptions PosiCodeOption { get; set; }
        public bool PostNetCheckDigitTransmit { get; set; }
        public TelepenOutputOptions TelepenOutputOption { get; set; }
        public bool Upca2DigitAddenda { get; set; }
        public bool Upca5DigitAddenda { get; set; }
        public bool UpcaAddendaRequired { get; set; }
        public bool UpcaAddendaSeparator { get; set; }
        public bool UpcaVerifyCheckDigit { get; set; }
        public bool UpcaExtendedCouponCode { get; set; }
        public bool UpcaNumberSystem { get; set; }
        public bool Upce2DigitAddenda { get; set; }
        public bool Upce5DigitAddenda { get; set; }
        public bool UpceAddendaRequired { get; set; }
        public bool UpceAddendaSeparator { get; set; }
        public bool UpceVerifyCheckDigit { get; set; }
        public bool UpceExpand { get; set; }
        public bool UpceNumberSystem { get; set; }
        /// <summary>
        /// The four conversion flags are separate bools, and this class holds no rule between them.
        /// For example, UpceAsUpca and UpceAsEan13 can both be true at once.
        /// </summary>
        public bool UpceAsUpca { get; set; }
        public bool Ean8AsEan13 { get; set; }
        public bool UpceAsEan13 { get; set; }
        public bool UpcaAsEan13 { get; set; }
    }
}
