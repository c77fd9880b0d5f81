/*
 * Exposes one scanner settings object to data binding. Every property reads straight from, and
 * writes straight into, a nested part of the M3MobileScannerSettings given to the constructor,
 * then passes its own name to OnPropertyChanged. Enum-valued settings appear as int indexes by
 * casting in both directions, so any list of choices must follow the enum's underlying values in
 * order. A few read-only ...Enabled properties are computed from a mode setting, and the setter of
 * that mode also names them in OnPropertyChanged so their state is re-read. DisableAllBarcode,
 * also reachable through DisableAllBarcodeCommand, clears every symbology on/off flag through the
 * same setters.
 */
using Cyvivia.Classes;
using Symbology_Shared.M3Mobile;
using System;
using System.Windows.Input;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Holds no copy of any setting; apart from the command, its only state is the settings
    /// reference, so each getter returns whatever the settings object holds at the moment of the
    /// read.
    /// </summary>
    public class M3MobileScannerProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and never reassigned in this class. Accessors dereference it
        /// and its nested members (ReadingOptions, DecoderParameters, EnabledSymbologies,
        /// SymbologySettings) without null checks, so those nested members must already exist
        /// before any property is read or written.
        /// </summary>
        private M3MobileScannerSettings _settings;

        /// <summary>
        /// Built in the constructor around DisableAllBarcode. The setter is public, so other code
        /// can replace the command after construction, and this class then has no way to know.
        /// </summary>
        public ICommand DisableAllBarcodeCommand { get; set; }

        public M3MobileScannerProfileViewModel(M3MobileScannerSettings settings)
        {
            // Rejecting null here is what lets every accessor below use _settings unconditionally.
            // The exception is created without a parameter name.
            if (settings == null)
            {
                throw new ArgumentNullException();
            }

            _settings = settings;

            // The lambda ignores its parameter p, so whatever is passed as the command parameter
            // has no effect on which flags are cleared.
            DisableAllBarcodeCommand = new RelayCommand(p => DisableAllBarcode(), null);
        }

        #region Methods

        /// <summary>
        /// Writes false through each of the 38 symbology properties rather than into
        /// EnabledSymbologies directly, so every cleared flag also reaches OnPropertyChanged under
        /// its own name. The setters do not compare old and new values, so a flag that is already
        /// false is still named again. Only the on/off flags change. Per-symbology options such as
        /// length limits, check-digit handling or the supplemental mode keep their values, so a
        /// symbology turned back on still has its earlier configuration.
        /// </summary>
        public void DisableAllBarcode()
        {
            UPCA = false;
            UPCE = false;
            UPCE1 = false;
            EAN8 = false;
            EAN13 = false;
            Code128 = false;
            Code39 = false;
            Code93 = false;
            Code11 = false;
            // Interleaved2Of5 and Discrete2Of5 are view-model names. Their setters store into the
            // abbreviated I2O5 and D2O5 flags. Likewise CompositeCC_TLC below stores into
            // CompositeTLC39.
            Interleaved2Of5 = false;
            Discrete2Of5 = false;
            Chinese2Of5 = false;
            Korean3Of5 = false;
            Matrix2Of5 = false;
            Codabar = false;
            MSI = false;
            CompositeCC = false;
            CompositeCC_AB = false;
            CompositeCC_TLC = false;
            USPostnet = false;
            USPlanet = false;
            UKPostal = false;
            JapanPostal = false;
            AustraliaPost = false;
            NetherlandsKIXCode = false;
            USPS4CBOneCodeIntelligentMail = false;
            UPUFICSPostal = false;
            DataMatrix = false;
            Maxicode = false;
            GS1DataBar14 = false;
            GS1DataBarLimited = false;
            GS1DataBarExpanded = false;
            PDF417 = false;
            MicroPDF417 = false;
            QRCode = false;
            MicroQRCode = false;
            Aztec = false;
            // HanXin is the last flag in this list. A symbology flag added to this class stays
            // untouched by DisableAllBarcode unless a matching line is added here.
            HanXin = false;
        }
        #endregion Methods

        #region Common Profile Settings
        /// <summary>
        /// Like every writable property in this class, the setter stores first and then calls
        /// OnPropertyChanged with the property's own name as a string literal. Renaming a property
        /// therefore also needs the literal changed, or the name reported no longer matches.
        /// </summary>
        public bool EnableVibration
        {
            get
            {
                return _settings.ReadingOptions.EnableVibration;
            }
            set
            {
                _settings.ReadingOptions.EnableVibration = value;
                OnPropertyChanged("EnableVibration");
            }
        }

        /// <summary>
        /// The view-model name uses a lowercase l in Picklist, while the stored member is
        /// EnablePickListMode. The string given to OnPropertyChanged follows the view-model
        /// spelling, not the stored one.
        /// </summary>
        public bool EnablePicklistMode
        {
            get
            {
                return _settings.ReadingOptions.EnablePickListMode;
            }
            set
            {
                _settings.ReadingOptions.EnablePickListMode = value;
                OnPropertyChanged("EnablePicklistMode");
            }
        }

        /// <summary>
        /// Exposes ReadModes as its underlying int so a selector can bind by index. Index 0 selects
        /// the ReadModes member whose value is 0, index 1 the member whose value is 1, and so on.
        /// The cast back in the setter does not check that the int names a defined member, so an
        /// out-of-range index such as 99 is stored as an undefined ReadModes value and read back as
        /// 99.
        /// </summary>
        public int ReadModeIndex
        {
            get
            {
                return (int)_settings.ReadingOptions.ReadMode;
            }
            set
            {
                _settings.ReadingOptions.ReadMode = (ReadModes)value;
                OnPropertyChanged("ReadModeIndex");
            }
        }

        /// <summary>
        /// Stored exactly as given, including null or an empty string. Nothing here trims, checks
        /// length or validates characters.
        /// </summary>
        public string Prefix
        {
            get
            {
                return _settings.ReadingOptions.Prefix;
            }
            set
            {
                _settings.ReadingOptions.Prefix = value;
                OnPropertyChanged("Prefix");
            }
        }

        /// <summary>
        /// Same pass-through as Prefix, written to ReadingOptions.Postfix. The two strings are
        /// independent, and changing one does not name the other in OnPropertyChanged.
        /// </summary>
        public string Postfix
        {
            get
            {
                return _settings.ReadingOptions.Postfix;
            }
            set
            {
                _settings.ReadingOptions.Postfix = value;
                OnPropertyChanged("Postfix");
            }
        }

        /// <summary>
        /// Uses the same index-to-enum cast as ReadModeIndex, so the order of sound choices in a
        /// selector has to track the SoundModes underlying values.
        /// </summary>
        public int SoundModeIndex
        {
            get
            {
                return (int)_settings.ReadingOptions.SoundMode;
            }
            set
            {
                _settings.ReadingOptions.SoundMode = (SoundModes)value;
                OnPropertyChanged("SoundModeIndex");
            }
        }

        /// <summary>
        /// First of the linear-decoder settings. This one, the scan angle, both timeouts and the
        /// linear security level all live in DecoderParameters.Decoder1D.
        /// </summary>
        public bool EnableBidirectionalRedundancy
        {
            get
            {
                return _settings.DecoderParameters.Decoder1D.EnableBidirectionalRedundancy;
            }
            set
            {
                _settings.DecoderParameters.Decoder1D.EnableBidirectionalRedundancy = value;
                OnPropertyChanged("EnableBidirectionalRedundancy");
            }
        }

        /// <summary>
        /// Casts between int and ScanAngle the same way as the other index properties. A value with
        /// no matching ScanAngle member is stored unchanged.
        /// </summary>
        public int ScanAngleIndex
        {
            get
            {
                return (int)_settings.DecoderParameters.Decoder1D.ScanAngle;
            }
            set
            {
                _settings.DecoderParameters.Decoder1D.ScanAngle = (ScanAngle)value;
                OnPropertyChanged("ScanAngleIndex");
            }
        }

        /// <summary>
        /// Stored as a plain int with no range check here. Negative or very large values pass
        /// straight into Decoder1D, so any limit has to come from the bound control or from the
        /// settings type.
        /// </summary>
        public int TimeoutBetweenSameSymbolDecodes
        {
            get
            {
                return _settings.DecoderParameters.Decoder1D.TimeoutBetweenSameSymbolDecodes;
            }
            set
            {
                _settings.DecoderParameters.Decoder1D.TimeoutBetweenSameSymbolDecodes = value;
                OnPropertyChanged("TimeoutBetweenSameSymbolDecodes");
            }
        }

        /// <summary>
        /// Kept separately from TimeoutBetweenSameSymbolDecodes. Writing one neither alters nor
        /// names the other.
        /// </summary>
        public int TimeoutBetweenDifferentSymbolDecodes
        {
            get
            {
                return _settings.DecoderParameters.Decoder1D.TimeoutBetweenDifferentSymbolDecodes;
            }
            set
            {
                _settings.DecoderParameters.Decoder1D.TimeoutBetweenDifferentSymbolDecodes = value;
                OnPropertyChanged("TimeoutBetweenDifferentSymbolDecodes");
            }
        }

        /// <summary>
        /// Unlike the other index properties, this one is shifted by one. The getter subtracts 1
        /// from the enum's underlying value and the setter adds 1 back. For example, a stored level
        /// with underlying value 1 reads as index 0, and choosing index 2 stores the level with
        /// underlying value 3. The offsets cancel, so writing an index and reading it back gives
        /// the same number. A stored underlying value of 0 would read as -1.
        /// </summary>
        public int LinearCodeTypeSecurityLevelIndex
        {
            get
            {
                return (int)_settings.DecoderParameters.Decoder1D.LinearCodeSecurityLevel - 1;
            }
            set
            {
                _settings.DecoderParameters.Decoder1D.LinearCodeSecurityLevel = (LinearCodeTypeSecurityLevel)(value + 1);
                OnPropertyChanged("LinearCodeTypeSecurityLevelIndex");
            }
        }

        /// <summary>
        /// Start of the settings held in DecoderParameters.Decoder2D: phone-display mode, session
        /// timeout, inverse 1D mode, illumination and aiming.
        /// </summary>
        public bool EnableMobilePhoneDisplayMode
        {
            get
            {
                return _settings.DecoderParameters.Decoder2D.EnableMobilePhoneDisplayMode;
            }
            set
            {
                _settings.DecoderParameters.Decoder2D.EnableMobilePhoneDisplayMode = value;
                OnPropertyChanged("EnableMobilePhoneDisplayMode");
            }
        }

        /// <summary>
        /// A raw int handed to Decoder2D with no range check, in the same way as the 1D timeouts
        /// above.
        /// </summary>
        public int DecodeSessionTimeout
        {
            get
            {
                return _settings.DecoderParameters.Decoder2D.DecodeSessionTimeout;
            }
            set
            {
                _settings.DecoderParameters.Decoder2D.DecodeSessionTimeout = value;
                OnPropertyChanged("DecodeSessionTimeout");
            }
        }

        /// <summary>
        /// Despite the 1D in its name, the mode is stored under Decoder2D as Inverse1DMode. It is
        /// cast as int like the other index properties, with no offset.
        /// </summary>
        public int Inverse1DIndex
        {
            get
            {
                return (int)_settings.DecoderParameters.Decoder2D.Inverse1DMode;
            }
            set
            {
                _settings.DecoderParameters.Decoder2D.Inverse1DMode = (Inverse1DModes)value;
                OnPropertyChanged("Inverse1DIndex");
            }
        }

        /// <summary>
        /// Stored directly on DecoderParameters rather than inside Decoder1D or Decoder2D. The enum
        /// type is spelled TransmitCodeIDCharacters, with a capital D, unlike the property name.
        /// </summary>
        public int TransmitCodeIdCharacterIndex
        {
            get
            {
                return (int)_settings.DecoderParameters.TransmitCodeIdCharacter;
            }
            set
            {
                _settings.DecoderParameters.TransmitCodeIdCharacter = (TransmitCodeIDCharacters)value;
                OnPropertyChanged("TransmitCodeIdCharacterIndex");
            }
        }

        /// <summary>
        /// A raw int passed to IlluminationPowerLevel. It is not a cast enum, and no range is
        /// enforced here.
        /// </summary>
        public int IlluminationLevel
        {
            get
            {
                return _settings.DecoderParameters.Decoder2D.IlluminationPowerLevel;
            }
            set
            {
                _settings.DecoderParameters.Decoder2D.IlluminationPowerLevel = value;
                OnPropertyChanged("IlluminationLevel");
            }
        }

        /// <summary>
        /// Independent of IlluminationLevel. Turning illumination off leaves the stored power level
        /// as it was, so the level is still there when illumination is switched back on.
        /// </summary>
        public bool EnableDecodingIllumination
        {
            get
            {
                return _settings.DecoderParameters.Decoder2D.EnableDecodingIllumination;
            }
            set
            {
                _settings.DecoderParameters.Decoder2D.EnableDecodingIllumination = value;
                OnPropertyChanged("EnableDecodingIllumination");
            }
        }

        /// <summary>
        /// Another independent Decoder2D flag. Its setter names only itself in OnPropertyChanged.
        /// </summary>
        public bool EnableDecodeAimingPattern
        {
            get
            {
                return _settings.DecoderParameters.Decoder2D.EnableDecodeAimingPattern;
            }
            set
            {
                _settings.DecoderParameters.Decoder2D.EnableDecodeAimingPattern = value;
                OnPropertyChanged("EnableDecodeAimingPattern");
            }
        }

        /// <summary>
        /// Start of the per-symbology on/off flags in EnabledSymbologies. Each property below pairs
        /// one flag with a call to OnPropertyChanged under its own name, and DisableAllBarcode sets
        /// every one of them to false.
        /// </summary>
        public bool UPCA
        {
            get
            {
                return _settings.EnabledSymbologies.UPCA;
            }
            set
            {
                _settings.EnabledSymbologies.UPCA = value;
                OnPropertyChanged("UPCA");
            }
        }

        public bool UPCE
        {
            get
            {
                return _settings.EnabledSymbologies.UPCE;
            }
            set
            {
                _settings.EnabledSymbologies.UPCE = value;
                OnPropertyChanged("UPCE");
            }
        }

        /// <summary>
        /// UPCE1 is a separate flag from UPCE. Clearing one leaves the other as it was, and both
        /// are cleared individually by DisableAllBarcode.
        /// </summary>
        public bool UPCE1
        {
            get
            {
                return _settings.EnabledSymbologies.UPCE1;
            }
            set
            {
                _settings.EnabledSymbologies.UPCE1 = value;
                OnPropertyChanged("UPCE1");
            }
        }

        public bool EAN8
        {
            get
            {
                return _settings.EnabledSymbologies.EAN8;
            }
            set
            {
                _settings.EnabledSymbologies.EAN8 = value;
                OnPropertyChanged("EAN8");
            }
        }

        public bool EAN13
        {
            get
            {
                return _settings.EnabledSymbologies.EAN13;
            }
            set
            {
                _settings.EnabledSymbologies.EAN13 = value;
                OnPropertyChanged("EAN13");
            }
        }

        /// <summary>
        /// This on/off flag is separate from the Code 128 options under SymbologySettings.Code128
        /// further down. Turning it off does not reset those options.
        /// </summary>
        public bool Code128
        {
            get
            {
                return _settings.EnabledSymbologies.Code128;
            }
            set
            {
                _settings.EnabledSymbologies.Code128 = value;
                OnPropertyChanged("Code128");
            }
        }

        public bool Code39
        {
            get
            {
                return _settings.EnabledSymbologies.Code39;
            }
            set
            {
                _settings.EnabledSymbologies.Code39 = value;
                OnPropertyChanged("Code39");
            }
        }

        public bool Code93
        {
            get
            {
                return _settings.EnabledSymbologies.Code93;
            }
            set
            {
                _settings.EnabledSymbologies.Code93 = value;
                OnPropertyChanged("Code93");
            }
        }

        public bool Code11
        {
            get
            {
                return _settings.EnabledSymbologies.Code11;
            }
            set
            {
                _settings.EnabledSymbologies.Code11 = value;
                OnPropertyChanged("Code11");
            }
        }

        /// <summary>
        /// Stores into the abbreviated I2O5 flag. OnPropertyChanged still receives the full
        /// view-model name Interleaved2Of5.
        /// </summary>
        public bool Interleaved2Of5
        {
            get
            {
                return _settings.EnabledSymbologies.I2O5;
            }
            set
            {
                _settings.EnabledSymbologies.I2O5 = value;
                OnPropertyChanged("Interleaved2Of5");
            }
        }

        /// <summary>
        /// Stores into D2O5. The notification uses the name Discrete2Of5.
        /// </summary>
        public bool Discrete2Of5
        {
            get
            {
                return _settings.EnabledSymbologies.D2O5;
            }
            set
            {
                _settings.EnabledSymbologies.D2O5 = value;
                OnPropertyChanged("Discrete2Of5");
            }
        }

        public bool Chinese2Of5
        {
            get
            {
                return _settings.EnabledSymbologies.Chinese2Of5;
            }
            set
            {
                _settings.EnabledSymbologies.Chinese2Of5 = value;
                OnPropertyChanged("Chinese2Of5");
            }
        }

        public bool Korean3Of5
        {
            get
            {
                return _settings.EnabledSymbologies.Korean3Of5;
            }
            set
            {
                _settings.EnabledSymbologies.Korean3Of5 = value;
                OnPropertyChanged("Korean3Of5");
            }
        }

        public bool Matrix2Of5
        {
            get
            {
                return _settings.EnabledSymbologies.Matrix2Of5;
            }
            set
            {
                _settings.EnabledSymbologies.Matrix2Of5 = value;
                OnPropertyChanged("Matrix2Of5");
            }
        }

        public bool Codabar
        {
            get
            {
                return _settings.EnabledSymbologies.Codabar;
            }
            set
            {
                _settings.EnabledSymbologies.Codabar = value;
                OnPropertyChanged("Codabar");
            }
        }

        public bool MSI
        {
            get
            {
                return _settings.EnabledSymbologies.MSI;
            }
            set
            {
                _settings.EnabledSymbologies.MSI = value;
                OnPropertyChanged("MSI");
            }
        }

        /// <summary>
        /// CompositeCC, CompositeCC_AB and CompositeCC_TLC are three separate flags. Setting one
        /// does not touch or name the others.
        /// </summary>
        public bool CompositeCC
        {
            get
            {
                return _settings.EnabledSymbologies.CompositeCC;
            }
            set
            {
                _settings.EnabledSymbologies.CompositeCC = value;
                OnPropertyChanged("CompositeCC");
            }
        }

        public bool CompositeCC_AB
        {
            get
            {
                return _settings.EnabledSymbologies.CompositeCC_AB;
            }
            set
            {
                _settings.EnabledSymbologies.CompositeCC_AB = value;
                OnPropertyChanged("CompositeCC_AB");
            }
        }

        /// <summary>
        /// The view-model name CompositeCC_TLC maps onto the differently named CompositeTLC39 flag,
        /// so a search of the settings type for CompositeCC_TLC finds nothing.
        /// </summary>
        public bool CompositeCC_TLC
        {
            get
            {
                return _settings.EnabledSymbologies.CompositeTLC39;
            }
            set
            {
                _settings.EnabledSymbologies.CompositeTLC39 = value;
                OnPropertyChanged("CompositeCC_TLC");
            }
        }

        /// <summary>
        /// USPostnet and USPlanet are separate on/off flags. The single check-digit option stored
        /// under SymbologySettings.USPostal further down is not tied to either one in this class.
        /// </summary>
        public bool USPostnet
        {
            get
            {
                return _settings.EnabledSymbologies.USPostnet;
            }
            set
            {
                _settings.EnabledSymbologies.USPostnet = value;
                OnPropertyChanged("USPostnet");
            }
        }

        public bool USPlanet
        {
            get
            {
                return _settings.EnabledSymbologies.USPlanet;
            }
            set
            {
                _settings.EnabledSymbologies.USPlanet = value;
                OnPropertyChanged("USPlanet");
            }
        }

        public bool UKPostal
        {
            get
            {
                return _settings.EnabledSymbologies.UKPostal;
            }
            set
            {
                _settings.EnabledSymbologies.UKPostal = value;
                OnPropertyChanged("UKPostal");
            }
        }

        public bool JapanPostal
        {
            get
            {
                return _settings.EnabledSymbologies.JapanPostal;
            }
            set
            {
                _settings.EnabledSymbologies.JapanPostal = value;
                OnPropertyChanged("JapanPostal");
            }
        }

        public bool AustraliaPost
        {
            get
            {
                return _settings.EnabledSymbologies.AustraliaPost;
            }
            set
            {
                _settings.EnabledSymbologies.AustraliaPost = value;
                OnPropertyChanged("AustraliaPost");
            }
        }

        public bool NetherlandsKIXCode
        {
            get
            {
                return _settings.EnabledSymbologies.NetherlandsKIXCode;
            }
            set
            {
                _settings.EnabledSymbologies.NetherlandsKIXCode = value;
                OnPropertyChanged("NetherlandsKIXCode");
            }
        }

        /// <summary>
        /// A single flag despite the long name. It maps onto the member with the same name in
        /// EnabledSymbologies.
        /// </summary>
        public bool USPS4CBOneCodeIntelligentMail
        {
            get
            {
                return _settings.EnabledSymbologies.USPS4CBOneCodeIntelligentMail;
            }
            set
            {
                _settings.EnabledSymbologies.USPS4CBOneCodeIntelligentMail = value;
                OnPropertyChanged("USPS4CBOneCodeIntelligentMail");
            }
        }

        public bool UPUFICSPostal
        {
            get
            {
                return _settings.EnabledSymbologies.UPUFICSPostal;
            }
            set
            {
                _settings.EnabledSymbologies.UPUFICSPostal = value;
                OnPropertyChanged("UPUFICSPostal");
            }
        }

        public bool DataMatrix
        {
            get
            {
                return _settings.EnabledSymbologies.DataMatrix;
            }
            set
            {
                _settings.EnabledSymbologies.DataMatrix = value;
                OnPropertyChanged("DataMatrix");
            }
        }

        public bool Maxicode
        {
            get
            {
                return _settings.EnabledSymbologies.Maxicode;
            }
            set
            {
                _settings.EnabledSymbologies.Maxicode = value;
                OnPropertyChanged("Maxicode");
            }
        }

        /// <summary>
        /// The three GS1 DataBar variants are independent flags. The limited variant's security
        /// level is stored separately under SymbologySettings.GS1DataBar.
        /// </summary>
        public bool GS1DataBar14
        {
            get
            {
                return _settings.EnabledSymbologies.GS1DataBar14;
            }
            set
            {
                _settings.EnabledSymbologies.GS1DataBar14 = value;
                OnPropertyChanged("GS1DataBar14");
            }
        }

        public bool GS1DataBarLimited
        {
            get
            {
                return _settings.EnabledSymbologies.GS1DataBarLimited;
            }
            set
            {
                _settings.EnabledSymbologies.GS1DataBarLimited = value;
                OnPropertyChanged("GS1DataBarLimited");
            }
        }

        public bool GS1DataBarExpanded
        {
            get
            {
                return _settings.EnabledSymbologies.GS1DataBarExpanded;
            }
            set
            {
                _settings.EnabledSymbologies.GS1DataBarExpanded = value;
                OnPropertyChanged("GS1DataBarExpanded");
            }
        }

        /// <summary>
        /// PDF417 and MicroPDF417 are separate flags. The only Micro PDF417 option exposed here is
        /// its Code 128 emulation index at the end of the class.
        /// </summary>
        public bool PDF417
        {
            get
            {
                return _settings.EnabledSymbologies.PDF417;
            }
            set
            {
                _settings.EnabledSymbologies.PDF417 = value;
                OnPropertyChanged("PDF417");
            }
        }

        public bool MicroPDF417
        {
            get
            {
                return _settings.EnabledSymbologies.MicroPDF417;
            }
            set
            {
                _settings.EnabledSymbologies.MicroPDF417 = value;
                OnPropertyChanged("MicroPDF417");
            }
        }

        public bool QRCode
        {
            get
            {
                return _settings.EnabledSymbologies.QRCode;
            }
            set
            {
                _settings.EnabledSymbologies.QRCode = value;
                OnPropertyChanged("QRCode");
            }
        }

        public bool MicroQRCode
        {
            get
            {
                return _settings.EnabledSymbologies.MicroQRCode;
            }
            set
            {
                _settings.EnabledSymbologies.MicroQRCode = value;
                OnPropertyChanged("MicroQRCode");
            }
        }

        public bool Aztec
        {
            get
            {
                return _settings.EnabledSymbologies.Aztec;
            }
            set
            {
                _settings.EnabledSymbologies.Aztec = value;
                OnPropertyChanged("Aztec");
            }
        }

        /// <summary>
        /// Last of the 38 on/off flags covered by DisableAllBarcode.
        /// </summary>
        public bool HanXin
        {
            get
            {
                return _settings.EnabledSymbologies.HanXin;
            }
            set
            {
                _settings.EnabledSymbologies.HanXin = value;
                OnPropertyChanged("HanXin");
            }
        }
        #endregion Common Profile Settings

        #region UPC/EAN Shared
        /// <summary>
        /// Start of the options shared by UPC and EAN, all held in
        /// SymbologySettings.UPCEANSharedSettings.
        /// </summary>
        public bool UCCCouponExtendedCode
        {
            get
            {
                return _settings.SymbologySettings.UPCEANSharedSettings.UCCCouponExtendedCode;
            }
            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.UCCCouponExtendedCode = value;
                OnPropertyChanged("UCCCouponExtendedCode");
            }
        }

        public bool EnableGS1_128EmulationMode
        {
            get
            {
                return _settings.SymbologySettings.UPCEANSharedSettings.EnableGS1_128EmulationMode;
            }
            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.EnableGS1_128EmulationMode = value;
                OnPropertyChanged("EnableGS1_128EmulationMode");
            }
        }

        /// <summary>
        /// The three read-only ...Enabled properties below derive from this mode. That is why its
        /// setter names them as well as itself.
        /// </summary>
        public int SupplementalModeIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPCEANSharedSettings.SupplementalMode;
            }

            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.SupplementalMode = (SupplementalMode)value;
                OnPropertyChanged("SupplementalModeIndex");
                // These extra OnPropertyChanged calls follow the write, so anything that re-reads
                // the derived properties sees the new mode. Without them, the enabled state would
                // keep reflecting the previous mode until something else re-read it.
                OnPropertyChanged("UserProgrammableSupplemental1Enabled");
                OnPropertyChanged("UserProgrammableSupplemental2Enabled");
                OnPropertyChanged("UPCEANSupplementalRedundancyEnabled");
            }
        }

        /// <summary>
        /// Computed on every read from SupplementalMode. It is true for four modes:
        /// SupplementalUserProgrammable1, SmartSupplementalUserProgrammable1 and both 1-and-2
        /// modes; every other mode gives false. It has no setter and is named in OnPropertyChanged
        /// only by the SupplementalModeIndex setter.
        /// </summary>
        public bool UserProgrammableSupplemental1Enabled
        {
            get
            {
                SupplementalMode mode = _settings.SymbologySettings.UPCEANSharedSettings.SupplementalMode;
                if (mode == SupplementalMode.SupplementalUserProgrammable1 || mode == SupplementalMode.SmartSupplementalUserProgrammable1 ||
                    mode == SupplementalMode.SupplementalUserProgrammable1And2 || mode == SupplementalMode.SmartSupplementalPlusUserProgrammable1And2)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The value is kept even while UserProgrammableSupplemental1Enabled is false. Changing the
        /// mode neither clears nor validates it.
        /// </summary>
        public int UserProgrammableSupplemental1
        {
            get
            {
                return _settings.SymbologySettings.UPCEANSharedSettings.UserProgrammableSupplemental1;
            }

            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.UserProgrammableSupplemental1 = value;
                OnPropertyChanged("UserProgrammableSupplemental1");
            }
        }

        /// <summary>
        /// True only for the two 1-and-2 modes, which are a subset of the four that enable
        /// supplemental 1. So whenever this is true, UserProgrammableSupplemental1Enabled is true
        /// too. For example, SmartSupplementalPlusUserProgrammable1And2 enables both, while
        /// SmartSupplementalUserProgrammable1 enables only the first.
        /// </summary>
        public bool UserProgrammableSupplemental2Enabled
        {
            get
            {
                SupplementalMode mode = _settings.SymbologySettings.UPCEANSharedSettings.SupplementalMode;
                if (mode == SupplementalMode.SupplementalUserProgrammable1And2 || mode == SupplementalMode.SmartSupplementalPlusUserProgrammable1And2)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Stored regardless of UserProgrammableSupplemental2Enabled. Writes are not blocked when
        /// that flag is false.
        /// </summary>
        public int UserProgrammableSupplemental2
        {
            get
            {
                return _settings.SymbologySettings.UPCEANSharedSettings.UserProgrammableSupplemental2;
            }

            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.UserProgrammableSupplemental2 = value;
                OnPropertyChanged("UserProgrammableSupplemental2");
            }
        }

        /// <summary>
        /// True in exactly one mode, AutodiscriminateUPCEANSupplementals. Every other mode,
        /// including the user-programmable ones, gives false.
        /// </summary>
        public bool UPCEANSupplementalRedundancyEnabled
        {
            get
            {
                return _settings.SymbologySettings.UPCEANSharedSettings.SupplementalMode == SupplementalMode.AutodiscriminateUPCEANSupplementals;
            }
        }

        /// <summary>
        /// Stored whatever the mode. The Enabled property above only reports when this value
        /// applies, and the setter does not check it.
        /// </summary>
        public int UPCEANSupplementalRedundancy
        {
            get
            {
                return _settings.SymbologySettings.UPCEANSharedSettings.UPCEANSupplementalRedundancy;
            }

            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.UPCEANSupplementalRedundancy = value;
                OnPropertyChanged("UPCEANSupplementalRedundancy");
            }
        }

        /// <summary>
        /// A plain enum index with no offset, like most index properties here. It is not tied to
        /// SupplementalMode and is not named by that setter.
        /// </summary>
        public int UPCEANSupplementalAimIdFormatIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPCEANSharedSettings.SupplementalAimIdFormat;
            }
            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.SupplementalAimIdFormat = (SupplementalAimIDFormat)value;
                OnPropertyChanged("UPCEANSupplementalAimIdFormatIndex");
            }
        }

        /// <summary>
        /// Coupon report mode as an enum index. It is independent of the UCCCouponExtendedCode flag
        /// above, and neither setter touches the other.
        /// </summary>
        public int UPCEANCouponReportIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPCEANSharedSettings.CouponReport;
            }
            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.CouponReport = (CouponReport)value;
                OnPropertyChanged("UPCEANCouponReportIndex");
            }
        }

        /// <summary>
        /// Uses the shared SecurityLevel enum with no offset. Unlike
        /// LinearCodeTypeSecurityLevelIndex, index 0 here is the enum's zero value.
        /// </summary>
        public int UPCEANSecurityLevelIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPCEANSharedSettings.SecurityLevel;
            }
            set
            {
                _settings.SymbologySettings.UPCEANSharedSettings.SecurityLevel = (SecurityLevel)value;
                OnPropertyChanged("UPCEANSecurityLevelIndex");
            }
        }
        #endregion UPC/EAN Shared

        #region UPC Settings
        /// <summary>
        /// UPC-specific options held in SymbologySettings.UPC, separate from the shared UPC/EAN
        /// block above.
        /// </summary>
        public bool UPCReducedQuietZone
        {
            get
            {
                return _settings.SymbologySettings.UPC.ReducedQuietZone;
            }
            set
            {
                _settings.SymbologySettings.UPC.ReducedQuietZone = value;
                OnPropertyChanged("UPCReducedQuietZone");
            }
        }

        /// <summary>
        /// One transmit-check-digit flag per UPC variant: A, E and E1. Setting one leaves the other
        /// two unchanged, and only its own name goes to OnPropertyChanged.
        /// </summary>
        public bool UPCTransmitUPCACheckDigit
        {
            get
            {
                return _settings.SymbologySettings.UPC.TransmitUPCACheckDigit;
            }
            set
            {
                _settings.SymbologySettings.UPC.TransmitUPCACheckDigit = value;
                OnPropertyChanged("UPCTransmitUPCACheckDigit");
            }
        }

        public bool UPCTransmitUPCECheckDigit
        {
            get
            {
                return _settings.SymbologySettings.UPC.TransmitUPCECheckDigit;
            }
            set
            {
                _settings.SymbologySettings.UPC.TransmitUPCECheckDigit = value;
                OnPropertyChanged("UPCTransmitUPCECheckDigit");
            }
        }

        public bool UPCTransmitUPCE1CheckDigit
        {
            get
            {
                return _settings.SymbologySettings.UPC.TransmitUPCE1CheckDigit;
            }
            set
            {
                _settings.SymbologySettings.UPC.TransmitUPCE1CheckDigit = value;
                OnPropertyChanged("UPCTransmitUPCE1CheckDigit");
            }
        }

        /// <summary>
        /// The three preamble indexes all cast to the same Preamble enum, so the same ordered list
        /// of choices fits each of them. Each is stored separately, per variant.
        /// </summary>
        public int UPCAPreambleIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPC.UPCA_Preamble;
            }
            set
            {
                _settings.SymbologySettings.UPC.UPCA_Preamble = (Preamble)value;
                OnPropertyChanged("UPCAPreambleIndex");
            }
        }

        public int UPCEPreambleIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPC.UPCE_Preamble;
            }
            set
            {
                _settings.SymbologySettings.UPC.UPCE_Preamble = (Preamble)value;
                OnPropertyChanged("UPCEPreambleIndex");
            }
        }

        public int UPCE1PreambleIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPC.UPCE1_Preamble;
            }
            set
            {
                _settings.SymbologySettings.UPC.UPCE1_Preamble = (Preamble)value;
                OnPropertyChanged("UPCE1PreambleIndex");
            }
        }

        /// <summary>
        /// ConvertUPCEToUPCA and ConvertUPCE1ToUPCA are independent flags. Neither depends on
        /// whether UPCE or UPCE1 is turned on in EnabledSymbologies.
        /// </summary>
        public bool ConvertUPCEToUPCA
        {
            get
            {
                return _settings.SymbologySettings.UPC.ConvertUPCEToUPCA;
            }
            set
            {
                _settings.SymbologySettings.UPC.ConvertUPCEToUPCA = value;
                OnPropertyChanged("ConvertUPCEToUPCA");
            }
        }

        public bool ConvertUPCE1ToUPCA
        {
            get
            {
                return _settings.SymbologySettings.UPC.ConvertUPCE1ToUPCA;
            }
            set
            {
                _settings.SymbologySettings.UPC.ConvertUPCE1ToUPCA = value;
                OnPropertyChanged("ConvertUPCE1ToUPCA");
            }
        }

        /// <summary>
        /// CompositeMode is stored under UPC, although the composite on/off flags live in
        /// EnabledSymbologies. No offset is applied to the index.
        /// </summary>
        public int UPCCompositeModeIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.UPC.CompositeMode;
            }
            set
            {
                _settings.SymbologySettings.UPC.CompositeMode = (CompositeMode)value;
                OnPropertyChanged("UPCCompositeModeIndex");
            }
        }
        #endregion UPC Settings

        #region EAN_Settings
        /// <summary>
        /// EAN options held in SymbologySettings.EAN. The stored member is spelled
        /// EnableEan8Extend, while the view-model name and its notification use EAN8.
        /// </summary>
        public bool EnableEAN8Extend
        {
            get
            {
                return _settings.SymbologySettings.EAN.EnableEan8Extend;
            }
            set
            {
                _settings.SymbologySettings.EAN.EnableEan8Extend = value;
                OnPropertyChanged("EnableEAN8Extend");
            }
        }

        public bool ISSN_EAN
        {
            get
            {
                return _settings.SymbologySettings.EAN.ISSN_EAN;
            }
            set
            {
                _settings.SymbologySettings.EAN.ISSN_EAN = value;
                OnPropertyChanged("ISSN_EAN");
            }
        }

        /// <summary>
        /// Independent of BooklandISBNIndex. Turning Bookland off keeps the chosen ISBN format.
        /// </summary>
        public bool BooklandEAN
        {
            get
            {
                return _settings.SymbologySettings.EAN.BooklandEAN;
            }
            set
            {
                _settings.SymbologySettings.EAN.BooklandEAN = value;
                OnPropertyChanged("BooklandEAN");
            }
        }

        /// <summary>
        /// Bookland format as an index into the Bookland enum. It is stored whether or not
        /// BooklandEAN is on, because nothing here links the two.
        /// </summary>
        public int BooklandISBNIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.EAN.BooklandISBNFormat;
            }
            set
            {
                _settings.SymbologySettings.EAN.BooklandISBNFormat = (Bookland)value;
                OnPropertyChanged("BooklandISBNIndex");
            }
        }
        #endregion EAN_Settings

        #region MPQ126
        /// <summary>
        /// Code 128 options held in SymbologySettings.Code128. They are separate from the Code128
        /// on/off flag in EnabledSymbologies.
        /// </summary>
        public bool EnableGS1_128
        {
            get
            {
                return _settings.SymbologySettings.Code128.EnableGS1_128;
            }
            set
            {
                _settings.SymbologySettings.Code128.EnableGS1_128 = value;
                OnPropertyChanged("EnableGS1_128");
            }
        }

        public bool EnableISBT128
        {
            get
            {
                return _settings.SymbologySettings.Code128.EnableISBT128;
            }
            set
            {
                _settings.SymbologySettings.Code128.EnableISBT128 = value;
                OnPropertyChanged("EnableISBT128");
            }
        }

        /// <summary>
        /// Maps onto the stored member spelled EnableReducedQuiteZone. The view-model name and its
        /// notification use the spelling QuietZone.
        /// </summary>
        public bool EnableCode128ReducedQuietZone
        {
            get
            {
                return _settings.SymbologySettings.Code128.EnableReducedQuiteZone;
            }
            set
            {
                _settings.SymbologySettings.Code128.EnableReducedQuiteZone = value;
                OnPropertyChanged("EnableCode128ReducedQuietZone");
            }
        }

        /// <summary>
        /// Independent of EnableISBT128. Either flag can be stored true while the other is false.
        /// </summary>
        public bool Code128CheckISBTTable
        {
            get
            {
                return _settings.SymbologySettings.Code128.CheckISBTTable;
            }
            set
            {
                _settings.SymbologySettings.Code128.CheckISBTTable = value;
                OnPropertyChanged("Code128CheckISBTTable");
            }
        }

        public bool IgnoreCode128FNC4
        {
            get
            {
                return _settings.SymbologySettings.Code128.IgnoreFNC4;
            }
            set
            {
                _settings.SymbologySettings.Code128.IgnoreFNC4 = value;
                OnPropertyChanged("IgnoreCode128FNC4");
            }
        }

        /// <summary>
        /// LowerLimit and UpperLimit map onto Length1 and Length2. The two are written
        /// independently and nothing here orders them, so a lower limit of 20 with an upper limit
        /// of 10 is stored as given.
        /// </summary>
        public int Code128LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Code128.Length1;
            }
            set
            {
                _settings.SymbologySettings.Code128.Length1 = value;
                OnPropertyChanged("Code128LowerLimit");
            }
        }

        public int Code128UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Code128.Length2;
            }
            set
            {
                _settings.SymbologySettings.Code128.Length2 = value;
                OnPropertyChanged("Code128UpperLimit");
            }
        }

        public int Code128ISBTConcatenationIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.Code128.ISBTConcatenation;
            }
            // Also names Code128ISBTConcatenationRedundancyEnabled, because that getter is derived
            // from ISBTConcatenation and would otherwise not be re-read after a mode change.
            set
            {
                _settings.SymbologySettings.Code128.ISBTConcatenation = (ISBTConcatenation)value;
                OnPropertyChanged("Code128ISBTConcatenationIndex");
                OnPropertyChanged("Code128ISBTConcatenationRedundancyEnabled");
            }
        }

        /// <summary>
        /// True only when ISBTConcatenation is Autodiscriminate. It is read-only and computed on
        /// each read.
        /// </summary>
        public bool Code128ISBTConcatenationRedundancyEnabled
        {
            get
            {
                return _settings.SymbologySettings.Code128.ISBTConcatenation == ISBTConcatenation.Autodiscriminate;
            }
        }

        /// <summary>
        /// Kept while concatenation is in another mode. Changing the mode neither clears nor checks
        /// this value.
        /// </summary>
        public int Code128ISBTConcatenationRedundancy
        {
            get
            {
                return _settings.SymbologySettings.Code128.ISBTConcatenationRedundancy;
            }
            set
            {
                _settings.SymbologySettings.Code128.ISBTConcatenationRedundancy = value;
                OnPropertyChanged("Code128ISBTConcatenationRedundancy");
            }
        }
        #endregion MPQ126

        #region MPQ131, 134, 140
        /// <summary>
        /// Code 39 options held in SymbologySettings.Code39. The view-model name TriopticCode39
        /// maps onto EnableTrioptic39.
        /// </summary>
        public bool TriopticCode39
        {
            get
            {
                return _settings.SymbologySettings.Code39.EnableTrioptic39;
            }
            set
            {
                _settings.SymbologySettings.Code39.EnableTrioptic39 = value;
                OnPropertyChanged("TriopticCode39");
            }
        }

        public bool EnableCode39CheckDigitVerification
        {
            get
            {
                return _settings.SymbologySettings.Code39.EnableCheckDigitVerification;
            }
            set
            {
                _settings.SymbologySettings.Code39.EnableCheckDigitVerification = value;
                OnPropertyChanged("EnableCode39CheckDigitVerification");
            }
        }

        /// <summary>
        /// ConvertCode39ToCode32 and EnableCode32Prefix are separate flags. Setting the prefix does
        /// not turn conversion on, and turning conversion off leaves the prefix flag as it was.
        /// </summary>
        public bool ConvertCode39ToCode32
        {
            get
            {
                return _settings.SymbologySettings.Code39.ConvertToCode32;
            }
            set
            {
                _settings.SymbologySettings.Code39.ConvertToCode32 = value;
                OnPropertyChanged("ConvertCode39ToCode32");
            }
        }

        public bool EnableCode32Prefix
        {
            get
            {
                return _settings.SymbologySettings.Code39.EnableCode32Prefix;
            }
            set
            {
                _settings.SymbologySettings.Code39.EnableCode32Prefix = value;
                OnPropertyChanged("EnableCode32Prefix");
            }
        }

        /// <summary>
        /// Independent of EnableCode39CheckDigitVerification. This class can store transmit as true
        /// while verification is false.
        /// </summary>
        public bool TransmitCode39CheckDigit
        {
            get
            {
                return _settings.SymbologySettings.Code39.TransmitCheckDigit;
            }
            set
            {
                _settings.SymbologySettings.Code39.TransmitCheckDigit = value;
                OnPropertyChanged("TransmitCode39CheckDigit");
            }
        }

        public bool EnableCode39FullASCIIConversion
        {
            get
            {
                return _settings.SymbologySettings.Code39.EnableFullASCIIConversion;
            }
            set
            {
                _settings.SymbologySettings.Code39.EnableFullASCIIConversion = value;
                OnPropertyChanged("EnableCode39FullASCIIConversion");
            }
        }

        public bool EnableCode39ReducedQuietZone
        {
            get
            {
                return _settings.SymbologySettings.Code39.EnableReducedQuietZone;
            }
            set
            {
                _settings.SymbologySettings.Code39.EnableReducedQuietZone = value;
                OnPropertyChanged("EnableCode39ReducedQuietZone");
            }
        }

        /// <summary>
        /// Same Length1/Length2 mapping as Code 128, with no ordering enforced between the two
        /// limits.
        /// </summary>
        public int Code39LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Code39.Length1;
            }
            set
            {
                _settings.SymbologySettings.Code39.Length1 = value;
                OnPropertyChanged("Code39LowerLimit");
            }
        }

        public int Code39UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Code39.Length2;
            }
            set
            {
                _settings.SymbologySettings.Code39.Length2 = value;
                OnPropertyChanged("Code39UpperLimit");
            }
        }
        #endregion MPQ131, 134, 140

        #region MPQ138
        /// <summary>
        /// Code 93 exposes only length limits here, held in SymbologySettings.Code93.
        /// </summary>
        public int Code93LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Code93.Length1;
            }
            set
            {
                _settings.SymbologySettings.Code93.Length1 = value;
                OnPropertyChanged("Code93LowerLimit");
            }
        }

        public int Code93UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Code93.Length2;
            }
            set
            {
                _settings.SymbologySettings.Code93.Length2 = value;
                OnPropertyChanged("Code93UpperLimit");
            }
        }
        #endregion MPQ138

        #region M131
        /// <summary>
        /// Code 11 length limits. Like the others, they map onto Length1 and Length2 with no
        /// ordering check.
        /// </summary>
        public int Code11LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Code11.Length1;
            }
            set
            {
                _settings.SymbologySettings.Code11.Length1 = value;
                OnPropertyChanged("Code11LowerLimit");
            }
        }

        public int Code11UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Code11.Length2;
            }
            set
            {
                _settings.SymbologySettings.Code11.Length2 = value;
                OnPropertyChanged("Code11UpperLimit");
            }
        }

        public int Code11CheckDigitVerificationIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.Code11.CheckDigitVerification;
            }
            set
            {
                _settings.SymbologySettings.Code11.CheckDigitVerification = (Code11CheckDigitVerification)value;
                // Also names TransmitCode11CheckDigitsEnabled, since that getter derives from
                // CheckDigitVerification.
                OnPropertyChanged("Code11CheckDigitVerificationIndex");
                OnPropertyChanged("TransmitCode11CheckDigitsEnabled");
            }
        }

        /// <summary>
        /// True for every CheckDigitVerification value except Disabled. That includes any undefined
        /// value stored through the index cast, such as an index of 99.
        /// </summary>
        public bool TransmitCode11CheckDigitsEnabled
        {
            get
            {
                if (_settings.SymbologySettings.Code11.CheckDigitVerification != Code11CheckDigitVerification.Disabled)
                {
                    return true;
                }

                return false;                
            }
        }

        /// <summary>
        /// Not cleared when verification is switched to Disabled. The stored flag stays, and only
        /// TransmitCode11CheckDigitsEnabled changes.
        /// </summary>
        public bool TransmitCode11CheckDigits
        {
            get
            {
                return _settings.SymbologySettings.Code11.TransmitCheckDigits;
            }
            set
            {
                _settings.SymbologySettings.Code11.TransmitCheckDigits = value;
                OnPropertyChanged("TransmitCode11CheckDigits");
            }
        }
        #endregion M131

        #region M134
        /// <summary>
        /// Interleaved 2 of 5 options held in SymbologySettings.Interleaved2Of5, while the matching
        /// on/off flag is I2O5 in EnabledSymbologies.
        /// </summary>
        public bool TransmitI2O5CheckDigit
        {
            get
            {
                return _settings.SymbologySettings.Interleaved2Of5.TransmitCheckDigit;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.TransmitCheckDigit = value;
                OnPropertyChanged("TransmitI2O5CheckDigit");
            }
        }

        public bool ConvertI2O5ToEAN13
        {
            get
            {
                return _settings.SymbologySettings.Interleaved2Of5.ConvertToEAN13;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.ConvertToEAN13 = value;
                OnPropertyChanged("ConvertI2O5ToEAN13");
            }
        }

        public bool EnableI2O5ReducedQuietZone
        {
            get
            {
                return _settings.SymbologySettings.Interleaved2Of5.EnableReducedQuietZone;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.EnableReducedQuietZone = value;
                OnPropertyChanged("EnableI2O5ReducedQuietZone");
            }
        }

        /// <summary>
        /// Length limits for Interleaved 2 of 5, stored in Length1 and Length2 with no ordering
        /// between them.
        /// </summary>
        public int I2O5LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Interleaved2Of5.Length1;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.Length1 = value;
                OnPropertyChanged("I2O5LowerLimit");
            }
        }

        public int I2O5UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Interleaved2Of5.Length2;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.Length2 = value;
                OnPropertyChanged("I2O5UpperLimit");
            }
        }

        /// <summary>
        /// Unlike Code 11, no ...Enabled property is derived from this mode here, so the setter
        /// names only itself.
        /// </summary>
        public int I2O5CheckDigitVerificationIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.Interleaved2Of5.CheckDigitVerification;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.CheckDigitVerification = (I2O5CheckDigitVerification)value;
                OnPropertyChanged("I2O5CheckDigitVerificationIndex");
            }
        }

        /// <summary>
        /// Uses its own I2O5SecurityLevel enum, separate from the shared UPC/EAN SecurityLevel. No
        /// offset is applied.
        /// </summary>
        public int I2O5SecurityLevelIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.Interleaved2Of5.SecurityLevel;
            }
            set
            {
                _settings.SymbologySettings.Interleaved2Of5.SecurityLevel = (I2O5SecurityLevel)value;
                OnPropertyChanged("I2O5SecurityLevelIndex");
            }
        }

        /// <summary>
        /// Discrete 2 of 5 exposes only length limits, held in SymbologySettings.Discrete2Of5.
        /// </summary>
        public int D2O5LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Discrete2Of5.Length1;
            }
            set
            {
                _settings.SymbologySettings.Discrete2Of5.Length1 = value;
                OnPropertyChanged("D2O5LowerLimit");
            }
        }

        public int D2O5UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Discrete2Of5.Length2;
            }
            set
            {
                _settings.SymbologySettings.Discrete2Of5.Length2 = value;
                OnPropertyChanged("D2O5UpperLimit");
            }
        }
        #endregion M134

        #region M135
        /// <summary>
        /// CLSI and NOTIS editing are stored in separate flags, and neither setter touches the
        /// other, so both can be true at once.
        /// </summary>
        public bool CodabarEnableCLSIEditing
        {
            get
            {
                return _settings.SymbologySettings.Codabar.CLSIEditing;
            }
            set
            {
                _settings.SymbologySettings.Codabar.CLSIEditing = value;
                OnPropertyChanged("CodabarEnableCLSIEditing");
            }
        }

        /// <summary>
        /// The view-model name reads CodabarEnabledNOTISEditing, while the stored member is
        /// NOTISEditing.
        /// </summary>
        public bool CodabarEnabledNOTISEditing
        {
            get
            {
                return _settings.SymbologySettings.Codabar.NOTISEditing;
            }
            set
            {
                _settings.SymbologySettings.Codabar.NOTISEditing = value;
                OnPropertyChanged("CodabarEnabledNOTISEditing");
            }
        }

        /// <summary>
        /// Codabar length limits, mapped onto Length1 and Length2 without any ordering check.
        /// </summary>
        public int CodabarLowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Codabar.Length1;
            }
            set
            {
                _settings.SymbologySettings.Codabar.Length1 = value;
                OnPropertyChanged("CodabarLowerLimit");
            }
        }

        public int CodabarUpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Codabar.Length2;
            }
            set
            {
                _settings.SymbologySettings.Codabar.Length2 = value;
                OnPropertyChanged("CodabarUpperLimit");
            }
        }
        #endregion M135

        #region MSI
        /// <summary>
        /// TransmitMSICheckDigits does not depend on MSICheckDigitsIndex, and no Enabled state is
        /// derived for it in this class.
        /// </summary>
        public bool TransmitMSICheckDigits
        {
            get
            {
                return _settings.SymbologySettings.MSI.TransmitCheckDigits;
            }
            set
            {
                _settings.SymbologySettings.MSI.TransmitCheckDigits = value;
                OnPropertyChanged("TransmitMSICheckDigits");
            }
        }

        /// <summary>
        /// MSI length limits, mapped and unchecked in the same way as the other symbologies.
        /// </summary>
        public int MSILowerLimit
        {
            get
            {
                return _settings.SymbologySettings.MSI.Length1;
            }
            set
            {
                _settings.SymbologySettings.MSI.Length1 = value;
                OnPropertyChanged("MSILowerLimit");
            }
        }

        public int MSIUpperLimit
        {
            get
            {
                return _settings.SymbologySettings.MSI.Length2;
            }
            set
            {
                _settings.SymbologySettings.MSI.Length2 = value;
                OnPropertyChanged("MSIUpperLimit");
            }
        }

        /// <summary>
        /// The number of check digits and the check-digit algorithm are two separate enum indexes.
        /// Each cast is unchecked, and changing one does not name the other.
        /// </summary>
        public int MSICheckDigitsIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.MSI.CheckDigits;
            }
            set
            {
                _settings.SymbologySettings.MSI.CheckDigits = (MSICheckDigits)value;
                OnPropertyChanged("MSICheckDigitsIndex");
            }
        }

        public int MSICheckDigitAlgorithmIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.MSI.CheckDigitAlgorithm;
            }
            set
            {
                _settings.SymbologySettings.MSI.CheckDigitAlgorithm = (MSICheckDigitAlgorithm)value;
                OnPropertyChanged("MSICheckDigitAlgorithmIndex");
            }
        }
        #endregion MSI

        #region M137
        /// <summary>
        /// Matrix 2 of 5 options. Redundancy, check digit and transmit are three independent flags,
        /// so transmit can be stored true while the check digit is off.
        /// </summary>
        public bool EnableMatrix2Of5Redundancy
        {
            get
            {
                return _settings.SymbologySettings.Matrix2Of5.EnableRedundancy;
            }
            set
            {
                _settings.SymbologySettings.Matrix2Of5.EnableRedundancy = value;
                OnPropertyChanged("EnableMatrix2Of5Redundancy");
            }
        }

        public bool EnableMatrix2Of5CheckDigit
        {
            get
            {
                return _settings.SymbologySettings.Matrix2Of5.EnableCheckDigit;
            }
            set
            {
                _settings.SymbologySettings.Matrix2Of5.EnableCheckDigit = value;
                OnPropertyChanged("EnableMatrix2Of5CheckDigit");
            }
        }

        public bool TransmitMatrix2Of5CheckDigit
        {
            get
            {
                return _settings.SymbologySettings.Matrix2Of5.TransmitCheckDigit;
            }
            set
            {
                _settings.SymbologySettings.Matrix2Of5.TransmitCheckDigit = value;
                OnPropertyChanged("TransmitMatrix2Of5CheckDigit");
            }
        }

        /// <summary>
        /// Matrix 2 of 5 length limits in Length1 and Length2, with no ordering enforced.
        /// </summary>
        public int Matrix2Of5LowerLimit
        {
            get
            {
                return _settings.SymbologySettings.Matrix2Of5.Length1;
            }
            set
            {
                _settings.SymbologySettings.Matrix2Of5.Length1 = value;
                OnPropertyChanged("Matrix2Of5LowerLimit");
            }
        }

        public int Matrix2Of5UpperLimit
        {
            get
            {
                return _settings.SymbologySettings.Matrix2Of5.Length2;
            }
            set
            {
                _settings.SymbologySettings.Matrix2Of5.Length2 = value;
                OnPropertyChanged("Matrix2Of5UpperLimit");
            }
        }
        #endregion M137

        #region M312
        /// <summary>
        /// Stored under SymbologySettings.USPostal, apart from the USPostnet and USPlanet on/off
        /// flags.
        /// </summary>
        public bool TransmitUSPostalCheckDigit
        {
            get
            {
                return _settings.SymbologySettings.USPostal.TransmitCheckDigit;
            }
            set
            {
                _settings.SymbologySettings.USPostal.TransmitCheckDigit = value;
                OnPropertyChanged("TransmitUSPostalCheckDigit");
            }
        }
        #endregion M312

        #region M136
        /// <summary>
        /// Stored under SymbologySettings.UKPostal, apart from the UKPostal on/off flag of the same
        /// name in EnabledSymbologies.
        /// </summary>
        public bool TransmitUKPostalCheckDigit
        {
            get
            {
                return _settings.SymbologySettings.UKPostal.TransmitCheckDigit;
            }
            set
            {
                _settings.SymbologySettings.UKPostal.TransmitCheckDigit = value;
                OnPropertyChanged("TransmitUKPostalCheckDigit");
            }
        }
        #endregion M136

        #region AustraliaPost
        /// <summary>
        /// Australia Post format as an index into AustraliaPostFormat, with no offset and no range
        /// check.
        /// </summary>
        public int AustraliaPostFormatIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.AustraliaPost.PostFormat;
            }
            set
            {
                _settings.SymbologySettings.AustraliaPost.PostFormat = (AustraliaPostFormat)value;
                OnPropertyChanged("AustraliaPostFormatIndex");
            }
        }
        #endregion AustraliaPost

        #region GS1 DataBar
        /// <summary>
        /// Stored under SymbologySettings.GS1DataBar. It does not depend on which GS1 DataBar
        /// variants are turned on.
        /// </summary>
        public bool ConvertGS1DataBarToUPCEAN
        {
            get
            {
                return _settings.SymbologySettings.GS1DataBar.ConvertGS1DataBarToUPCEAN;
            }
            set
            {
                _settings.SymbologySettings.GS1DataBar.ConvertGS1DataBarToUPCEAN = value;
                OnPropertyChanged("ConvertGS1DataBarToUPCEAN");
            }
        }

        /// <summary>
        /// Returned as an int like the ...Index properties, even though its name lacks that suffix.
        /// The setter casts back to GS1DataBarLimitedSecurityLevel without an offset, so index 0 is
        /// that enum's zero value.
        /// </summary>
        public int GS1DataBarLimitedSecurityLevel
        {
            get
            {
                return (int)_settings.SymbologySettings.GS1DataBar.LimitedSecurityLevel;
            }
            set
            {
                _settings.SymbologySettings.GS1DataBar.LimitedSecurityLevel = (GS1DataBarLimitedSecurityLevel)value;
                OnPropertyChanged("GS1DataBarLimitedSecurityLevel");
            }
        }
        #endregion GS1 DataBar

        #region Micro PDF417
        /// <summary>
        /// Despite Enable in its name, this is an index into the Code128Emulation enum, not a bool.
        /// It follows the same unchecked cast in both directions as the other index properties.
        /// </summary>
        public int MicroPDF417EnableCode128EmulationIndex
        {
            get
            {
                return (int)_settings.SymbologySettings.MicroPDF417.Code128Emulation;
            }
            set
            {
                _settings.SymbologySettings.MicroPDF417.Code128Emulation = (Code128Emulation)value;
                OnPropertyChanged("MicroPDF417EnableCode128EmulationIndex");
            }
        }
        #endregion Micro PDF417
    }
}
