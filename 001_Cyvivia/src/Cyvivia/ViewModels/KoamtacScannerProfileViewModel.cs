/*
 * Exposes each barcode and decoder option of a scanner settings object as a property a view can
 * bind to, reading and writing the settings in place. Barcode flags go through the settings'
 * Barcodes member and decoder options through KoamtacDecoderSettings. Enum-typed decoder options
 * are handed out as int by casting to and from the enum. Each setter writes first and then raises
 * a change notification under the property's own name. It does no equality check, so assigning an
 * unchanged value still notifies.
 */
using System;
using Symbology_Shared.Koamtac;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// This class is important to render ScannerProfileKoamtacView.xaml. ScannerProfielKoamtacView.xaml will bind
    /// itself to member in this class. It basically makes each field editable.
    /// </summary>
    public class KoamtacScannerProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// The only state here; every getter reads through it on each access, so outside changes to
        /// the settings show up on the next read but raise no notification from this class.
        /// </summary>
        private readonly KoamtacScannerSettings _setting;

        public KoamtacScannerProfileViewModel(KoamtacScannerSettings setting)
        {
            // Rejects a null settings object at construction; Barcodes and KoamtacDecoderSettings
            // are dereferenced on each property access and are not checked here.
            if (setting == null)
                throw new ArgumentNullException();

            _setting = setting;
        }

        #region KoamtacBarcodeSettings
        /// <summary>
        /// Every property in this region has one shape: the getter reads the matching flag on
        /// _setting.Barcodes, and the setter writes it and notifies.
        /// </summary>
        public Boolean CodabarEnabled
        {
            get { return _setting.Barcodes.CodabarEnabled; }
            set
            {
                _setting.Barcodes.CodabarEnabled = value;
                // The notified string must equal the property name rather than the model member
                // for a binding to refresh; here the two names coincide.
                OnPropertyChanged("CodabarEnabled");
            }
        }

        /// <summary>
        /// Each symbology flag is independent; enabling Code11 here changes no other flag.
        /// </summary>
        public Boolean Code11Enabled
        {
            get { return _setting.Barcodes.Code11Enabled; }
            set
            {
                // Writing before notifying means a handler that reads Code11Enabled during the
                // event already sees the new value.
                _setting.Barcodes.Code11Enabled = value;
                OnPropertyChanged("Code11Enabled");
            }
        }

        public Boolean Code32Enabled
        {
            get { return _setting.Barcodes.Code32Enabled; }
            set
            {
                // Assigning the same value twice raises two notifications, because no comparison
                // precedes the call.
                _setting.Barcodes.Code32Enabled = value;
                OnPropertyChanged("Code32Enabled");
            }
        }

        public Boolean Code39Enabled
        {
            get { return _setting.Barcodes.Code39Enabled; }
            set
            {
                _setting.Barcodes.Code39Enabled = value;
                // The name is a plain string literal the compiler does not check, so renaming the
                // property without it stops the view refreshing.
                OnPropertyChanged("Code39Enabled");
            }
        }

        public Boolean Code93Enabled
        {
            get { return _setting.Barcodes.Code93Enabled; }
            set
            {
                _setting.Barcodes.Code93Enabled = value;
                // Writes straight into the settings object passed to the constructor; nothing here
                // buffers the change for a later commit.
                OnPropertyChanged("Code93Enabled");
            }
        }

        public Boolean Code128Enabled
        {
            get { return _setting.Barcodes.Code128Enabled; }
            set
            {
                _setting.Barcodes.Code128Enabled = value;
                // Notifies only Code128Enabled; no dependent property is raised alongside it.
                OnPropertyChanged("Code128Enabled");
            }
        }

        /// <summary>
        /// Ean8 and Ean13 are separate flags, and each has its own decoder options further down.
        /// </summary>
        public Boolean Ean8Enabled
        {
            get { return _setting.Barcodes.Ean8Enabled; }
            set
            {
                _setting.Barcodes.Ean8Enabled = value;
                OnPropertyChanged("Ean8Enabled");
            }
        }

        public Boolean Ean13Enabled
        {
            get { return _setting.Barcodes.Ean13Enabled; }
            set
            {
                // A change here leaves the Ean13 decoder options untouched; they are stored
                // separately.
                _setting.Barcodes.Ean13Enabled = value;
                OnPropertyChanged("Ean13Enabled");
            }
        }

        /// <summary>
        /// This composite flag is stored apart from the three Gs1 flags below.
        /// </summary>
        public Boolean Gs1CompositeEnabled
        {
            get { return _setting.Barcodes.Gs1CompositeEnabled; }
            set
            {
                _setting.Barcodes.Gs1CompositeEnabled = value;
                OnPropertyChanged("Gs1CompositeEnabled");
            }
        }

        public Boolean I2of5Enabled
        {
            get { return _setting.Barcodes.I2of5Enabled; }
            set
            {
                // Stores the flag only; the matching check-digit option is the int-typed
                // I2of5CheckDigitOptions in the decoder region.
                _setting.Barcodes.I2of5Enabled = value;
                OnPropertyChanged("I2of5Enabled");
            }
        }

        public Boolean Matrix2of5Enabled
        {
            get { return _setting.Barcodes.Matrix2of5Enabled; }
            set
            {
                // Changes only the matrix variant; the two Straight2of5 flags below are stored
                // separately.
                _setting.Barcodes.Matrix2of5Enabled = value;
                OnPropertyChanged("Matrix2of5Enabled");
            }
        }

        public Boolean MsiEnabled
        {
            get { return _setting.Barcodes.MsiEnabled; }
            set
            {
                // MsiCheckDigitTransmit in the decoder region is stored separately and keeps its
                // value when this flag changes.
                _setting.Barcodes.MsiEnabled = value;
                OnPropertyChanged("MsiEnabled");
            }
        }

        public Boolean PlessyEnabled
        {
            get { return _setting.Barcodes.PlessyEnabled; }
            set
            {
                // The name is spelled as it stands in both the model member and the notified
                // string, and bindings must use the same spelling.
                _setting.Barcodes.PlessyEnabled = value;
                OnPropertyChanged("PlessyEnabled");
            }
        }

        public Boolean PosiCodeEnabled
        {
            get { return _setting.Barcodes.PosiCodeEnabled; }
            set
            {
                // PosiCodeOption in the decoder region is a separate enum-backed value, so this
                // flag only turns the symbology on or off.
                _setting.Barcodes.PosiCodeEnabled = value;
                OnPropertyChanged("PosiCodeEnabled");
            }
        }

        /// <summary>
        /// Omni, Limited and Expanded are three independent flags, so any mix of them can be on at
        /// once.
        /// </summary>
        public Boolean Gs1OmniEnabled
        {
            get { return _setting.Barcodes.Gs1OmniEnabled; }
            set
            {
                _setting.Barcodes.Gs1OmniEnabled = value;
                OnPropertyChanged("Gs1OmniEnabled");
            }
        }

        public Boolean Gs1LimitedEnabled
        {
            get { return _setting.Barcodes.Gs1LimitedEnabled; }
            set
            {
                // Notification is raised for this one property only, even though it sits in a
                // family of related flags.
                _setting.Barcodes.Gs1LimitedEnabled = value;
                OnPropertyChanged("Gs1LimitedEnabled");
            }
        }

        public Boolean Gs1ExpandedEnabled
        {
            get { return _setting.Barcodes.Gs1ExpandedEnabled; }
            set
            {
                // Like the other setters, this writes unconditionally and then notifies.
                _setting.Barcodes.Gs1ExpandedEnabled = value;
                OnPropertyChanged("Gs1ExpandedEnabled");
            }
        }

        /// <summary>
        /// Industrial and Iata are separate members of the model with separate properties here.
        /// </summary>
        public Boolean Straight2of5IndustrialEnabled
        {
            get { return _setting.Barcodes.Straight2of5IndustrialEnabled; }
            set
            {
                _setting.Barcodes.Straight2of5IndustrialEnabled = value;
                OnPropertyChanged("Straight2of5IndustrialEnabled");
            }
        }

        public Boolean Tlc39Enabled
        {
            get { return _setting.Barcodes.Tlc39Enabled; }
            set
            {
                // Reads and writes go to the same member, so a value set here reads back unchanged
                // on the next get.
                _setting.Barcodes.Tlc39Enabled = value;
                OnPropertyChanged("Tlc39Enabled");
            }
        }

        public Boolean Straight2of5IataEnabled
        {
            get { return _setting.Barcodes.Straight2of5IataEnabled; }
            set
            {
                // The notified name matches this property exactly, including the casing of Iata.
                _setting.Barcodes.Straight2of5IataEnabled = value;
                OnPropertyChanged("Straight2of5IataEnabled");
            }
        }

        public Boolean TelepenEnabled
        {
            get { return _setting.Barcodes.TelepenEnabled; }
            set
            {
                // TelepenOutputOption in the decoder region is stored separately and is not tied
                // to this flag.
                _setting.Barcodes.TelepenEnabled = value;
                OnPropertyChanged("TelepenEnabled");
            }
        }

        public Boolean TriopicEnabled
        {
            get { return _setting.Barcodes.TriopicEnabled; }
            set
            {
                // The name is used as it stands in the model, the property and the notified
                // string.
                _setting.Barcodes.TriopicEnabled = value;
                OnPropertyChanged("TriopicEnabled");
            }
        }

        /// <summary>
        /// Upca, Upce0 and Upce1 are three independent flags; turning one off does not affect the
        /// others.
        /// </summary>
        public Boolean UpcaEnabled
        {
            get { return _setting.Barcodes.UpcaEnabled; }
            set
            {
                _setting.Barcodes.UpcaEnabled = value;
                OnPropertyChanged("UpcaEnabled");
            }
        }

        public Boolean Upce0Enabled
        {
            get { return _setting.Barcodes.Upce0Enabled; }
            set
            {
                // Upce0 and Upce1 share the Upce decoder options below, which have no per-variant
                // split.
                _setting.Barcodes.Upce0Enabled = value;
                OnPropertyChanged("Upce0Enabled");
            }
        }

        public Boolean Upce1Enabled
        {
            get { return _setting.Barcodes.Upce1Enabled; }
            set
            {
                // Writes only the Upce1 flag; Upce0Enabled keeps its value.
                _setting.Barcodes.Upce1Enabled = value;
                OnPropertyChanged("Upce1Enabled");
            }
        }

        /// <summary>
        /// AztecCode and AztecRunes are separate flags, each with its own property and
        /// notification.
        /// </summary>
        public Boolean AztecCodeEnabled
        {
            get { return _setting.Barcodes.AztecCodeEnabled; }
            set
            {
                _setting.Barcodes.AztecCodeEnabled = value;
                OnPropertyChanged("AztecCodeEnabled");
            }
        }

        public Boolean AztecRunesEnabled
        {
            get { return _setting.Barcodes.AztecRunesEnabled; }
            set
            {
                // The setter raises only AztecRunesEnabled, not AztecCodeEnabled.
                _setting.Barcodes.AztecRunesEnabled = value;
                OnPropertyChanged("AztecRunesEnabled");
            }
        }

        public Boolean CodablockFEnabled
        {
            get { return _setting.Barcodes.CodablockFEnabled; }
            set
            {
                // Same write-then-notify shape; no validation applies to a boolean flag.
                _setting.Barcodes.CodablockFEnabled = value;
                OnPropertyChanged("CodablockFEnabled");
            }
        }

        public Boolean Code16KEnabled
        {
            get { return _setting.Barcodes.Code16KEnabled; }
            set
            {
                // The name keeps its capital K in model, property and notification alike, and a
                // binding path must match that case.
                _setting.Barcodes.Code16KEnabled = value;
                OnPropertyChanged("Code16KEnabled");
            }
        }

        public Boolean Code49Enabled
        {
            get { return _setting.Barcodes.Code49Enabled; }
            set
            {
                // Reads live from Barcodes, so the getter reflects whatever the settings object
                // currently holds.
                _setting.Barcodes.Code49Enabled = value;
                OnPropertyChanged("Code49Enabled");
            }
        }

        public Boolean DataMatrixEnabled
        {
            get { return _setting.Barcodes.DataMatrixEnabled; }
            set
            {
                // Written in place on the shared settings object.
                _setting.Barcodes.DataMatrixEnabled = value;
                OnPropertyChanged("DataMatrixEnabled");
            }
        }

        public Boolean MaxiCodeEnabled
        {
            get { return _setting.Barcodes.MaxiCodeEnabled; }
            set
            {
                // No decoder-region option exists for this symbology, so this flag is its only
                // setting here.
                _setting.Barcodes.MaxiCodeEnabled = value;
                OnPropertyChanged("MaxiCodeEnabled");
            }
        }

        public Boolean MicroPdfEnabled
        {
            get { return _setting.Barcodes.MicroPdfEnabled; }
            set
            {
                // MicroPdf and Pdf are two independent flags.
                _setting.Barcodes.MicroPdfEnabled = value;
                OnPropertyChanged("MicroPdfEnabled");
            }
        }

        public Boolean PdfEnabled
        {
            get { return _setting.Barcodes.PdfEnabled; }
            set
            {
                // Changing PdfEnabled does not touch MicroPdfEnabled.
                _setting.Barcodes.PdfEnabled = value;
                OnPropertyChanged("PdfEnabled");
            }
        }

        public Boolean QrCodeEnabled
        {
            get { return _setting.Barcodes.QrCodeEnabled; }
            set
            {
                // Write, then notify under the property's own name.
                _setting.Barcodes.QrCodeEnabled = value;
                OnPropertyChanged("QrCodeEnabled");
            }
        }

        public Boolean HanXinEnabled
        {
            get { return _setting.Barcodes.HanXinEnabled; }
            set
            {
                // Stored as one flag with no related decoder options in this class.
                _setting.Barcodes.HanXinEnabled = value;
                OnPropertyChanged("HanXinEnabled");
            }
        }

        /// <summary>
        /// Postnet and PlanetCode each pair with a check-digit transmit flag in the decoder region,
        /// stored separately.
        /// </summary>
        public Boolean PostnetEnabled
        {
            get { return _setting.Barcodes.PostnetEnabled; }
            set
            {
                _setting.Barcodes.PostnetEnabled = value;
                OnPropertyChanged("PostnetEnabled");
            }
        }

        public Boolean PlanetCodeEnabled
        {
            get { return _setting.Barcodes.PlanetCodeEnabled; }
            set
            {
                // Leaves PlanetCodeCheckDigitTransmit as it was; the two are set independently.
                _setting.Barcodes.PlanetCodeEnabled = value;
                OnPropertyChanged("PlanetCodeEnabled");
            }
        }

        public Boolean BritishPostEnabled
        {
            get { return _setting.Barcodes.BritishPostEnabled; }
            set
            {
                // The postal flags from here to the end of the region are independent booleans
                // with no shared switch.
                _setting.Barcodes.BritishPostEnabled = value;
                OnPropertyChanged("BritishPostEnabled");
            }
        }

        public Boolean CanadianPostEnabled
        {
            get { return _setting.Barcodes.CanadianPostEnabled; }
            set
            {
                // Writes only the Canadian flag.
                _setting.Barcodes.CanadianPostEnabled = value;
                OnPropertyChanged("CanadianPostEnabled");
            }
        }

        public Boolean JapanesePostEnabled
        {
            get { return _setting.Barcodes.JapanesePostEnabled; }
            set
            {
                // Same write-then-notify pattern as its neighbours.
                _setting.Barcodes.JapanesePostEnabled = value;
                OnPropertyChanged("JapanesePostEnabled");
            }
        }

        /// <summary>
        /// The name is spelled as it stands in the model member and the notified string, and
        /// bindings must use the same spelling.
        /// </summary>
        public Boolean AustrailianPostEnabled
        {
            get { return _setting.Barcodes.AustrailianPostEnabled; }
            set
            {
                _setting.Barcodes.AustrailianPostEnabled = value;
                OnPropertyChanged("AustrailianPostEnabled");
            }
        }

        public Boolean ChinaPostEnabled
        {
            get { return _setting.Barcodes.ChinaPostEnabled; }
            set
            {
                // Notifies under ChinaPostEnabled only.
                _setting.Barcodes.ChinaPostEnabled = value;
                OnPropertyChanged("ChinaPostEnabled");
            }
        }

        public Boolean KixPostEnabled
        {
            get { return _setting.Barcodes.KixPostEnabled; }
            set
            {
                // The casing Kix is used in the model, the property and the notification alike.
                _setting.Barcodes.KixPostEnabled = value;
                OnPropertyChanged("KixPostEnabled");
            }
        }

        public Boolean KoreaPostEnabled
        {
            get { return _setting.Barcodes.KoreaPostEnabled; }
            set
            {
                // The last barcode flag; from here on, properties go through
                // KoamtacDecoderSettings instead of Barcodes.
                _setting.Barcodes.KoreaPostEnabled = value;
                OnPropertyChanged("KoreaPostEnabled");
            }
        }
        #endregion

        #region Decoder Settings
        /// <summary>
        /// The getter returns the enum's numeric value, so a member whose value is 2 reads as 2.
        /// The setter casts back without checking that the number names a defined member, so any
        /// int is stored.
        /// </summary>
        public int CodabarVerifyCheckDigitOption
        {
            get { return (int) _setting.KoamtacDecoderSettings.CodabarVerifyCheckDigitOption; }
            set
            {
                // Codabar, Code39 and I2of5 all use CheckDigitOptions, so one int stands for the
                // same member across these three properties.
                _setting.KoamtacDecoderSettings.CodabarVerifyCheckDigitOption = (CheckDigitOptions) value;
                OnPropertyChanged("CodabarVerifyCheckDigitOption");
            }
        }

        public int CodabarConcatOption
        {
            get { return (int) _setting.KoamtacDecoderSettings.CodabarConcatOption; }
            set
            {
                // ConcatOptions is a separate enum from the check-digit options, and its numbers
                // carry their own meanings.
                _setting.KoamtacDecoderSettings.CodabarConcatOption = (ConcatOptions) value;
                OnPropertyChanged("CodabarConcatOption");
            }
        }

        /// <summary>
        /// Boolean decoder options pass straight through with no conversion.
        /// </summary>
        public Boolean CodabarTransmitStartStop
        {
            get { return _setting.KoamtacDecoderSettings.CodabarTransmitStartStop; }
            set
            {
                _setting.KoamtacDecoderSettings.CodabarTransmitStartStop = value;
                OnPropertyChanged("CodabarTransmitStartStop");
            }
        }

        /// <summary>
        /// Code11 uses its own Code11CheckDigitOptions enum, so an int valid for the shared
        /// CheckDigitOptions need not mean the same here.
        /// </summary>
        public int Code11CheckDigitOption
        {
            get { return (int) _setting.KoamtacDecoderSettings.Code11CheckDigitOption; }
            set
            {
                // Like the other int setters, the cast accepts numbers outside the enum's defined
                // members.
                _setting.KoamtacDecoderSettings.Code11CheckDigitOption = (Code11CheckDigitOptions) value;
                OnPropertyChanged("Code11CheckDigitOption");
            }
        }

        public Boolean Code39Append
        {
            get { return _setting.KoamtacDecoderSettings.Code39Append; }
            set
            {
                _setting.KoamtacDecoderSettings.Code39Append = value;
                OnPropertyChanged("Code39Append");
            }
        }

        /// <summary>
        /// The plural name is used as it stands in the model member, the property and the
        /// notification.
        /// </summary>
        public int Code39CheckDigitOptions
        {
            get { return (int) _setting.KoamtacDecoderSettings.Code39CheckDigitOptions; }
            set
            {
                _setting.KoamtacDecoderSettings.Code39CheckDigitOptions = (CheckDigitOptions) value;
                OnPropertyChanged("Code39CheckDigitOptions");
            }
        }

        /// <summary>
        /// The property name adds "On" to the model's Code39FullAscii, and bindings and the
        /// notification use the longer name.
        /// </summary>
        public Boolean Code39FullAsciiOn
        {
            get { return _setting.KoamtacDecoderSettings.Code39FullAscii; }
            set
            {
                _setting.KoamtacDecoderSettings.Code39FullAscii = value;
                OnPropertyChanged("Code39FullAsciiOn");
            }
        }

        /// <summary>
        /// Codabar has a matching TransmitStartStop flag above, and the two are stored separately.
        /// </summary>
        public Boolean Code39TransmitStartStop
        {
            get { return _setting.KoamtacDecoderSettings.Code39TransmitStartStop; }
            set
            {
                _setting.KoamtacDecoderSettings.Code39TransmitStartStop = value;
                OnPropertyChanged("Code39TransmitStartStop");
            }
        }

        /// <summary>
        /// A plain pass-through flag for Code128 with no enum conversion.
        /// </summary>
        public Boolean Code128IsbtConcat
        {
            get { return _setting.KoamtacDecoderSettings.Code128IsbtConcat; }
            set
            {
                _setting.KoamtacDecoderSettings.Code128IsbtConcat = value;
                OnPropertyChanged("Code128IsbtConcat");
            }
        }

        /// <summary>
        /// Ean8 has a 2-digit and a 5-digit addenda flag plus required, separator and verify flags;
        /// Ean13, Upca and Upce repeat the same set.
        /// </summary>
        public Boolean Ean8_2DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Ean8_2DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean8_2DigitAddenda = value;
                OnPropertyChanged("Ean8_2DigitAddenda");
            }
        }

        /// <summary>
        /// The 5-digit flag is stored apart from the 2-digit one, so both can be on at once as far
        /// as this class goes.
        /// </summary>
        public Boolean Ean8_5DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Ean8_5DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean8_5DigitAddenda = value;
                OnPropertyChanged("Ean8_5DigitAddenda");
            }
        }

        public Boolean Ean8AddendaRequired
        {
            get { return _setting.KoamtacDecoderSettings.Ean8AddendaRequired; }
            set
            {
                // Stored independently of the two digit-count flags; this class enforces no
                // relation between them.
                _setting.KoamtacDecoderSettings.Ean8AddendaRequired = value;
                OnPropertyChanged("Ean8AddendaRequired");
            }
        }

        public Boolean Ean8AddendaSeparator
        {
            get { return _setting.KoamtacDecoderSettings.Ean8AddendaSeparator; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean8AddendaSeparator = value;
                OnPropertyChanged("Ean8AddendaSeparator");
            }
        }

        public Boolean Ean8VerifyCheckDigit
        {
            get { return _setting.KoamtacDecoderSettings.Ean8VerifyCheckDigit; }
            set
            {
                // Write, then notify under Ean8VerifyCheckDigit.
                _setting.KoamtacDecoderSettings.Ean8VerifyCheckDigit = value;
                OnPropertyChanged("Ean8VerifyCheckDigit");
            }
        }

        public Boolean Ean13_2DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Ean13_2DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean13_2DigitAddenda = value;
                OnPropertyChanged("Ean13_2DigitAddenda");
            }
        }

        /// <summary>
        /// The property adds "On" to the model's Ean13_5DigitAddenda, while its 2-digit sibling
        /// above keeps the model's name.
        /// </summary>
        public Boolean Ean13_5DigitAddendaOn
        {
            get { return _setting.KoamtacDecoderSettings.Ean13_5DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean13_5DigitAddenda = value;
                // The notified name is the property name with "On", which is what a binding needs
                // to refresh.
                OnPropertyChanged("Ean13_5DigitAddendaOn");
            }
        }

        public Boolean Ean13AddendaRequired
        {
            get { return _setting.KoamtacDecoderSettings.Ean13AddendaRequired; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean13AddendaRequired = value;
                OnPropertyChanged("Ean13AddendaRequired");
            }
        }

        public Boolean Ean13AddendaSeparator
        {
            get { return _setting.KoamtacDecoderSettings.Ean13AddendaSeparator; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean13AddendaSeparator = value;
                OnPropertyChanged("Ean13AddendaSeparator");
            }
        }

        public Boolean Ean13VerifyCheckDigit
        {
            get { return _setting.KoamtacDecoderSettings.Ean13VerifyCheckDigit; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean13VerifyCheckDigit = value;
                OnPropertyChanged("Ean13VerifyCheckDigit");
            }
        }
        /// <summary>
        /// Among the options in this class, ISBN translation exists only for Ean13.
        /// </summary>
        public Boolean Ean13IsbnTranslate
        {
            get { return _setting.KoamtacDecoderSettings.Ean13IsbnTranslate; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean13IsbnTranslate = value;
                OnPropertyChanged("Ean13IsbnTranslate");
            }
        }

        /// <summary>
        /// Shares CheckDigitOptions with Codabar and Code39, so the same int maps to the same enum
        /// member in all three.
        /// </summary>
        public int I2of5CheckDigitOptions
        {
            get { return (int) _setting.KoamtacDecoderSettings.I2of5CheckDigitOptions; }
            set
            {
                _setting.KoamtacDecoderSettings.I2of5CheckDigitOptions = (CheckDigitOptions) value;
                OnPropertyChanged("I2of5CheckDigitOptions");
            }
        }

        /// <summary>
        /// A transmit flag with no enum; it passes through as a boolean.
        /// </summary>
        public Boolean MsiCheckDigitTransmit
        {
            get { return _setting.KoamtacDecoderSettings.MsiCheckDigitTransmit; }
            set
            {
                _setting.KoamtacDecoderSettings.MsiCheckDigitTransmit = value;
                OnPropertyChanged("MsiCheckDigitTransmit");
            }
        }

        public Boolean PlanetCodeCheckDigitTransmit
        {
            get { return _setting.KoamtacDecoderSettings.PlanetCodeCheckDigitTransmit; }
            set
            {
                _setting.KoamtacDecoderSettings.PlanetCodeCheckDigitTransmit = value;
                OnPropertyChanged("PlanetCodeCheckDigitTransmit");
            }
        }

        /// <summary>
        /// PosiCodeOptions has its own numbering; the int cast carries the raw value both ways.
        /// </summary>
        public int PosiCodeOption
        {
            get { return (int) _setting.KoamtacDecoderSettings.PosiCodeOption; }
            set
            {
                _setting.KoamtacDecoderSettings.PosiCodeOption = (PosiCodeOptions) value;
                OnPropertyChanged("PosiCodeOption");
            }
        }

        public Boolean PostNetCheckDigitTransmit
        {
            get { return _setting.KoamtacDecoderSettings.PostNetCheckDigitTransmit; }
            set
            {
                _setting.KoamtacDecoderSettings.PostNetCheckDigitTransmit = value;
                OnPropertyChanged("PostNetCheckDigitTransmit");
            }
        }

        /// <summary>
        /// TelepenOutputOptions is converted by the same unchecked cast as the other enum-backed
        /// options.
        /// </summary>
        public int TelepenOutputOption
        {
            get { return (int) _setting.KoamtacDecoderSettings.TelepenOutputOption; }
            set
            {
                _setting.KoamtacDecoderSettings.TelepenOutputOption = (TelepenOutputOptions) value;
                OnPropertyChanged("TelepenOutputOption");
            }
        }

        /// <summary>
        /// Upca repeats the Ean addenda set: 2-digit, 5-digit, required, separator and verify.
        /// </summary>
        public Boolean Upca2DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Upca2DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Upca2DigitAddenda = value;
                OnPropertyChanged("Upca2DigitAddenda");
            }
        }

        public Boolean Upca5DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Upca5DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Upca5DigitAddenda = value;
                OnPropertyChanged("Upca5DigitAddenda");
            }
        }

        /// <summary>
        /// Stored independently of the 2-digit and 5-digit flags.
        /// </summary>
        public Boolean UpcaAddendaRequired
        {
            get { return _setting.KoamtacDecoderSettings.UpcaAddendaRequired; }
            set
            {
                _setting.KoamtacDecoderSettings.UpcaAddendaRequired = value;
                OnPropertyChanged("UpcaAddendaRequired");
            }
        }

        public Boolean UpcaAddendaSeparator
        {
            get { return _setting.KoamtacDecoderSettings.UpcaAddendaSeparator; }
            set
            {
                _setting.KoamtacDecoderSettings.UpcaAddendaSeparator = value;
                OnPropertyChanged("UpcaAddendaSeparator");
            }
        }

        public Boolean UpcaVerifyCheckDigit
        {
            get { return _setting.KoamtacDecoderSettings.UpcaVerifyCheckDigit; }
            set
            {
                _setting.KoamtacDecoderSettings.UpcaVerifyCheckDigit = value;
                OnPropertyChanged("UpcaVerifyCheckDigit");
            }
        }

        /// <summary>
        /// An Upca-only flag with no counterpart for Upce in this class.
        /// </summary>
        public Boolean UpcaExtendedCouponCode
        {
            get { return _setting.KoamtacDecoderSettings.UpcaExtendedCouponCode; }
            set
            {
                _setting.KoamtacDecoderSettings.UpcaExtendedCouponCode = value;
                OnPropertyChanged("UpcaExtendedCouponCode");
            }
        }

        /// <summary>
        /// Upca and Upce each have a NumberSystem flag, stored separately.
        /// </summary>
        public Boolean UpcaNumberSystem
        {
            get { return _setting.KoamtacDecoderSettings.UpcaNumberSystem; }
            set
            {
                _setting.KoamtacDecoderSettings.UpcaNumberSystem = value;
                OnPropertyChanged("UpcaNumberSystem");
            }
        }

        /// <summary>
        /// Upce repeats the addenda set, shared by both Upce0 and Upce1 since there is no
        /// per-variant member.
        /// </summary>
        public Boolean Upce2DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Upce2DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Upce2DigitAddenda = value;
                OnPropertyChanged("Upce2DigitAddenda");
            }
        }

        public Boolean Upce5DigitAddenda
        {
            get { return _setting.KoamtacDecoderSettings.Upce5DigitAddenda; }
            set
            {
                _setting.KoamtacDecoderSettings.Upce5DigitAddenda = value;
                OnPropertyChanged("Upce5DigitAddenda");
            }
        }

        /// <summary>
        /// Write, then notify, with no check against the 2-digit and 5-digit flags.
        /// </summary>
        public Boolean UpceAddendaRequired
        {
            get { return _setting.KoamtacDecoderSettings.UpceAddendaRequired; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceAddendaRequired = value;
                OnPropertyChanged("UpceAddendaRequired");
            }
        }

        public Boolean UpceAddendaSeparator
        {
            get { return _setting.KoamtacDecoderSettings.UpceAddendaSeparator; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceAddendaSeparator = value;
                OnPropertyChanged("UpceAddendaSeparator");
            }
        }

        /// <summary>
        /// Verification flags are kept per symbology; this one covers only Upce.
        /// </summary>
        public Boolean UpceVerifyCheckDigit
        {
            get { return _setting.KoamtacDecoderSettings.UpceVerifyCheckDigit; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceVerifyCheckDigit = value;
                OnPropertyChanged("UpceVerifyCheckDigit");
            }
        }

        /// <summary>
        /// Like every setter in this class, it writes first and then notifies, even when the value
        /// is unchanged.
        /// </summary>
        public Boolean UpceExpand
        {
            get { return _setting.KoamtacDecoderSettings.UpceExpand; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceExpand = value;
                OnPropertyChanged("UpceExpand");
            }
        }

        /// <summary>
        /// Separate from UpcaNumberSystem above.
        /// </summary>
        public Boolean UpceNumberSystem
        {
            get { return _setting.KoamtacDecoderSettings.UpceNumberSystem; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceNumberSystem = value;
                OnPropertyChanged("UpceNumberSystem");
            }
        }

        /// <summary>
        /// UpceAsUpca and UpceAsEan13 are separate flags, and this class allows both to be true
        /// together.
        /// </summary>
        public Boolean UpceAsUpca
        {
            get { return _setting.KoamtacDecoderSettings.UpceAsUpca; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceAsUpca = value;
                OnPropertyChanged("UpceAsUpca");
            }
        }

        /// <summary>
        /// Converts nothing itself; it only stores the flag on the decoder settings.
        /// </summary>
        public Boolean Ean8AsEan13
        {
            get { return _setting.KoamtacDecoderSettings.Ean8AsEan13; }
            set
            {
                _setting.KoamtacDecoderSettings.Ean8AsEan13 = value;
                OnPropertyChanged("Ean8AsEan13");
            }
        }

        /// <summary>
        /// Independent of UpceAsUpca above; setting one leaves the other unchanged.
        /// </summary>
        public Boolean UpceAsEan13
        {
            get { return _setting.KoamtacDecoderSettings.UpceAsEan13; }
            set
            {
                _setting.KoamtacDecoderSettings.UpceAsEan13 = value;
                OnPropertyChanged("UpceAsEan13");
            }
        }

        /// <summary>
        /// The last of the four As-flags; all four are stored separately with no ordering between
        /// them.
        /// </summary>
        public Boolean UpcaAsEan13
        {
            get { return _setting.KoamtacDecoderSettings.UpcaAsEan13; }
            set
            {
                _setting.KoamtacDecoderSettings.UpcaAsEan13 = value;
                OnPropertyChanged("UpcaAsEan13");
            }
        }
        #endregion
    }
}
