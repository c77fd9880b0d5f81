/*
 * Presents one scanner settings object to a bound view as flat properties. Each getter reads, and
 * each setter writes, straight into one of the object's four groups: barcode enable flags, general
 * settings, basic settings and per-symbology options. Each setter then raises a change
 * notification. Nothing is cached here, so this view model and any other holder of the same
 * settings object share one state. Some setters reshape the input first: out-of-range length
 * limits are replaced by a bound, the interval is clamped, the security level is shifted by one,
 * and integer selections are cast to enum types. The eight postal enable flags share a private
 * guard, so assigning any one of them first clears all eight, and a command turns every enable
 * flag off through the same setters so each change is announced.
 */
using System;
using System.Windows.Input;
using Cyvivia.Classes;
using Symbology_Shared.Seuic;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Holds only the settings reference and the postal guard flag. Every public property is a
    /// pass-through over the settings object, so its values change as soon as a setter runs, with
    /// no separate save step in this class.
    /// </summary>
    class SeuicScannerProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only in the constructor and never replaced. Every property below dereferences
        /// it directly, so changes land in the caller's settings object rather than in a copy held
        /// here.
        /// </summary>
        private SeuicScannerSettings _setting;

        /// <summary>
        /// The view invokes this to switch every symbology off. It has a public setter, so whatever
        /// object is assigned later is what the view runs.
        /// </summary>
        public ICommand DisableAllBarcodeCommand { get; set; }

        public SeuicScannerProfileViewModel(SeuicScannerSettings setting)
        {
            // A null argument fails here at once, because no property below checks _setting before
            // using it. The exception is thrown without a parameter name or message.
            _setting = setting ?? throw new ArgumentNullException();
            // The lambda ignores the command parameter p and always runs DisableAllBarcode. null
            // is passed as the second RelayCommand argument.
            DisableAllBarcodeCommand = new RelayCommand
                    (p => DisableAllBarcode(), null);
        }

        /// <summary>
        /// Assigns false through the public properties rather than writing the settings object
        /// directly, so each change raises its own notification and a bound view can refresh every
        /// checkbox. When the postal properties are reached, each one repeats the postal clearing
        /// before writing its own false. The guard is reset at the end of every clearing, so the
        /// repeats end with the same all-false result.
        /// </summary>
        private void DisableAllBarcode()
        {
            EnableBooklandEan = false;
            EnableCode11 = false;
            EnableCode39 = false;
            EnableCode93 = false;
            EnableCode128 = false;
            EnableEan8 = false;
            EnableEan13 = false;
            EnableGs1128 = false;
            EnableIsbt128 = false;
            EnableTriopticCode39 = false;
            EnableUpcA = false;
            EnableUpcE = false;
            EnableUpcE1 = false;
            EnableChinese2of5 = false;
            EnableCodabar = false;
            EnableCodablock = false;
            EnableCompositeCcAB = false;
            EnableCompositeCcC = false;
            EnableCompositeTlc39 = false;
            EnableDiscrete2of5 = false;
            // EnableInterleaved is backed by the settings member EnableInterleaved2of5, so
            // searches for one name will not find the other.
            EnableInterleaved = false;
            EnableEanUccComposite = false;
            EnableKorean2of5 = false;
            EnableMsi = false;
            EnableQrCode = false;
            EnableMicroQr = false;
            EnableRss = false;
            EnableDataMatrix = false;
            EnableMatrix2of5 = false;
            EnableChinaPost = false;
            EnableUpcComposite = false;
            // The eight postal setters start here. The first one clears all eight through
            // UnCheckPostalCodes, then stores false. Each of the next seven finds the guard reset,
            // clears all eight again, then writes its own false.
            EnableUsPostnet = false;
            EnableUsPlanet = false;
            EnableBritishPost = false;
            EnableJapnanesePost = false;
            EnableAustralianPost = false;
            EnableUpuFicsPostal = false;
            EnableUsps4CB = false;
            EnableNetherlandsKix = false;
            EnableMaxiCode = false;
            EnablePdf417 = false;
            EnableMicroPdf417 = false;
            EnableAztec = false;
            EnableTelepen = false;
            EnableOcr = false;
            EnableGridMatrix = false;
        }
        /// <summary>
        /// The plain enable flags from here on share one shape: the getter reads the matching
        /// member of SeuicBarcode, and the setter writes it and raises a notification. None checks
        /// or changes another flag.
        /// </summary>
        public bool EnableCode128
        {
            get { return _setting.SeuicBarcode.EnableCode128; }
            set { _setting.SeuicBarcode.EnableCode128 = value; OnPropertyChanged(nameof(EnableCode128)); }
        }

        public bool EnableDataMatrix
        {
            get { return _setting.SeuicBarcode.EnableDataMatrix; }
            set { _setting.SeuicBarcode.EnableDataMatrix = value; OnPropertyChanged(nameof(EnableDataMatrix)); }
        }
        
        public bool EnableOcr
        {
            get { return _setting.SeuicBarcode.EnableOcr; }
            set { _setting.SeuicBarcode.EnableOcr = value; OnPropertyChanged(nameof(EnableOcr));}
        }

        public bool EnableIsbt128
        {
            get { return _setting.SeuicBarcode.EnableIsbt128; }
            set { _setting.SeuicBarcode.EnableIsbt128 = value; OnPropertyChanged(nameof(EnableIsbt128)); }
        }

        public bool EnableChinaPost
        {
            get { return _setting.SeuicBarcode.EnableChinaPost; }
            set { _setting.SeuicBarcode.EnableChinaPost = value; OnPropertyChanged(nameof(EnableChinaPost)); }
        }

        public bool EnableChinese2of5
        {
            get { return _setting.SeuicBarcode.EnableChinese2of5; }
            set { _setting.SeuicBarcode.EnableChinese2of5 = value; OnPropertyChanged(nameof(EnableChinese2of5)); }
        }

        public bool EnableCodabar
        {
            get { return _setting.SeuicBarcode.EnableCodabar; }
            set { _setting.SeuicBarcode.EnableCodabar = value; OnPropertyChanged(nameof(EnableCodabar)); }
        }

        public bool EnableDiscrete2of5
        {
            get { return _setting.SeuicBarcode.EnableDiscrete2of5; }
            set { _setting.SeuicBarcode.EnableDiscrete2of5 = value; OnPropertyChanged(nameof(EnableDiscrete2of5)); }
        }

        /// <summary>
        /// The property name differs from its backing member: it reads and writes
        /// EnableInterleaved2of5 in SeuicBarcode.
        /// </summary>
        public bool EnableInterleaved
        {
            get { return _setting.SeuicBarcode.EnableInterleaved2of5; }
            set { _setting.SeuicBarcode.EnableInterleaved2of5 = value; OnPropertyChanged(nameof(EnableInterleaved)); }
        }

        public bool EnableGs1128
        {
            get { return _setting.SeuicBarcode.EnableGs1128; }
            set { _setting.SeuicBarcode.EnableGs1128 = value; OnPropertyChanged(nameof(EnableGs1128)); }
        }
        public bool EnableMatrix2of5
        {
            get { return _setting.SeuicBarcode.EnableMatrix2of5; }
            set { _setting.SeuicBarcode.EnableMatrix2of5 = value; OnPropertyChanged(nameof(EnableMatrix2of5)); }
        }

        public bool EnableMicroQr
        {
            get { return _setting.SeuicBarcode.EnableMicroQr; }
            set { _setting.SeuicBarcode.EnableMicroQr = value; OnPropertyChanged(nameof(EnableMicroQr)); }
        }

        public bool EnableMsi
        {
            get { return _setting.SeuicBarcode.EnableMsi; }
            set { _setting.SeuicBarcode.EnableMsi = value; OnPropertyChanged(nameof(EnableMsi)); }
        }

        public bool EnableQrCode
        {
            get { return _setting.SeuicBarcode.EnableQrCode; }
            set { _setting.SeuicBarcode.EnableQrCode = value; OnPropertyChanged(nameof(EnableQrCode));}
        }

        public bool EnableRss
        {
            get { return _setting.SeuicBarcode.EnableRss; }
            set { _setting.SeuicBarcode.EnableRss = value; OnPropertyChanged(nameof(EnableRss)); }
        }

        public bool EnableUpcA
        {
            get { return _setting.SeuicBarcode.EnableUpcA; }
            set { _setting.SeuicBarcode.EnableUpcA = value; OnPropertyChanged(nameof(EnableUpcA)); }
        }

        public bool EnableUpcE
        {
            get { return _setting.SeuicBarcode.EnableUpcE; }
            set { _setting.SeuicBarcode.EnableUpcE = value; OnPropertyChanged(nameof(EnableUpcE)); }
        }

        public bool EnableUpcE1
        {
            get { return _setting.SeuicBarcode.EnableUpcE1; }
            set { _setting.SeuicBarcode.EnableUpcE1 = value; OnPropertyChanged(nameof(EnableUpcE1)); }
        }

        public bool EnableEan8
        {
            get { return _setting.SeuicBarcode.EnableEan8; }
            set { _setting.SeuicBarcode.EnableEan8 = value; OnPropertyChanged(nameof(EnableEan8)); }
        }

        public bool EnableEan13
        {
            get { return _setting.SeuicBarcode.EnableEan13; }
            set { _setting.SeuicBarcode.EnableEan13 = value; OnPropertyChanged(nameof(EnableEan13)); }
        }

        public bool EnableBooklandEan
        {
            get { return _setting.SeuicBarcode.EnableBooklandEan; }
            set { _setting.SeuicBarcode.EnableBooklandEan = value; OnPropertyChanged(nameof(EnableBooklandEan)); }
        }

        public bool EnableCode39
        {
            get { return _setting.SeuicBarcode.EnableCode39; }
            set { _setting.SeuicBarcode.EnableCode39 = value; OnPropertyChanged(nameof(EnableCode39)); }
        }

        public bool EnableTriopticCode39
        {
            get { return _setting.SeuicBarcode.EnableTriopticCode39; }
            set { _setting.SeuicBarcode.EnableTriopticCode39 = value; OnPropertyChanged(nameof(EnableTriopticCode39)); }
        }

        public bool EnableCode93
        {
            get { return _setting.SeuicBarcode.EnableCode93; }
            set { _setting.SeuicBarcode.EnableCode93 = value; OnPropertyChanged(nameof(EnableCode93)); }
        }
        public bool EnableCode11
        {
            get { return _setting.SeuicBarcode.EnableCode11; }
            set { _setting.SeuicBarcode.EnableCode11 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Guard for the postal setters. It is false outside any clearing and true while
        /// UnCheckPostalCodes is running. Nested setter calls made during the clearing see true and
        /// skip their own clearing step; without it, each would call UnCheckPostalCodes again and
        /// recurse with no end.
        /// </summary>
        private bool _clickedPostalCode;

        /// <summary>
        /// Writes false to all eight postal flags through their properties, then resets the guard.
        /// It relies on the caller having set the guard to true first. That way each nested setter
        /// only writes false and notifies, instead of starting another clearing.
        /// </summary>
        private void UnCheckPostalCodes()
        {
            EnableUsPostnet = false;
            EnableUsPlanet = false;
            EnableBritishPost = false;
            EnableJapnanesePost = false;
            EnableAustralianPost = false;
            EnableUpuFicsPostal = false;
            EnableUsps4CB = false;
            EnableNetherlandsKix = false;
            // Reset last, so the guard is false again by the time control returns to the setter
            // that started the clearing. The next postal assignment from the view therefore clears
            // the group again.
            _clickedPostalCode = false;
        }

        /// <summary>
        /// Assigning this or any other postal flag first clears all eight and then stores the new
        /// value, so after any assignment through these properties at most one postal flag is true.
        /// Example: with UsPlanet true, assigning EnableUsPostnet = true sets the guard, clears
        /// UsPlanet and the other six, resets the guard, and then stores true for UsPostnet alone.
        /// </summary>
        public bool EnableUsPostnet
        {
            get { return _setting.SeuicBarcode.EnableUsPostnet; }
            set
            {
                // Skipped when the guard is already true, which happens only when this setter is
                // being called from inside UnCheckPostalCodes.
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                // Written after the clearing, so the value assigned here replaces the false that
                // UnCheckPostalCodes just wrote to this same flag. Assigning false still clears
                // the other seven postal flags.
                _setting.SeuicBarcode.EnableUsPostnet = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same clear-then-write rule as EnableUsPostnet. The guard check must stay before the
        /// write, or the clearing would overwrite the value just stored.
        /// </summary>
        public bool EnableUsPlanet
        {
            get { return _setting.SeuicBarcode.EnableUsPlanet; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                // This flag is written twice per assignment, first false during the clearing and
                // then value, so a bound view receives two notifications for it.
                _setting.SeuicBarcode.EnableUsPlanet = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same clear-then-write rule. Assigning true here leaves British Post as the only enabled
        /// postal flag.
        /// </summary>
        public bool EnableBritishPost
        {
            get { return _setting.SeuicBarcode.EnableBritishPost; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                _setting.SeuicBarcode.EnableBritishPost = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same clear-then-write rule. The property and its backing member share this spelling, and
        /// bindings must use the name exactly as written.
        /// </summary>
        public bool EnableJapnanesePost
        {
            get { return _setting.SeuicBarcode.EnableJapnanesePost; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                _setting.SeuicBarcode.EnableJapnanesePost = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same clear-then-write rule, guarded by the shared _clickedPostalCode flag.
        /// </summary>
        public bool EnableAustralianPost
        {
            get { return _setting.SeuicBarcode.EnableAustralianPost; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                _setting.SeuicBarcode.EnableAustralianPost = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same clear-then-write rule. This flag is one of the eight that UnCheckPostalCodes
        /// resets.
        /// </summary>
        public bool EnableUpuFicsPostal
        {
            get { return _setting.SeuicBarcode.EnableUpuFicsPostal; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                _setting.SeuicBarcode.EnableUpuFicsPostal = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same clear-then-write rule. Any postal flag added later must also be added to
        /// UnCheckPostalCodes and DisableAllBarcode to join the group.
        /// </summary>
        public bool EnableUsps4CB
        {
            get { return _setting.SeuicBarcode.EnableUsps4CB; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                _setting.SeuicBarcode.EnableUsps4CB = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Last of the eight postal flags, with the same clear-then-write rule as the others.
        /// </summary>
        public bool EnableNetherlandsKix
        {
            get { return _setting.SeuicBarcode.EnableNetherlandsKix; }
            set
            {
                if (!_clickedPostalCode)
                {
                    _clickedPostalCode = true;
                    UnCheckPostalCodes();
                }
                _setting.SeuicBarcode.EnableNetherlandsKix = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Plain pass-through flags resume here. Unlike the postal group, enabling one of these
        /// leaves every other flag untouched.
        /// </summary>
        public bool EnableKorean2of5
        {
            get { return _setting.SeuicBarcode.EnableKorean2of5; }
            set { _setting.SeuicBarcode.EnableKorean2of5 = value; OnPropertyChanged(); }
        }

        public bool EnableEanUccComposite
        {
            get { return _setting.SeuicBarcode.EnableEanUccComposite; }
            set { _setting.SeuicBarcode.EnableEanUccComposite = value; OnPropertyChanged(); }
        }

        public bool EnableMaxiCode
        {
            get { return _setting.SeuicBarcode.EnableMaxiCode; }
            set { _setting.SeuicBarcode.EnableMaxiCode = value; OnPropertyChanged(); }
        }

        public bool EnablePdf417
        {
            get { return _setting.SeuicBarcode.EnablePdf417; }
            set { _setting.SeuicBarcode.EnablePdf417 = value; OnPropertyChanged(nameof(EnablePdf417)); }
        }

        public bool EnableMicroPdf417
        {
            get { return _setting.SeuicBarcode.EnableMicroPdf417; }
            set { _setting.SeuicBarcode.EnableMicroPdf417 = value; OnPropertyChanged(nameof(EnableMicroPdf417)); }
        }
        public bool EnableAztec
        {
            get { return _setting.SeuicBarcode.EnableAztec; }
            set { _setting.SeuicBarcode.EnableAztec = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Codablock and the composite flags below are independent of each other. Enabling one does
        /// not enable or disable any related composite type.
        /// </summary>
        public bool EnableCodablock
        {
            get { return _setting.SeuicBarcode.EnableCodablock; }
            set { _setting.SeuicBarcode.EnableCodablock = value; OnPropertyChanged(); }
        }

        public bool EnableTelepen
        {
            get { return _setting.SeuicBarcode.EnableTelepen; }
            set { _setting.SeuicBarcode.EnableTelepen = value; OnPropertyChanged(); }
        }

        public bool EnableCompositeCcAB
        {
            get { return _setting.SeuicBarcode.EnableCompositeCcAB; }
            set { _setting.SeuicBarcode.EnableCompositeCcAB = value; OnPropertyChanged(); }
        }

        public bool EnableCompositeCcC
        {
            get { return _setting.SeuicBarcode.EnableCompositeCcC; }
            set { _setting.SeuicBarcode.EnableCompositeCcC = value; OnPropertyChanged(); }
        }

        public bool EnableCompositeTlc39
        {
            get { return _setting.SeuicBarcode.EnableCompositeTlc39; }
            set { _setting.SeuicBarcode.EnableCompositeTlc39 = value; OnPropertyChanged(); }
        }

        public bool EnableUpcComposite
        {
            get { return _setting.SeuicBarcode.EnableUpcComposite; }
            set { _setting.SeuicBarcode.EnableUpcComposite = value; OnPropertyChanged(); }
        }
        public bool EnableGridMatrix
        {
            get { return _setting.SeuicBarcode.EnableGridMatrix; }
            set { _setting.SeuicBarcode.EnableGridMatrix = value; OnPropertyChanged(); }
        }
        // Beep, Vibration
        public bool VibrateEnabled
        {
            // General settings are written straight into SeuicGeneralSettings, with no validation
            // in this class.
            get { return _setting.SeuicGeneralSettings.VibrateEnabled; }
            set { _setting.SeuicGeneralSettings.VibrateEnabled = value; OnPropertyChanged(); }
        }

        // Data Options
        public bool FilterInvisibleChar
        {
            // Both filter flags are stored exactly as given, and neither affects the other.
            get { return _setting.SeuicGeneralSettings.FilterInvisibleChar; }
            set { _setting.SeuicGeneralSettings.FilterInvisibleChar = value; OnPropertyChanged(); }
        }

        public bool FilterPreSuffBlank
        {
            get { return _setting.SeuicGeneralSettings.FilterPreSuffBlank; }
            set { _setting.SeuicGeneralSettings.FilterPreSuffBlank = value; OnPropertyChanged(); }
        }

        //[PrefixSuffix Settings
        public string Prefix
        {
            // Prefix and Suffix pass through unchanged. This class checks neither their length nor
            // their characters, and it does not reject null or empty strings.
            get { return _setting.SeuicGeneralSettings.Prefix; }
            set { _setting.SeuicGeneralSettings.Prefix = value; OnPropertyChanged(); }
        }

        public string Suffix
        {
            get { return _setting.SeuicGeneralSettings.Suffix; }
            set { _setting.SeuicGeneralSettings.Suffix = value; OnPropertyChanged();}
        }

        /// <summary>
        /// Unlike the length limits below, out-of-range input here is clamped to the nearest bound
        /// taken from GeneralSettings rather than replaced by a fixed default.
        /// </summary>
        public int Interval
        {
            get { return _setting.SeuicGeneralSettings.Interval; }
            set
            {
                // Example: a value below IntervalMin is stored as IntervalMin, and one above
                // IntervalMax is stored as IntervalMax. Values inside the range pass unchanged.
                if (value < GeneralSettings.IntervalMin)
                {
                    value = GeneralSettings.IntervalMin;
                }
                else if(value > GeneralSettings.IntervalMax)
                {
                    value = GeneralSettings.IntervalMax;
                }
                // The clamped value, not the original input, reaches the settings object. The
                // notification that follows lets a bound view reread what was actually stored.
                _setting.SeuicGeneralSettings.Interval = value;
                OnPropertyChanged();
            }
        }

        /* General Settings TAB */
        public int SecurityLevel
        {
            get
            {
                // The view sees a value one lower than the stored level. A stored 1 reads as 0,
                // and a stored 3 reads as 2.
                return _setting.SeuicBasicSettings.SecurityLevel - 1;
            }
            // Adds the offset back, so assigning 0 stores 1. The getter and setter must stay exact
            // inverses, or each round trip through the view would shift the level by one. No range
            // check is applied to either side.
            set { _setting.SeuicBasicSettings.SecurityLevel = value + 1; OnPropertyChanged(); }
        }

        public int AimerIlluminationCombo
        {
            get
            {
                // Exposes the enum to the view as its integer value. A C# cast from int to an enum
                // does not check that the number names a defined member, so the setter stores any
                // integer it is given.
                return (int)_setting.SeuicBasicSettings.AimerIlluminationCombo;
            }
            set { _setting.SeuicBasicSettings.AimerIlluminationCombo = (LightingCombos)value; OnPropertyChanged(); }
        }

        public bool ContinuousScan
        {
            // Basic scan-behaviour flags are stored unchanged, with no dependency between them.
            get { return _setting.SeuicBasicSettings.ContinuousScan; }
            set { _setting.SeuicBasicSettings.ContinuousScan = value; OnPropertyChanged();}
        }

        public bool PicklistMode
        {
            get { return _setting.SeuicBasicSettings.PicklistMode; }
            set { _setting.SeuicBasicSettings.PicklistMode = value; OnPropertyChanged();}
        }

        public bool Gs1AiSeparator
        {
            get { return _setting.SeuicBasicSettings.Gs1AiSeparator; }
            set {_setting.SeuicBasicSettings.Gs1AiSeparator = value; OnPropertyChanged();}
        }

        public bool InverseMode
        {
            get { return _setting.SeuicBasicSettings.InverseMode; }
            set { _setting.SeuicBasicSettings.InverseMode = value; OnPropertyChanged(); }
        }

        public int ExposureMode
        {
            get
            {
                // Same integer-to-enum round trip as AimerIlluminationCombo, here with the
                // ExposureModes type.
                return (int)_setting.SeuicBasicSettings.ExposureMode;
            }
            set { _setting.SeuicBasicSettings.ExposureMode = (ExposureModes)value; OnPropertyChanged(); }
        }

        #region Symbologies
        /// <summary>
        /// The length setters in this region replace an out-of-range value instead of clamping it:
        /// a bad maximum becomes the upper bound and a bad minimum becomes the lower bound,
        /// whichever side it missed. Example for Aztec: 0 or 5000 assigned as maximum both store
        /// 3832, and 0 or 5000 assigned as minimum both store 1.
        /// </summary>
        public int AztecMaxLength
        {
            get { return _setting.SeuicSymbologies.Aztec.MaxLength; }
            set { if (value < 1 || value > 3832) { value = 3832; }
                _setting.SeuicSymbologies.Aztec.MaxLength = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Each limit is checked only against its own fixed range, not against the other limit, so
        /// a minimum above the current maximum is stored as given.
        /// </summary>
        public int AztecMinLength
        {
            get { return _setting.SeuicSymbologies.Aztec.MinLength; }
            set { if (value < 1 || value > 3832) { value = 1; }
                _setting.SeuicSymbologies.Aztec.MinLength = value; OnPropertyChanged();}
        }

        public bool AztecInverse
        {
            get { return _setting.SeuicSymbologies.Aztec.Inverse; }
            set { _setting.SeuicSymbologies.Aztec.Inverse = value; OnPropertyChanged();}
        }

        /// <summary>
        /// Here zero is inside the accepted range. A minimum of 0 is kept, while -1 stores 0 as a
        /// minimum and 2048 as a maximum.
        /// </summary>
        public int CodablockMaxLength
        {
            get { return _setting.SeuicSymbologies.Codablock.MaxLength; }
            set { if (value < 0 || value > 2048) { value = 2048; }
                _setting.SeuicSymbologies.Codablock.MaxLength = value; OnPropertyChanged();}
        }

        public int CodablockMinLength
        {
            get { return _setting.SeuicSymbologies.Codablock.MinLength; }
            set { if (value < 0 || value > 2048) { value = 0; }
                _setting.SeuicSymbologies.Codablock.MinLength = value; OnPropertyChanged();}
        }

        /// <summary>
        /// Accepted range is 4 to 80. Example: a maximum of 3 falls below the range and stores 80,
        /// not 4.
        /// </summary>
        public int ChinaPostMaxLength
        {
            get { return _setting.SeuicSymbologies.ChinaPost.MaxLength; }
            set { if (value < 4 || value > 80) { value = 80; }
                _setting.SeuicSymbologies.ChinaPost.MaxLength = value; OnPropertyChanged();}
        }

        /// <summary>
        /// Range 4 to 80. Example: a minimum of 100 falls above the range and stores 4.
        /// </summary>
        public int ChinaPostMinLength
        {
            get { return _setting.SeuicSymbologies.ChinaPost.MinLength; }
            set { if (value < 4 || value > 80) { value = 4; }
                _setting.SeuicSymbologies.ChinaPost.MinLength = value; OnPropertyChanged();}

        }

        /// <summary>
        /// Unlike most neighbouring length properties, these two store any integer unchanged,
        /// including negatives and a minimum larger than the maximum.
        /// </summary>
        public int Chinese2of5MaxLength
        {
            get { return _setting.SeuicSymbologies.Chinese2of5.MaxLength; }
            set { _setting.SeuicSymbologies.Chinese2of5.MaxLength = value; OnPropertyChanged(); }
        }

        public int Chinese2of5MinLength
        {
            get { return _setting.SeuicSymbologies.Chinese2of5.MinLength; }
            set { _setting.SeuicSymbologies.Chinese2of5.MinLength = value; OnPropertyChanged();}
        }

        public int CodabarMaxLength
        {
            get { return _setting.SeuicSymbologies.Codabar.MaxLength; }
            // Range 2 to 60. Example: a maximum of 1 stores 60.
            set { if (value < 2 || value > 60) { value = 60; }
                _setting.SeuicSymbologies.Codabar.MaxLength = value; OnPropertyChanged();}
        }

        public int CodabarMinLength
        {
            get { return _setting.SeuicSymbologies.Codabar.MinLength; }
            // Range 2 to 60. Example: a minimum of 61 stores 2.
            set {if (value < 2 || value > 60) { value = 2; }
                _setting.SeuicSymbologies.Codabar.MinLength = value; OnPropertyChanged();}
        }

        public bool CodabarTransmitStartStopChars
        {
            get { return _setting.SeuicSymbologies.Codabar.TransmitStartStopChars; }
            set { _setting.SeuicSymbologies.Codabar.TransmitStartStopChars = value; OnPropertyChanged(); }
        }

        public int Code11MaxLength
        {
            get { return _setting.SeuicSymbologies.Code11.MaxLength; }
            // Range 1 to 80. A zero maximum is out of range and becomes 80.
            set { if (value < 1 || value > 80) { value = 80; }
                _setting.SeuicSymbologies.Code11.MaxLength = value; OnPropertyChanged(); }
        }

        public int Code11MinLength
        {
            get { return _setting.SeuicSymbologies.Code11.MinLength; }
            set { if (value < 1 || value > 80) { value = 1; }
                _setting.SeuicSymbologies.Code11.MinLength = value; OnPropertyChanged();}
        }

        /// <summary>
        /// The verify and send check-digit flags for Code 11 are stored independently, with no rule
        /// tying one to the other.
        /// </summary>
        public bool Code11VerifyCheckDigit
        {
            get { return _setting.SeuicSymbologies.Code11.VerifyCheckDigit; }
            set { _setting.SeuicSymbologies.Code11.VerifyCheckDigit = value; OnPropertyChanged(); }
        }

        public bool Code11SendCheckDigit
        {
            get { return _setting.SeuicSymbologies.Code11.SendCheckDigit; }
            set { _setting.SeuicSymbologies.Code11.SendCheckDigit = value; OnPropertyChanged(); }
        }

        public int Code39MaxLength
        {
            get { return _setting.SeuicSymbologies.Code39.MaxLength; }
            // Range 0 to 48. Example: 49 stores 48 as a maximum and 0 as a minimum.
            set { if (value < 0 || value > 48) { value = 48; }
                _setting.SeuicSymbologies.Code39.MaxLength = value; OnPropertyChanged(); }
        }

        public int Code39MinLength
        {
            get { return _setting.SeuicSymbologies.Code39.MinLength; }
            set { if (value < 0 || value > 48) { value = 0; }
                _setting.SeuicSymbologies.Code39.MinLength = value; OnPropertyChanged();}
        }

        /// <summary>
        /// The Code 39 option flags below are plain pass-throughs. Setting one does not change
        /// Code39 enablement or any other option.
        /// </summary>
        public bool Code39EnableConvert39To32
        {
            get { return _setting.SeuicSymbologies.Code39.EnableConvert39To32; }
            set { _setting.SeuicSymbologies.Code39.EnableConvert39To32 = value; OnPropertyChanged(); }
        }

        public bool Code39EnableFullASCII
        {
            get { return _setting.SeuicSymbologies.Code39.EnableFullASCII; }
            set { _setting.SeuicSymbologies.Code39.EnableFullASCII = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Reads and writes the settings member Code32Prefix, which has a different name from this
        /// property.
        /// </summary>
        public bool Code39Code32PrefixCharA
        {
            get { return _setting.SeuicSymbologies.Code39.Code32Prefix; }
            set { _setting.SeuicSymbologies.Code39.Code32Prefix = value; OnPropertyChanged(); }
        }

        public bool Code39CheckDigitVerify
        {
            get { return _setting.SeuicSymbologies.Code39.CheckDigitVerify; }
            set { _setting.SeuicSymbologies.Code39.CheckDigitVerify = value; OnPropertyChanged(); }
        }

        public bool Code39SendCheckDigit
        {
            get { return _setting.SeuicSymbologies.Code39.SendCheckDigit; }
            set { _setting.SeuicSymbologies.Code39.SendCheckDigit = value; OnPropertyChanged(); }
        }

        public bool Code39TransmitStartStopChars
        {
            get { return _setting.SeuicSymbologies.Code39.TransmitStartStopChars; }
            set { _setting.SeuicSymbologies.Code39.TransmitStartStopChars = value; OnPropertyChanged(); }
        }

        public bool Code39QuietZone
        {
            get { return _setting.SeuicSymbologies.Code39.QuietZone; }
            set { _setting.SeuicSymbologies.Code39.QuietZone = value; OnPropertyChanged(); }
        }

        public int Code93MaxLength
        {
            get { return _setting.SeuicSymbologies.Code93.MaxLength; }
            // Code 93 and Code 128 both use the range 0 to 80, with the same replacement rule: a
            // bad maximum becomes 80 and a bad minimum becomes 0.
            set { if (value < 0 || value > 80) { value = 80; }
                _setting.SeuicSymbologies.Code93.MaxLength = value; OnPropertyChanged();}
        }

        public int Code93MinLength
        {
            get { return _setting.SeuicSymbologies.Code93.MinLength; }
            set { if (value < 0 || value > 80) { value = 0; }
                _setting.SeuicSymbologies.Code93.MinLength = value; OnPropertyChanged();}
        }

        public int Code128MaxLength
        {
            get { return _setting.SeuicSymbologies.Code128.MaxLength; }
            set { if (value < 0 || value > 80) { value = 80; }
                _setting.SeuicSymbologies.Code128.MaxLength = value; OnPropertyChanged();}
        }

        public int Code128MinLength
        {
            get { return _setting.SeuicSymbologies.Code128.MinLength; }
            set { if (value < 0 || value > 80) { value = 0; }
                _setting.SeuicSymbologies.Code128.MinLength = value; OnPropertyChanged();}
        }

        public int DataMatrixMaxLength
        {
            get { return _setting.SeuicSymbologies.DataMatrix.MaxLength; }
            // The range comes from constants on DataMatrix rather than literals, so both setters
            // follow any change to those constants. A bad maximum stores MaxLengthVal and a bad
            // minimum stores MinLengthVal.
            set { if (value < DataMatrix.MinLengthVal || value > DataMatrix.MaxLengthVal)
                    { value = DataMatrix.MaxLengthVal; }
                _setting.SeuicSymbologies.DataMatrix.MaxLength = value; OnPropertyChanged(); }
        }

        public int DataMatrixMinLength
        {
            get { return _setting.SeuicSymbologies.DataMatrix.MinLength; }
            set { if (value < DataMatrix.MinLengthVal || value > DataMatrix.MaxLengthVal)
                    { value = DataMatrix.MinLengthVal; }
                _setting.SeuicSymbologies.DataMatrix.MinLength = value; OnPropertyChanged();}
        }

        /// <summary>
        /// Stored unchanged. The inverse and mirror-image options are independent of the length
        /// limits above.
        /// </summary>
        public bool DataMatrixInverse
        {
            get { return _setting.SeuicSymbologies.DataMatrix.Inverse; }
            set { _setting.SeuicSymbologies.DataMatrix.Inverse = value; OnPropertyChanged();}
        }

        public bool DataMatrixDecodeMirrorImages
        {
            get { return _setting.SeuicSymbologies.DataMatrix.DecodeMirrorImages; }
            set { _setting.SeuicSymbologies.DataMatrix.DecodeMirrorImages = value; OnPropertyChanged();}
        }

        /// <summary>
        /// Like Chinese 2 of 5, these two store any integer unchanged, with no range check.
        /// </summary>
        public int Discrete2of5MaxLength
        {
            get { return _setting.SeuicSymbologies.Discrete2of5.MaxLength; }
            set { _setting.SeuicSymbologies.Discrete2of5.MaxLength = value; OnPropertyChanged(); }
        }

        public int Discrete2of5MinLength
        {
            get { return _setting.SeuicSymbologies.Discrete2of5.MinLength; }
            set { _setting.SeuicSymbologies.Discrete2of5.MinLength = value; OnPropertyChanged(); }

        }

        public bool SendCheckDigitEan8
        {
            get { return _setting.SeuicSymbologies.Ean8.SendCheckDigit; }
            set { _setting.SeuicSymbologies.Ean8.SendCheckDigit = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The 2- and 5-character addenda flags are stored separately, so both can be true at once.
        /// No rule here makes them exclusive.
        /// </summary>
        public bool Enable2CharAddendaEan8
        {
            get { return _setting.SeuicSymbologies.Ean8.Enable2CharAddenda; }
            set { _setting.SeuicSymbologies.Ean8.Enable2CharAddenda = value; OnPropertyChanged(nameof(Enable2CharAddendaEan8)); }
        }

        public bool Enable5CharAddendaEan8
        {
            get { return _setting.SeuicSymbologies.Ean8.Enable5CharAddenda; }
            set { _setting.SeuicSymbologies.Ean8.Enable5CharAddenda = value; OnPropertyChanged(nameof(Enable5CharAddendaEan8));}
        }

        public bool SendCheckDigitEan13
        {
            get { return _setting.SeuicSymbologies.Ean13.SendCheckDigit; }
            set { _setting.SeuicSymbologies.Ean13.SendCheckDigit = value; OnPropertyChanged(); }
        }

        public bool Enable2CharAddendaEan13
        {
            get { return _setting.SeuicSymbologies.Ean13.Enable2CharAddenda; }
            set { _setting.SeuicSymbologies.Ean13.Enable2CharAddenda = value; OnPropertyChanged(nameof(Enable2CharAddendaEan13)); }
        }

        public bool Enable5CharAddendaEan13
        {
            get { return _setting.SeuicSymbologies.Ean13.Enable5CharAddenda; }
            set { _setting.SeuicSymbologies.Ean13.Enable5CharAddenda = value; OnPropertyChanged(nameof(Enable5CharAddendaEan13));}
        }

        public int EanUccCompositeMaxLength
        {
            get { return _setting.SeuicSymbologies.EanUccComposite.MaxLength; }
            // Range 1 to 300. Example: 0 as maximum stores 300, and 0 as minimum stores 1.
            set { if (value < 1 || value > 300) { value = 300; }
                _setting.SeuicSymbologies.EanUccComposite.MaxLength = value; OnPropertyChanged();}
        }

        public int EanUccCompositeMinLength
        {
            get { return _setting.SeuicSymbologies.EanUccComposite.MinLength; }
            set { if (value < 1 || value > 300) { value = 1; }
                _setting.SeuicSymbologies.EanUccComposite.MinLength = value; OnPropertyChanged();}
        }

        public int InterleavedMaxLength
        {
            // Writes the Interleaved2of5 limits. Range 0 to 80: a bad maximum stores 80 and a bad
            // minimum stores 0.
            get { return _setting.SeuicSymbologies.Interleaved2of5.MaxLength; }
            set { if (value < 0 || value > 80) { value = 80; }
                _setting.SeuicSymbologies.Interleaved2of5.MaxLength = value; OnPropertyChanged();}
        }

        public int InterleavedMinLength
        {
            get { return _setting.SeuicSymbologies.Interleaved2of5.MinLength; }
            set { if (value < 0 || value > 80) { value = 0; }
                _setting.SeuicSymbologies.Interleaved2of5.MinLength = value; OnPropertyChanged();}

        }

        public bool ISBT128EnableISBTConcatenation
        {
            get { return _setting.SeuicSymbologies.Isbt128.EnableISBTConcatenation; }
            set { _setting.SeuicSymbologies.Isbt128.EnableISBTConcatenation = value; OnPropertyChanged(); }
        }

        public int Matrix2of5MaxLength
        {
            get { return _setting.SeuicSymbologies.Matrix2of5.MaxLength; }
            // Range 4 to 80. Example: a maximum of 2 stores 80.
            set { if (value < 4 || value > 80) { value = 80; }
                _setting.SeuicSymbologies.Matrix2of5.MaxLength = value; OnPropertyChanged();}

        }

        public int Matrix2of5MinLength
        {
            get { return _setting.SeuicSymbologies.Matrix2of5.MinLength; }
            set { if (value < 4 || value > 80) { value = 4; }
                _setting.SeuicSymbologies.Matrix2of5.MinLength = value; OnPropertyChanged();}
        }

        public int MaxiCodeMaxLength
        {
            get { return _setting.SeuicSymbologies.MaxiCode.MaxLength; }
            // Range 1 to 150. Example: 151 as maximum stores 150, and 151 as minimum stores 1.
            set { if (value < 1 || value > 150) { value = 150; }
                _setting.SeuicSymbologies.MaxiCode.MaxLength = value; OnPropertyChanged();}
        }

        public int MaxiCodeMinLength
        {
            get { return _setting.SeuicSymbologies.MaxiCode.MinLength; }
            set { if (value < 1 || value > 150) { value = 1; }
                _setting.SeuicSymbologies.MaxiCode.MinLength = value; OnPropertyChanged();}
        }

        public int MicroPdfMaxLength
        {
            get { return _setting.SeuicSymbologies.MicroPdf417.MaxLength; }
            // Backed by MicroPdf417. It shares the range 1 to 2750 with the Pdf417 limits below
            // but is stored separately.
            set { if (value < 1 || value > 2750) { value = 2750; }
                _setting.SeuicSymbologies.MicroPdf417.MaxLength = value; OnPropertyChanged();}
        }

        public int MicroPdfMinLength
        {
            get { return _setting.SeuicSymbologies.MicroPdf417.MinLength; }
            set { if (value < 1 || value > 2750) { value = 1; }
                _setting.SeuicSymbologies.MicroPdf417.MinLength = value; OnPropertyChanged();}
        }

        public int MsiMaxLength
        {
            get { return _setting.SeuicSymbologies.Msi.MaxLength; }
            // Range 4 to 48. Example: a maximum of 50 stores 48, and a minimum of 3 stores 4.
            set { if (value < 4 || value > 48) { value = 48; }
                _setting.SeuicSymbologies.Msi.MaxLength = value; OnPropertyChanged();}
        }

        public int MsiMinLength
        {
            get { return _setting.SeuicSymbologies.Msi.MinLength; }
            set { if (value < 4 || value > 48) { value = 4; }
                _setting.SeuicSymbologies.Msi.MinLength = value; OnPropertyChanged();}
        }

        public int PdfMaxLength
        {
            get { return _setting.SeuicSymbologies.Pdf417.MaxLength; }
            // Range 1 to 2750. A bad maximum stores 2750 and a bad minimum stores 1.
            set { if(value < 1 || value > 2750) { value = 2750; }
                _setting.SeuicSymbologies.Pdf417.MaxLength = value; OnPropertyChanged();}
        }

        public int PdfMinLength
        {
            get { return _setting.SeuicSymbologies.Pdf417.MinLength; }
            set { if (value < 1 || value > 2750) { value = 1; }
                _setting.SeuicSymbologies.Pdf417.MinLength = value; OnPropertyChanged();}
        }

        public int QrCodeMaxLength
        {
            get { return _setting.SeuicSymbologies.QrCode.MaxLength; }
            // Range 0 to 7089. Example: 8000 as maximum stores 7089, while -1 as minimum stores 0.
            set { if (value < 0 || value > 7089) { value = 7089; }
                _setting.SeuicSymbologies.QrCode.MaxLength = value; OnPropertyChanged();}
        }

        public int QrCodeMinLength
        {
            get { return _setting.SeuicSymbologies.QrCode.MinLength; }
            set { if (value < 0 || value > 7089) { value = 0; }
                _setting.SeuicSymbologies.QrCode.MinLength = value; OnPropertyChanged();}
        }

        public bool QrInverse
        {
            get { return _setting.SeuicSymbologies.QrCode.QrInverse; }
            set { _setting.SeuicSymbologies.QrCode.QrInverse = value; OnPropertyChanged(); }
        }

        public bool RssLimit
        {
            get { return _setting.SeuicSymbologies.Rss.Limit; }
            set { _setting.SeuicSymbologies.Rss.Limit = value; OnPropertyChanged(); }
        }

        public bool RssExpanded
        {
            get { return _setting.SeuicSymbologies.Rss.Expanded; }
            set { _setting.SeuicSymbologies.Rss.Expanded = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Backed by the settings member ConvertRsstoUpcEan, whose capitalisation differs from this
        /// property name.
        /// </summary>
        public bool ConvertRssToUpcEan
        {
            get { return _setting.SeuicSymbologies.Rss.ConvertRsstoUpcEan; }
            set { _setting.SeuicSymbologies.Rss.ConvertRsstoUpcEan = value; OnPropertyChanged(); }
        }

        public int TelepenMaxLength
        {
            get { return _setting.SeuicSymbologies.Telepen.MaxLength; }
            // Range 1 to 60. A bad maximum stores 60 and a bad minimum stores 1.
            set { if(value < 1 || value > 60) { value = 60; }
                _setting.SeuicSymbologies.Telepen.MaxLength = value; OnPropertyChanged();}
        }

        public int TelepenMinLength
        {
            get { return _setting.SeuicSymbologies.Telepen.MinLength; }
            set { if (value < 1 || value > 60) { value = 1; }
                _setting.SeuicSymbologies.Telepen.MinLength = value; OnPropertyChanged();}
        }

        public bool TelepenOldStyleMode
        {
            get { return _setting.SeuicSymbologies.Telepen.OldStyleMode; }
            set { _setting.SeuicSymbologies.Telepen.OldStyleMode = value; OnPropertyChanged(); }
        }

        public int PreambleUPCA
        {
            // Same unchecked integer-to-enum cast as above, here with Preamble. The UPC-E and
            // UPC-E1 preamble properties below repeat it for their own settings.
            get { return (int)_setting.SeuicSymbologies.UPCA.Preamble; }
            set { _setting.SeuicSymbologies.UPCA.Preamble = (Preamble)value; OnPropertyChanged(); }
        }

        public bool SendCheckDigitUPCA
        {
            get { return _setting.SeuicSymbologies.UPCA.SendCheckDigit; }
            set { _setting.SeuicSymbologies.UPCA.SendCheckDigit = value; OnPropertyChanged();}
        }

        public bool Enable2CharAddendaUpcA
        {
            get { return _setting.SeuicSymbologies.UPCA.Enable2CharAddenda; }
            set { _setting.SeuicSymbologies.UPCA.Enable2CharAddenda = value; OnPropertyChanged(nameof(Enable2CharAddendaUpcA));}
        }

        public bool Enable5CharAddendaUpcA
        {
            get { return _setting.SeuicSymbologies.UPCA.Enable5CharAddenda; }
            set { _setting.SeuicSymbologies.UPCA.Enable5CharAddenda = value; OnPropertyChanged(nameof(Enable5CharAddendaUpcA));}
        }

        public bool UccCouponExtended
        {
            get { return _setting.SeuicSymbologies.UPCA.UccCouponExtended; }
            set { _setting.SeuicSymbologies.UPCA.UccCouponExtended = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Stored unchanged. The UPC-E and UPC-E1 conversion flags live in separate settings groups
        /// and do not affect each other.
        /// </summary>
        public bool EnableConvertUPCEtoUPCA
        {
            get { return _setting.SeuicSymbologies.UPCE.EnableConvertUPCEtoUPCA; }
            set { _setting.SeuicSymbologies.UPCE.EnableConvertUPCEtoUPCA = value; OnPropertyChanged(); }
        }

        public int PreambleUPCE
        {
            get { return (int)_setting.SeuicSymbologies.UPCE.Preamble; }
            set { _setting.SeuicSymbologies.UPCE.Preamble = (Preamble)value; OnPropertyChanged(); }
        }

        public bool SendCheckDigitUPCE
        {
            get { return _setting.SeuicSymbologies.UPCE.SendCheckDigit; }
            set { _setting.SeuicSymbologies.UPCE.SendCheckDigit = value; OnPropertyChanged(); }
        }

        public bool ExpandedUPCE
        {
            get { return _setting.SeuicSymbologies.UPCE.Expanded; }
            set { _setting.SeuicSymbologies.UPCE.Expanded = value; OnPropertyChanged();}
        }

        public bool Enable2CharAddendaUpcE
        {
            get { return _setting.SeuicSymbologies.UPCE.Enable2CharAddenda; }
            set { _setting.SeuicSymbologies.UPCE.Enable2CharAddenda = value; OnPropertyChanged(nameof(Enable2CharAddendaUpcE)); }
        }

        public bool Enable5CharAddendaUpcE
        {
            get { return _setting.SeuicSymbologies.UPCE.Enable5CharAddenda; }
            set { _setting.SeuicSymbologies.UPCE.Enable5CharAddenda = value; OnPropertyChanged(nameof(Enable5CharAddendaUpcE)); }
        }

        public bool EnableConvertUPCE1toUPCA
        {
            get { return _setting.SeuicSymbologies.UPCE1.EnableConvertUPCE1toUPCA; }
            set { _setting.SeuicSymbologies.UPCE1.EnableConvertUPCE1toUPCA = value; OnPropertyChanged(); }
        }

        public int PreambleUPCE1
        {
            get { return (int)_setting.SeuicSymbologies.UPCE1.Preamble; }
            set { _setting.SeuicSymbologies.UPCE1.Preamble = (Preamble)value; OnPropertyChanged(); }
        }

        public bool SendCheckDigitUPCE1
        {
            get { return _setting.SeuicSymbologies.UPCE1.SendCheckDigit; }
            set { _setting.SeuicSymbologies.UPCE1.SendCheckDigit = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Writes the UsPostal symbology options. It is separate from the eight postal enable
        /// flags, and neither the postal clearing nor DisableAllBarcode changes it.
        /// </summary>
        public bool SendCheckDigitUsPostal
        {
            get { return _setting.SeuicSymbologies.UsPostal.SendCheckDigit; }
            set { _setting.SeuicSymbologies.UsPostal.SendCheckDigit = value; OnPropertyChanged(); }
        }
        #endregion
    }
}
