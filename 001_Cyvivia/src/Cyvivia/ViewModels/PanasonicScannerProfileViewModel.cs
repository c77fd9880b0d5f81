/*
 * Presents one scanner profile's settings to a view as bindable properties. Each property reads
 * from, and writes straight into, the settings object given to the constructor, so the view model
 * keeps no state of its own beyond that reference and one command. Each wrapping setter stores the
 * value first and calls OnPropertyChanged last. Most enum options are exposed as ints cast in both
 * directions; three are exposed as the enum type itself, each with a companion list of all
 * members. Several enable setters cascade: switching a symbology off also clears its subtypes
 * through their own properties, and DisableAllBarcode drives those setters to turn every symbology
 * off in one pass. TriggerMode feeds four computed availability flags that have no storage and are
 * re-announced whenever it changes.
 */
using Cyvivia.Classes;
using Symbology_Shared.Panasonic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The change-notification helpers called throughout come from ViewModelBase. An instance edits
    /// exactly one settings object for its whole life, because the reference is never replaced
    /// after construction.
    /// </summary>
    class PanasonicScannerProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Every property dereferences this on each get and set, and nothing is cached. Edits
        /// therefore land in the caller's object immediately. A change made to that object
        /// elsewhere shows up on the next read, but this class raises no notification for it.
        /// </summary>
        readonly PanasonicScannerSettings _setting;
        /// <summary>
        /// The view binds this to clear every symbology at once. The setter is public, so a command
        /// assigned later replaces this one without any change notification, since this is a plain
        /// auto-property.
        /// </summary>
        public ICommand DisableAllBarcodeCommand { get; set; }
        public PanasonicScannerProfileViewModel(PanasonicScannerSettings setting)
        {
            // A null is rejected at construction because otherwise every property would fail on
            // its first access, far from where the bad argument came from.
            if (setting is null)
            {
                throw new ArgumentNullException();
            }
            _setting = setting;
            // The lambda discards the command parameter, so the view can bind the command with or
            // without one.
            DisableAllBarcodeCommand = new RelayCommand(p => DisableAllBarcode(), null);
        }

        /// <summary>
        /// Works through the public setters rather than the settings object, so each change calls
        /// OnPropertyChanged and the cascading setters also clear their subtypes. Code39 clears
        /// TriopticCode39, UPC/EAN/JAN clears its seven variants, Composite and GS1 DataBar clear
        /// three each, and US Postal clears two. Lengths, check-digit modes, inverse modes and
        /// other options keep their values, so re-enabling a symbology later brings back only its
        /// enable flag.
        /// </summary>
        private void DisableAllBarcode()
        {
            // Aztec is cleared through EnabledAztecCode. That setter has no cascade; it only
            // stores the flag and notifies.
            EnabledAztecCode = false;
            EnabledCode39 = false;
            EnabledCode128 = false;
            // GS1_128 and ISBT_128 are cleared here explicitly, because the EnabledCode128 setter
            // leaves both untouched when Code128 is turned off.
            GS1_128 = false;
            ISBT_128 = false;
            EnabledDataMatrix = false;
            // This single assignment also clears UPC-A, UPC-E, UPC-E1, EAN-8/JAN-8, EAN-13/JAN-13,
            // Bookland EAN and ISSN EAN through the cascade in Enabled_UPC_EAN_JAN.
            Enabled_UPC_EAN_JAN = false;
            EnabledQRCode = false;
            AustralianPostal_Enabled = false;
            Chinese2Of5_Enabled = false;
            Codabar_Enabled = false;
            Code11_Enabled = false;
            Code93_Enabled = false;
            // This assignment also clears CC-C, CC-A/B and TLC-39 through the Composite cascade,
            // and the next line clears DataBar-14, Limited and Expanded the same way.
            Composite_Enabled = false;
            Discrete2Of5_Enabled = false;
            GS1_DataBar_Enabled = false;
            HanXin_Enabled = false;
            Interleaved2Of5_Enabled = false;
            JapanPostal_Enabled = false;
            Korean3Of5_Enabled = false;
            Matrix2Of5_Enabled = false;
            Maxicode_Enabled = false;
            MicroPDF417_Enabled = false;
            MicroQR_Enabled = false;
            MSI_Enabled = false;
            NetherlandsKIXCode_Enabled = false;
            PDF417_Enabled = false;
            UKPostal_Enabled = false;
            UPU_FICS_Postal_Enabled = false;
            USPS4CBOneCodeIntelligentMail_Enabled = false;
            // US Postal is the last to be cleared; its setter also clears Postnet and Planet
            // before its own notification.
            USPostal_Enabled = false;
        } // end of DisableAllBarcode.

        /// <summary>
        /// Shows the pattern repeated below. The getter reads the nested setting live, and the
        /// setter writes it and then notifies. No value is validated or compared with the current
        /// one, so assigning an unchanged value still calls OnPropertyChanged.
        /// </summary>
        public bool EnabledAztecCode
        {
            get { return _setting.Symbologies.AztecCode.Enabled; }
            set
            {
                _setting.Symbologies.AztecCode.Enabled = value;
                OnPropertyChanged();
            }
        }

        public int DataMatrix_Inverse
        {
            get { return (int)_setting.Symbologies.AztecCode.Inverse; }
            set
            {
                _setting.Symbologies.AztecCode.Inverse = (InverseEnum)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turning Code39 on or off writes Enabled and InternalCode39 to the same value. Turning it
        /// off also clears TriopticCode39 through its property. Turning it on does not bring
        /// Trioptic back: off then on ends with Enabled true, InternalCode39 true and
        /// TriopticCode39 false.
        /// </summary>
        public bool EnabledCode39
        {
            get { return _setting.Symbologies.Code39.Enabled; }
            set
            {
                _setting.Symbologies.Code39.Enabled = value;
                _setting.Symbologies.Code39.InternalCode39 = value;
                if(value == false)
                {
                    // Going through the property rather than the setting means the view is told
                    // about Trioptic too. Its notification fires before the one for EnabledCode39,
                    // since the parent notifies last.
                    TriopticCode39 = value;
                }
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Trioptic can be set true while Code39 is off; only the transition of Code39 to off
        /// forces it false.
        /// </summary>
        public bool TriopticCode39
        {
            get { return _setting.Symbologies.Code39.TriopticCode39; }
            set
            {
                _setting.Symbologies.Code39.TriopticCode39 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Length1 and Length2 pass through unchecked. Nothing here orders them or bounds them, so
        /// any int, including a negative one, reaches the setting.
        /// </summary>
        public int Length1Code39
        {
            get { return _setting.Symbologies.Code39.Length1; }
            set
            {
                _setting.Symbologies.Code39.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Length2Code39
        {
            get { return _setting.Symbologies.Code39.Length2; }
            set
            {
                _setting.Symbologies.Code39.Length2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The property name here differs from the ConvertCode39ToCode32 setting it wraps; bindings
        /// must use the name as written here.
        /// </summary>
        public bool CovertCode39ToCode32
        {
            get { return _setting.Symbologies.Code39.ConvertCode39ToCode32; }
            set
            {
                _setting.Symbologies.Code39.ConvertCode39ToCode32 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Stored independently of CovertCode39ToCode32. Neither setter changes the other, so this
        /// flag keeps its value when conversion is turned off.
        /// </summary>
        public bool ReportCode32Prefix
        {
            get { return _setting.Symbologies.Code39.ReportCode32Prefix; }
            set
            {
                _setting.Symbologies.Code39.ReportCode32Prefix = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// These verify and report flags belong to Code39 only. Other symbologies expose their own
        /// prefixed versions, and Code11 and Interleaved 2 of 5 hold verification as an enum rather
        /// than a bool.
        /// </summary>
        public bool VerifyCheckDigit
        {
            get { return _setting.Symbologies.Code39.VerifyCheckDigit; }
            set
            {
                _setting.Symbologies.Code39.VerifyCheckDigit = value;
                OnPropertyChanged();
            }
        }
        public bool ReportCheckDigit
        {
            get { return _setting.Symbologies.Code39.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.Code39.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Full ASCII conversion is a Code39 flag and is not touched when Code39 is turned off or
        /// by DisableAllBarcode.
        /// </summary>
        public bool FullASCIIConversion
        {
            get { return _setting.Symbologies.Code39.FullASCII; }
            set
            {
                _setting.Symbologies.Code39.FullASCII = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// This per-symbology quiet-zone flag is separate from the global QuietZoneLevel further
        /// down; changing one never changes the other here.
        /// </summary>
        public bool Code39ReducedQuietZone
        {
            get { return _setting.Symbologies.Code39.Code39ReducedQuietZone; }
            set
            {
                _setting.Symbologies.Code39.Code39ReducedQuietZone = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Like Code39, this writes Enabled and InternalCode128 together, but it has no cascade.
        /// GS1_128, ISBT_128 and the ISBT options keep their values when Code128 is turned off.
        /// </summary>
        public bool EnabledCode128
        {
            get { return _setting.Symbologies.Code128.Enabled; }
            set
            {
                _setting.Symbologies.Code128.Enabled = value;
                _setting.Symbologies.Code128.InternalCode128 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Can stay true while Code128 itself is off, since only DisableAllBarcode clears it
        /// alongside the parent.
        /// </summary>
        public bool GS1_128
        {
            get { return _setting.Symbologies.Code128.GS1_128; }
            set
            {
                _setting.Symbologies.Code128.GS1_128 = value;
                OnPropertyChanged();
            }
        }
        public bool ISBT_128
        {
            get { return _setting.Symbologies.Code128.ISBT_128; }
            set
            {
                _setting.Symbologies.Code128.ISBT_128 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The Code128 length pair passes through unchecked, like Code39's; there is no
        /// minimum-at-most-maximum rule here.
        /// </summary>
        public int Length1Code128
        {
            get { return _setting.Symbologies.Code128.Length1; }
            set
            {
                _setting.Symbologies.Code128.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Length2Code128
        {
            get { return _setting.Symbologies.Code128.Length2; }
            set
            {
                _setting.Symbologies.Code128.Length2 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Exposed as an int. The getter casts the ConcatenationMode member to its underlying
        /// number, and the setter casts back without checking, so an int that names no member is
        /// stored as is. Every int-typed enum property below follows the same round trip with its
        /// own enum.
        /// </summary>
        public int ISBT128ConcatenationMode
        {
            get { return (int)_setting.Symbologies.Code128.ISBT128ConcatenationMode; }
            set
            {
                _setting.Symbologies.Code128.ISBT128ConcatenationMode = (ConcatenationMode)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The unsigned type keeps negative values out, but no upper bound is applied here.
        /// </summary>
        public uint ISBTConcenationRedundancy
        {
            get { return _setting.Symbologies.Code128.ISBT128ConcatenationRedundancy; }
            set
            {
                _setting.Symbologies.Code128.ISBT128ConcatenationRedundancy = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The ISBT table check is stored regardless of whether ISBT_128 is on; the two flags are
        /// independent in this class.
        /// </summary>
        public bool CheckISBTTable
        {
            get { return _setting.Symbologies.Code128.CheckISBTTable; }
            set
            {
                _setting.Symbologies.Code128.CheckISBTTable = value;
                OnPropertyChanged();
            }
        }
        public bool Code128ReducedQuietZone
        {
            get { return _setting.Symbologies.Code128.Code128ReducedQuietZone; }
            set
            {
                _setting.Symbologies.Code128.Code128ReducedQuietZone = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Ignoring FNC4 is a Code128 option only, stored verbatim and left alone by
        /// DisableAllBarcode.
        /// </summary>
        public bool IgnoreCode128FNC4
        {
            get { return _setting.Symbologies.Code128.IgnoreCode128Fnc4; }
            set
            {
                _setting.Symbologies.Code128.IgnoreCode128Fnc4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// DataMatrix has no cascade. Its inverse and mirror-image modes persist when it is turned
        /// off.
        /// </summary>
        public bool EnabledDataMatrix
        {
            get { return _setting.Symbologies.DataMatrix.Enabled; }
            set
            {
                _setting.Symbologies.DataMatrix.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// InverseEnum is shared with QR Code, Han Xin and the 1D inverse mode, so a given int
        /// selects the same inverse mode in each of them.
        /// </summary>
        public int DataMatrixInverse
        {
            get { return (int)_setting.Symbologies.DataMatrix.Inverse; }
            set
            {
                _setting.Symbologies.DataMatrix.Inverse = (InverseEnum)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Mirror-image decoding uses its own DecodeMirrorImagesEnum, so its ints are not
        /// interchangeable with the inverse values above.
        /// </summary>
        public int DecodeMirrorImages
        {
            get { return (int)_setting.Symbologies.DataMatrix.DecodeMirrorImages; }
            set
            {
                _setting.Symbologies.DataMatrix.DecodeMirrorImages = (DecodeMirrorImagesEnum)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turning UPC/EAN/JAN off clears all seven variants through their properties, each calling
        /// OnPropertyChanged before this setter's own call. Turning it on restores none of them:
        /// after off then on, all seven stay false until set one by one. Preambles, supplementals,
        /// conversions and check-digit reporting are never touched by this cascade.
        /// </summary>
        public bool Enabled_UPC_EAN_JAN
        {
            get { return _setting.Symbologies.UpcEanJan.Enabled; }
            set
            {
                _setting.Symbologies.UpcEanJan.Enabled = value;
                if(value == false)
                {
                    UPC_A = false;
                    UPC_E = false;
                    UPC_E1 = false;
                    EAN_8_JAN_8 = false;
                    EAN_13_JAN_13 = false;
                    BooklandEAN = false;
                    ISSN_EAN = false;
                }
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Each variant flag can be turned on while the family flag is off; only the family's
        /// transition to off forces the variants false.
        /// </summary>
        public bool UPC_A
        {
            get { return _setting.Symbologies.UpcEanJan.UPC_A; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_A = value;
                OnPropertyChanged();
            }
        }
        public bool UPC_E
        {
            get { return _setting.Symbologies.UpcEanJan.UPC_E; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_E = value;
                OnPropertyChanged();
            }
        }
        public bool UPC_E1
        {
            get { return _setting.Symbologies.UpcEanJan.UPC_E1; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_E1 = value;
                OnPropertyChanged();
            }
        }
        public bool EAN_8_JAN_8
        {
            get { return _setting.Symbologies.UpcEanJan.EAN_8_JAN_8; }
            set
            {
                _setting.Symbologies.UpcEanJan.EAN_8_JAN_8 = value;
                OnPropertyChanged();
            }
        }
        public bool EAN_13_JAN_13
        {
            get { return _setting.Symbologies.UpcEanJan.EAN_13_JAN_13; }
            set
            {
                _setting.Symbologies.UpcEanJan.EAN_13_JAN_13 = value;
                OnPropertyChanged();
            }
        }
        public bool BooklandEAN
        {
            get { return _setting.Symbologies.UpcEanJan.BooklandEAN; }
            set
            {
                _setting.Symbologies.UpcEanJan.BooklandEAN = value;
                OnPropertyChanged();
            }
        }
        public bool ISSN_EAN
        {
            get { return _setting.Symbologies.UpcEanJan.ISSN_EAN; }
            set
            {
                _setting.Symbologies.UpcEanJan.ISSN_EAN = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The int maps to the SupplementalMode enum through the usual unchecked cast.
        /// </summary>
        public int SupplementalMode
        {
            get { return (int)_setting.Symbologies.UpcEanJan.SupplementalMode; }
            set
            {
                _setting.Symbologies.UpcEanJan.SupplementalMode = (Symbology_Shared.Panasonic.SupplementalMode)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// User-programmable supplemental values are uints stored verbatim. No digit count or range
        /// is applied here, and zero is accepted.
        /// </summary>
        public uint UserProgrammableSupplemental1
        {
            get { return _setting.Symbologies.UpcEanJan.UserProgrammableSupplemental1; }
            set
            {
                _setting.Symbologies.UpcEanJan.UserProgrammableSupplemental1 = value;
                OnPropertyChanged();
            }
        }
        public uint UserProgrammableSupplemental2
        {
            get { return _setting.Symbologies.UpcEanJan.UserProgrammableSupplemental2; }
            set
            {
                _setting.Symbologies.UpcEanJan.UserProgrammableSupplemental2 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The supplemental redundancy count is unsigned and unbounded here. It is kept separate
        /// from the global RedundancyLevel enum further down.
        /// </summary>
        public uint SupplementalRedundancy
        {
            get { return _setting.Symbologies.UpcEanJan.SupplementalRedundancy; }
            set
            {
                _setting.Symbologies.UpcEanJan.SupplementalRedundancy = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Check-digit reporting is held per variant: UPC-A, UPC-E and UPC-E1 each have their own
        /// flag. Clearing a variant's enable flag does not clear its report flag.
        /// </summary>
        public bool UPC_A_ReportCheckDigit
        {
            get { return _setting.Symbologies.UpcEanJan.UPC_A_ReportCheckDigit; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_A_ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }
        public bool UPC_E_ReportCheckDigit
        {
            get { return _setting.Symbologies.UpcEanJan.UPC_E_ReportCheckDigit; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_E_ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }
        public bool UPC_E1_ReportCheckDigit
        {
            get { return _setting.Symbologies.UpcEanJan.UPC_E1_ReportCheckDigit; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_E1_ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The three preamble options share the PreambleMode enum, so a given int selects the same
        /// mode for UPC-A, UPC-E and UPC-E1.
        /// </summary>
        public int UPC_A_Preamble
        {
            get { return (int)_setting.Symbologies.UpcEanJan.UPC_A_Preamble; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_A_Preamble = (PreambleMode)value;
                OnPropertyChanged();
            }
        }
        public int UPC_E_Preamble
        {
            get { return (int)_setting.Symbologies.UpcEanJan.UPC_E_Preamble; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_E_Preamble = (PreambleMode)value;
                OnPropertyChanged();
            }
        }
        public int UPC_E1_Preamble
        {
            get { return (int)_setting.Symbologies.UpcEanJan.UPC_E1_Preamble; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPC_E1_Preamble = (PreambleMode)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The two conversions to UPC-A are independent flags. Neither checks whether its source
        /// variant, UPC-E or UPC-E1, is enabled.
        /// </summary>
        public bool Convert_UPC_E_To_UPC_A
        {
            get { return _setting.Symbologies.UpcEanJan.Convert_UPC_E_To_UPC_A; }
            set
            {
                _setting.Symbologies.UpcEanJan.Convert_UPC_E_To_UPC_A = value;
                OnPropertyChanged();
            }
        }
        public bool Convert_UPC_E1_To_UPC_A
        {
            get { return _setting.Symbologies.UpcEanJan.Convert_UPC_E1_To_UPC_A; }
            set
            {
                _setting.Symbologies.UpcEanJan.Convert_UPC_E1_To_UPC_A = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The property spells JAN in capitals, while the setting it wraps spells it
        /// EAN_8_Jan_8_Zero_Extend; bindings use the property name.
        /// </summary>
        public bool EAN_8_JAN_8_Zero_Extend
        {
            get { return _setting.Symbologies.UpcEanJan.EAN_8_Jan_8_Zero_Extend; }
            set
            {
                _setting.Symbologies.UpcEanJan.EAN_8_Jan_8_Zero_Extend = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The AIM ID format for supplementals uses its own enum and the usual unchecked int round
        /// trip.
        /// </summary>
        public int SupplementalAimIdFormat
        {
            get { return (int)_setting.Symbologies.UpcEanJan.SupplementalAimIdFormat; }
            set
            {
                _setting.Symbologies.UpcEanJan.SupplementalAimIdFormat = (SupplementalAimIdFormat)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Backed by the BooklandFormat setting even though the property name mentions ISBN; the
        /// int maps to BooklandFormat members.
        /// </summary>
        public int BooklandISBNFormat
        {
            get { return (int)_setting.Symbologies.UpcEanJan.BooklandFormat; }
            set
            {
                _setting.Symbologies.UpcEanJan.BooklandFormat = (BooklandFormat)value;
                OnPropertyChanged();
            }
        }
        public bool UCCCouponExtendedCode
        {
            get { return _setting.Symbologies.UpcEanJan.UCCCouponExtendedCode; }
            set
            {
                _setting.Symbologies.UpcEanJan.UCCCouponExtendedCode = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The coupon report mode maps to CouponReportMode. It is stored independently of the
        /// extended-code flag above it.
        /// </summary>
        public int CouponReport
        {
            get { return (int)_setting.Symbologies.UpcEanJan.CouponReport; }
            set
            {
                _setting.Symbologies.UpcEanJan.CouponReport = (CouponReportMode)value;
                OnPropertyChanged();
            }
        }
        public bool UPCReducedQuietZone
        {
            get { return _setting.Symbologies.UpcEanJan.UPCReducedQuietZone; }
            set
            {
                _setting.Symbologies.UpcEanJan.UPCReducedQuietZone = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// QR Code has no cascade; its inverse mode is kept when the flag is cleared.
        /// </summary>
        public bool EnabledQRCode
        {
            get { return _setting.Symbologies.QRCode.Enabled; }
            set
            {
                _setting.Symbologies.QRCode.Enabled = value;
                OnPropertyChanged();
            }
        }

        public int QRCodeInverse
        {
            get { return (int)_setting.Symbologies.QRCode.Inverse; }
            set
            {
                _setting.Symbologies.QRCode.Inverse = (InverseEnum)value;
                OnPropertyChanged();
            }
        }

        public bool AustralianPostal_Enabled
        {
            get { return _setting.Symbologies.AustralianPostal.Enabled; }
            set
            {
                _setting.Symbologies.AustralianPostal.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The format is held as AusPostFormatEnum and survives turning Australian Postal off.
        /// </summary>
        public int AustralianPostal_PostFormat
        {
            get { return (int)_setting.Symbologies.AustralianPostal.Format; }
            set
            {
                _setting.Symbologies.AustralianPostal.Format = (AusPostFormatEnum)value;
                OnPropertyChanged();
            }
        }

        public bool Chinese2Of5_Enabled
        {
            get { return _setting.Symbologies.Chinese2Of5.Enabled; }
            set
            {
                _setting.Symbologies.Chinese2Of5.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Length1 is exposed as the minimum and Length2 as the maximum. The same convention holds
        /// for Codabar, Code11, Code93, Discrete 2 of 5 and Interleaved 2 of 5. Nothing keeps the
        /// minimum at or below the maximum, so setting 20 and then a maximum of 4 stores both as
        /// given.
        /// </summary>
        public int Chinese2Of5_MinimumLength
        {
            get { return _setting.Symbologies.Chinese2Of5.Length1; }
            set
            {
                _setting.Symbologies.Chinese2Of5.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Chinese2Of5_MaximumLength
        {
            get { return _setting.Symbologies.Chinese2Of5.Length2; }
            set
            {
                _setting.Symbologies.Chinese2Of5.Length2 = value;
                OnPropertyChanged();
            }
        }

        public bool Codabar_Enabled
        {
            get { return _setting.Symbologies.Codabar.Enabled; }
            set
            {
                _setting.Symbologies.Codabar.Enabled = value;
                OnPropertyChanged();
            }
        }
        public int Codabar_MinimumLength
        {
            get { return _setting.Symbologies.Codabar.Length1; }
            set
            {
                _setting.Symbologies.Codabar.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Codabar_MaximumLength
        {
            get { return _setting.Symbologies.Codabar.Length2; }
            set
            {
                _setting.Symbologies.Codabar.Length2 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The two Codabar editing flags are independent of each other and of Codabar_Enabled;
        /// neither setter changes the other.
        /// </summary>
        public bool Codabar_CLSIEditing
        {
            get { return _setting.Symbologies.Codabar.CLSIEditing; }
            set
            {
                _setting.Symbologies.Codabar.CLSIEditing = value;
                OnPropertyChanged();
            }
        }
        public bool Codabar_NOTISEditing
        {
            get { return _setting.Symbologies.Codabar.NOTISEditing; }
            set
            {
                _setting.Symbologies.Codabar.NOTISEditing = value;
                OnPropertyChanged();
            }
        }

        public bool Code11_Enabled
        {
            get { return _setting.Symbologies.Code11.Enabled; }
            set
            {
                _setting.Symbologies.Code11.Enabled = value;
                OnPropertyChanged();
            }
        }
        public int Code11_MinimumLength
        {
            get { return _setting.Symbologies.Code11.Length1; }
            set
            {
                _setting.Symbologies.Code11.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Code11_MaximumLength
        {
            get { return _setting.Symbologies.Code11.Length2; }
            set
            {
                _setting.Symbologies.Code11.Length2 = value;
                OnPropertyChanged();
            }
        } 
        /// <summary>
        /// Code11 verification is a VerifyCheckDigitMode enum, whereas Interleaved 2 of 5 uses a
        /// different enum, VerifyCheckDigit. The same int need not mean the same choice across the
        /// two.
        /// </summary>
        public int Code11_VerifyCheckDigit
        {
            get { return (int)_setting.Symbologies.Code11.VerifyCheckDigit; }
            set
            {
                _setting.Symbologies.Code11.VerifyCheckDigit = (VerifyCheckDigitMode)value;
                OnPropertyChanged();
            }
        }
        public bool Code11_ReportCheckDigit
        {
            get { return _setting.Symbologies.Code11.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.Code11.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Code93 exposes only an enable flag and a length pair; the lengths follow the minimum and
        /// maximum mapping noted for Chinese 2 of 5.
        /// </summary>
        public bool Code93_Enabled
        {
            get { return _setting.Symbologies.Code93.Enabled; }
            set
            {
                _setting.Symbologies.Code93.Enabled = value;
                OnPropertyChanged();
            }
        }
        public int Code93_MinimumLength
        {
            get { return _setting.Symbologies.Code93.Length1; }
            set
            {
                _setting.Symbologies.Code93.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Code93_MaximumLength
        {
            get { return _setting.Symbologies.Code93.Length2; }
            set
            {
                _setting.Symbologies.Code93.Length2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turning Composite off clears CC-C, CC-A/B and TLC-39 through their properties.
        /// UPC_CompositeMode and the GS1-128 emulation flag are left alone, and turning Composite
        /// back on restores none of the three.
        /// </summary>
        public bool Composite_Enabled
        {
            get { return _setting.Symbologies.Composite.Enabled; }
            set
            {
                _setting.Symbologies.Composite.Enabled = value;
                if(value == false)
                {
                    Composite_CC_C = false;
                    Composite_CC_A_B = false;
                    Composite_TLC_39 = false;
                }
                OnPropertyChanged();
            }
        }
        public bool Composite_CC_C
        {
            get { return _setting.Symbologies.Composite.CompositeCC_C; }
            set
            {
                _setting.Symbologies.Composite.CompositeCC_C = value;
                OnPropertyChanged();
            }
        }
        public bool Composite_CC_A_B
        {
            get { return _setting.Symbologies.Composite.CompositeCC_AB; }
            set
            {
                _setting.Symbologies.Composite.CompositeCC_AB = value;
                OnPropertyChanged();
            }
        }
        public bool Composite_TLC_39
        {
            get { return _setting.Symbologies.Composite.CompositeTLC_39; }
            set
            {
                _setting.Symbologies.Composite.CompositeTLC_39 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The UPC composite mode is a separate enum setting, untouched by the Composite cascade or
        /// by DisableAllBarcode.
        /// </summary>
        public int UPC_CompositeMode
        {
            get { return (int)_setting.Symbologies.Composite.UPCCompositeMode; }
            set
            {
                _setting.Symbologies.Composite.UPCCompositeMode = (UPCCompositeModeEnum)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Wraps the setting named GST128_EmulationMode_UCC_EAN128; it is independent of both the
        /// Composite enable flag and Code128's GS1_128 flag.
        /// </summary>
        public bool Composite_GS1_128_EmulationModeFor_UCC_EAN_Composite_Codes
        {
            get { return _setting.Symbologies.Composite.GST128_EmulationMode_UCC_EAN128; }
            set
            {
                _setting.Symbologies.Composite.GST128_EmulationMode_UCC_EAN128 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Discrete 2 of 5 has no cascade, and its length pair persists when it is turned off.
        /// </summary>
        public bool Discrete2Of5_Enabled
        {
            get { return _setting.Symbologies.Discrete2Of5.Enabled; }
            set
            {
                _setting.Symbologies.Discrete2Of5.Enabled = value;
                OnPropertyChanged();
            }
        }
        public int Discrete2Of5_MinimumLength
        {
            get { return _setting.Symbologies.Discrete2Of5.Length1; }
            set
            {
                _setting.Symbologies.Discrete2Of5.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Discrete2Of5_MaximumLength
        {
            get { return _setting.Symbologies.Discrete2Of5.Length2; }
            set
            {
                _setting.Symbologies.Discrete2Of5.Length2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turning GS1 DataBar off clears DataBar-14, Limited and Expanded through their
        /// properties. The Limited security level and the UPC/EAN conversion flag keep their
        /// values.
        /// </summary>
        public bool GS1_DataBar_Enabled
        {
            get { return _setting.Symbologies.GS1DataBar.Enabled; }
            set
            {
                _setting.Symbologies.GS1DataBar.Enabled = value;
                if(value == false)
                {
                    GS1_DataBar_14 = false;
                    GS1_DataBarLimited = false;
                    GS1_DataBar_Expanded = false;
                }
                OnPropertyChanged();
            }
        }
        public bool GS1_DataBar_14
        {
            get { return _setting.Symbologies.GS1DataBar.GS1_DataBar14; }
            set
            {
                _setting.Symbologies.GS1DataBar.GS1_DataBar14 = value;
                OnPropertyChanged();
            }
        }
        public bool GS1_DataBarLimited
        {
            get { return _setting.Symbologies.GS1DataBar.GS1_DataBarLimited; }
            set
            {
                _setting.Symbologies.GS1DataBar.GS1_DataBarLimited = value;
                OnPropertyChanged();
            }
        }
        public bool GS1_DataBar_Expanded
        {
            get { return _setting.Symbologies.GS1DataBar.GS1_DataBarExpanded; }
            set
            {
                _setting.Symbologies.GS1DataBar.GS1_DataBarExpanded = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One of the three options exposed as the enum type itself rather than an int, so no cast
        /// happens here. A view can pair it with SecurityLevelTypeValues to list the choices.
        /// </summary>
        public SecurityLevel GS1_DataBar_LimitedSecurityLevel
        {
            get { return _setting.Symbologies.GS1DataBar.GS1_DataBarLimitedSecurityLevel; }
            set
            {
                _setting.Symbologies.GS1DataBar.GS1_DataBarLimitedSecurityLevel = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Built anew on every read: Enum.GetValues returns the members in order of their
        /// underlying values, and Cast gives them the typed form. No notification is ever raised
        /// for it, which suffices because the member set is fixed at compile time.
        /// </summary>
        public IEnumerable<SecurityLevel> SecurityLevelTypeValues => Enum.GetValues(typeof(SecurityLevel)).Cast<SecurityLevel>();

        /// <summary>
        /// Conversion to UPC/EAN is stored independently of the DataBar subtype flags and is not
        /// cleared by the DataBar cascade.
        /// </summary>
        public bool ConvertGS1_DataBarTo_UPC_EAN
        {
            get { return _setting.Symbologies.GS1DataBar.ConvertGS1DataBarToUPC_EAN; }
            set
            {
                _setting.Symbologies.GS1DataBar.ConvertGS1DataBarToUPC_EAN = value;
                OnPropertyChanged();
            }
        }

        public bool HanXin_Enabled
        {
            get { return _setting.Symbologies.HanXin.Enabled; }
            set
            {
                _setting.Symbologies.HanXin.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Han Xin's inverse is stored in HanXinInverse but uses the shared InverseEnum, so its
        /// ints match those of the other inverse options.
        /// </summary>
        public int HanXin_Inverse
        {
            get { return (int)_setting.Symbologies.HanXin.HanXinInverse; }
            set
            {
                _setting.Symbologies.HanXin.HanXinInverse = (InverseEnum)value;
                OnPropertyChanged();
            }
        }

        public bool Interleaved2Of5_Enabled
        {
            get { return _setting.Symbologies.Interleaved2of5.Enabled; }
            set
            {
                _setting.Symbologies.Interleaved2of5.Enabled = value;
                OnPropertyChanged();
            }
        }
        public int Interleaved2Of5_MinimumLength
        {
            get { return _setting.Symbologies.Interleaved2of5.Length1; }
            set
            {
                _setting.Symbologies.Interleaved2of5.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Interleaved2Of5_MaximumLength
        {
            get { return _setting.Symbologies.Interleaved2of5.Length2; }
            set
            {
                _setting.Symbologies.Interleaved2of5.Length2 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Cast to the VerifyCheckDigit enum, which differs from the VerifyCheckDigitMode enum used
        /// by Code11.
        /// </summary>
        public int Interleaved2Of5_VerifyCheckDigit
        {
            get { return (int)_setting.Symbologies.Interleaved2of5.VerifyCheckDigit; }
            set
            {
                _setting.Symbologies.Interleaved2of5.VerifyCheckDigit = (VerifyCheckDigit)value;
                OnPropertyChanged();
            }
        }
        public bool Interleaved2Of5_ReportCheckDigit
        {
            get { return _setting.Symbologies.Interleaved2of5.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.Interleaved2of5.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The EAN-13 conversion flag is stored whatever the length or check-digit settings are;
        /// this class relates none of them.
        /// </summary>
        public bool Interleaved2Of5_Convert_I_2_Of_5_To_EAN_13
        {
            get { return _setting.Symbologies.Interleaved2of5.Convert_I_2_Of_5_To_EAN13; }
            set
            {
                _setting.Symbologies.Interleaved2of5.Convert_I_2_Of_5_To_EAN13 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// InterleavedSecurityLevel is independent of the global SecurityLevelsEnum option and of
        /// the GS1 DataBar Limited level; each is stored separately.
        /// </summary>
        public int Interleaved2Of5_SecurityLevel
        {
            get { return (int)_setting.Symbologies.Interleaved2of5.SecurityLevel; }
            set
            {
                _setting.Symbologies.Interleaved2of5.SecurityLevel = (InterleavedSecurityLevel)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The Interleaved 2 of 5 reduced quiet zone is one of four per-symbology quiet-zone flags,
        /// none linked to the global QuietZoneLevel.
        /// </summary>
        public bool Interleaved2Of5_I_2_Of_5_ReducedQuietZone
        {
            get { return _setting.Symbologies.Interleaved2of5.ReducedQuietZone; }
            set
            {
                _setting.Symbologies.Interleaved2of5.ReducedQuietZone = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Japan Postal, Korean 3 of 5, Maxicode, Micro QR, PDF417, UPU FICS and the four-state
        /// mail symbology expose only an enable flag here.
        /// </summary>
        public bool JapanPostal_Enabled
        {
            get { return _setting.Symbologies.JapanPostal.Enabled; }
            set
            {
                _setting.Symbologies.JapanPostal.Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool Korean3Of5_Enabled
        {
            get { return _setting.Symbologies.Korean3Of5.Enabled; }
            set
            {
                _setting.Symbologies.Korean3Of5.Enabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Matrix 2 of 5 keeps the raw Length1 and Length2 names. Its redundancy and check-digit
        /// options are plain bools, unlike MSI's enum-based check digits.
        /// </summary>
        public bool Matrix2Of5_Enabled
        {
            get { return _setting.Symbologies.Matrix2Of5.Enabled; }
            set
            {
                _setting.Symbologies.Matrix2Of5.Enabled = value;
                OnPropertyChanged();
            }
        }
        public int Matrix2Of5_Length1
        {
            get { return _setting.Symbologies.Matrix2Of5.Length1; }
            set
            {
                _setting.Symbologies.Matrix2Of5.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int Matrix2Of5_Length2
        {
            get { return _setting.Symbologies.Matrix2Of5.Length2; }
            set
            {
                _setting.Symbologies.Matrix2Of5.Length2 = value;
                OnPropertyChanged();
            }
        }
        public bool Matrix2Of5_Redundancy
        {
            get { return _setting.Symbologies.Matrix2Of5.Redundancy; }
            set
            {
                _setting.Symbologies.Matrix2Of5.Redundancy = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Verify and report are separate flags here, and neither setter adjusts the other.
        /// </summary>
        public bool Matrix2Of5_VerifyCheckDigit
        {
            get { return _setting.Symbologies.Matrix2Of5.VerifyCheckDigit; }
            set
            {
                _setting.Symbologies.Matrix2Of5.VerifyCheckDigit = value;
                OnPropertyChanged();
            }
        }
        public bool Matrix2Of5_ReportCheckDigit
        {
            get { return _setting.Symbologies.Matrix2Of5.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.Matrix2Of5.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }

        public bool Maxicode_Enabled
        {
            get { return _setting.Symbologies.Maxicode.Enabled; }
            set
            {
                _setting.Symbologies.Maxicode.Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool MicroPDF417_Enabled
        {
            get { return _setting.Symbologies.MicroPdf417.Enabled; }
            set
            {
                _setting.Symbologies.MicroPdf417.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Code128 emulation for MicroPDF417 is kept when MicroPDF417 is turned off.
        /// </summary>
        public bool MicroPDF417_Code128Emulation
        {
            get { return _setting.Symbologies.MicroPdf417.Code128Emulation; }
            set
            {
                _setting.Symbologies.MicroPdf417.Code128Emulation = value;
                OnPropertyChanged();
            }
        }

        public bool MicroQR_Enabled
        {
            get { return _setting.Symbologies.MicroQR.Enabled; }
            set
            {
                _setting.Symbologies.MicroQR.Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool MSI_Enabled
        {
            get { return _setting.Symbologies.MSI.Enabled; }
            set
            {
                _setting.Symbologies.MSI.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The MSI length pair is unchecked, like every other pair in this class.
        /// </summary>
        public int MSI_Length1
        {
            get { return _setting.Symbologies.MSI.Length1; }
            set
            {
                _setting.Symbologies.MSI.Length1 = value;
                OnPropertyChanged();
            }
        }
        public int MSI_Length2
        {
            get { return _setting.Symbologies.MSI.Length2; }
            set
            {
                _setting.Symbologies.MSI.Length2 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// MSI splits check digits into two enums, CheckDigitOptionEnum for the option and
        /// CheckDigitAlgorithmEnum for the scheme. Each is cast and stored on its own, and this
        /// class does not relate one to the other.
        /// </summary>
        public int MSI_CheckDigit
        {
            get { return (int)_setting.Symbologies.MSI.CheckDigitOption; }
            set
            {
                _setting.Symbologies.MSI.CheckDigitOption = (CheckDigitOptionEnum)value;
                OnPropertyChanged();
            }
        }
        public int MSI_CheckDigitScheme
        {
            get { return (int)_setting.Symbologies.MSI.CheckDigitAlgorithm; }
            set
            {
                _setting.Symbologies.MSI.CheckDigitAlgorithm = (CheckDigitAlgorithmEnum)value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Reporting the MSI check digit is a bool stored independently of both enum settings
        /// above.
        /// </summary>
        public bool MSI_ReportCheckDigit
        {
            get { return _setting.Symbologies.MSI.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.MSI.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }

        public bool NetherlandsKIXCode_Enabled
        {
            get { return _setting.Symbologies.NetherlandsKIXCode.Enabled; }
            set
            {
                _setting.Symbologies.NetherlandsKIXCode.Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool PDF417_Enabled
        {
            get { return _setting.Symbologies.PDF417.Enabled; }
            set
            {
                _setting.Symbologies.PDF417.Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool UKPostal_Enabled
        {
            get { return _setting.Symbologies.UKPostal.Enabled; }
            set
            {
                _setting.Symbologies.UKPostal.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// UK Postal reporting persists when UK Postal is turned off.
        /// </summary>
        public bool UKPostal_ReportCheckDigit
        {
            get { return _setting.Symbologies.UKPostal.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.UKPostal.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }

        public bool UPU_FICS_Postal_Enabled
        {
            get { return _setting.Symbologies.UPUFICSPostal.Enabled; }
            set
            {
                _setting.Symbologies.UPUFICSPostal.Enabled = value;
                OnPropertyChanged();
            }
        }

        public bool USPS4CBOneCodeIntelligentMail_Enabled
        {
            get { return _setting.Symbologies.USPS4CBOneCodeIntelligentMail.Enabled; }
            set
            {
                _setting.Symbologies.USPS4CBOneCodeIntelligentMail.Enabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turning US Postal off clears Postnet and Planet through their properties.
        /// ReportCheckDigit keeps its value, and turning US Postal back on restores neither
        /// subtype.
        /// </summary>
        public bool USPostal_Enabled
        {
            get { return _setting.Symbologies.USPostal.Enabled; }
            set
            {
                _setting.Symbologies.USPostal.Enabled = value;
                if(value == false)
                {
                    USPostal_USPostnet = false;
                    USPostal_USPlanet = false;
                }
                OnPropertyChanged();
            }
        }
        public bool USPostal_USPostnet
        {
            get { return _setting.Symbologies.USPostal.USPostnet; }
            set
            {
                _setting.Symbologies.USPostal.USPostnet = value;
                OnPropertyChanged();
            }
        }
        public bool USPostal_USPlanet
        {
            get { return _setting.Symbologies.USPostal.USPlanet; }
            set
            {
                _setting.Symbologies.USPostal.USPlanet = value;
                OnPropertyChanged();
            }
        }
        public bool USPostal_ReportCheckDigit
        {
            get { return _setting.Symbologies.USPostal.ReportCheckDigit; }
            set
            {
                _setting.Symbologies.USPostal.ReportCheckDigit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Preamble and Postamble strings go through verbatim, including null or empty values; no
        /// trimming, escaping or length check happens here.
        /// </summary>
        public string Preamble
        {
            get { return _setting.DataTransmissionSettings.Preamble; }
            set
            {
                _setting.DataTransmissionSettings.Preamble = value;
                OnPropertyChanged();
            }
        }

        public string Postamble
        {
            get { return _setting.DataTransmissionSettings.Postamble; }
            set
            {
                _setting.DataTransmissionSettings.Postamble = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The post-scan action maps to PostScanActionKeys through the usual unchecked int cast.
        /// </summary>
        public int PostScanAction
        {
            get { return (int)_setting.DataTransmissionSettings.PostScanAction; }
            set
            {
                _setting.DataTransmissionSettings.PostScanAction = (PostScanActionKeys)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The code ID option maps to TransmitCodeIDType; TransmitNoReadMessage below is an
        /// unrelated bool.
        /// </summary>
        public int TransmitCodeID
        {
            get { return (int)_setting.DataTransmissionSettings.TransmitCodeID; }
            set
            {
                _setting.DataTransmissionSettings.TransmitCodeID = (TransmitCodeIDType)value;
                OnPropertyChanged();
            }
        }

        public bool TransmitNoReadMessage
        {
            get { return _setting.DataTransmissionSettings.TransmitNoReadMessage; }
            set
            {
                _setting.DataTransmissionSettings.TransmitNoReadMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The output encoding is held as EncodingTypes and exposed as an int, cast unchecked like
        /// the other enum options.
        /// </summary>
        public int Encoding
        {
            get { return (int)_setting.DataTransmissionSettings.Encoding; }
            set
            {
                _setting.DataTransmissionSettings.Encoding = (EncodingTypes)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The four DataEditing strings are independent, one per output path, and each passes
        /// through verbatim, null included.
        /// </summary>
        public string DataEditing_ToughpadApi
        {
            get { return _setting.DataTransmissionSettings.DataEditing.ToughpadApi; }
            set
            {
                _setting.DataTransmissionSettings.DataEditing.ToughpadApi = value;
                OnPropertyChanged();
            }
        }

        public string DataEditing_IntentOutput
        {
            get { return _setting.DataTransmissionSettings.DataEditing.IntentOutput; }
            set
            {
                _setting.DataTransmissionSettings.DataEditing.IntentOutput = value;
                OnPropertyChanged();
            }
        }
        public string DataEditing_KeyboardWedge
        {
            get { return _setting.DataTransmissionSettings.DataEditing.KeyboardWedge; }
            set
            {
                _setting.DataTransmissionSettings.DataEditing.KeyboardWedge = value;
                OnPropertyChanged();
            }
        }
        public string DataEditing_IPOutput
        {
            get { return _setting.DataTransmissionSettings.DataEditing.IPOutput; }
            set
            {
                _setting.DataTransmissionSettings.DataEditing.IPOutput = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Besides its own notification, the setter announces the four availability flags. Those
        /// flags are computed from TriggerMode and have no storage, so without these calls bindings
        /// would keep showing the previous mode's answer. Example: switching to ContinuousUses
        /// makes IsTimeoutBetweenDecodesEnabled true and both decode-timeout flags false. Any new
        /// flag that reads TriggerMode needs its own call added here.
        /// </summary>
        public int TriggerMode
        {
            get { return (int)_setting.ReaderSettings.TriggerMode; }
            set
            {
                _setting.ReaderSettings.TriggerMode = (TriggerModeEnum)value;
                OnPropertyChanged();
                // These calls pass an expression naming each computed property, rather than
                // relying on the parameterless form used for TriggerMode itself.
                OnPropertyChanged(() => IsDecodeTimeoutEnabled);
                OnPropertyChanged(() => IsDecodeTimeoutPeriodEnabled);
                OnPropertyChanged(() => IsTimeoutBetweenDecodesEnabled);
                OnPropertyChanged(() => IsContinuousDecodeIntervalEnabled);
            }
        }

        public bool PicklistMode
        {
            get { return _setting.ReaderSettings.PicklistMode; }
            set
            {
                _setting.ReaderSettings.PicklistMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The stored DecodeTimeout value is kept whatever the trigger mode; the availability flag
        /// below only tells the view whether it applies.
        /// </summary>
        public bool DecodeTimeout
        {
            get { return _setting.ReaderSettings.DecodeTimeout; }
            set
            {
                _setting.ReaderSettings.DecodeTimeout = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// True only for Manual and ContinuousMobilePhoneModeHandsFree. It compares through the int
        /// TriggerMode property, so a stored value that names no member makes it false.
        /// </summary>
        public bool IsDecodeTimeoutEnabled
        {
            get { return TriggerMode == (int)TriggerModeEnum.Manual || TriggerMode == (int)TriggerModeEnum.ContinuousMobilePhoneModeHandsFree; }
        }

        /// <summary>
        /// The period is kept even when trigger mode disables it, so switching back to Manual shows
        /// the earlier value again.
        /// </summary>
        public uint DecodeTimeoutPeriod
        {
            get { return _setting.ReaderSettings.DecodeTimeoutPeriod; }
            set
            {
                _setting.ReaderSettings.DecodeTimeoutPeriod = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Uses the same two-mode test as IsDecodeTimeoutEnabled, so the two always agree. It does
        /// not depend on whether DecodeTimeout itself is on.
        /// </summary>
        public bool IsDecodeTimeoutPeriodEnabled
        {
            get { return TriggerMode == (int)TriggerModeEnum.Manual || TriggerMode == (int)TriggerModeEnum.ContinuousMobilePhoneModeHandsFree; }
        }

        /// <summary>
        /// Stored in every trigger mode; only IsTimeoutBetweenDecodesEnabled reflects whether it
        /// applies.
        /// </summary>
        public uint TimeoutBetweenDecodes
        {
            get { return _setting.ReaderSettings.TimeoutBetweenDecodes; }
            set
            {
                _setting.ReaderSettings.TimeoutBetweenDecodes = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// True only under ContinuousUses; refreshed by the TriggerMode setter.
        /// </summary>
        public bool IsTimeoutBetweenDecodesEnabled
        {
            get { return TriggerMode == (int)TriggerModeEnum.ContinuousUses; }
        }

        public uint ContinuousDecodeInterval
        {
            get { return _setting.ReaderSettings.ContinuousDecodeInterval; }
            set
            {
                _setting.ReaderSettings.ContinuousDecodeInterval = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// True only under ContinuousMD. Like the other availability flags, it has no setter and is
        /// announced only from TriggerMode.
        /// </summary>
        public bool IsContinuousDecodeIntervalEnabled
        {
            get { return TriggerMode == (int)TriggerModeEnum.ContinuousMD; }
        }

        public bool Illumination
        {
            get { return _setting.ReaderSettings.Illumination; }
            set
            {
                _setting.ReaderSettings.Illumination = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The power level is a uint with no range applied here, and it is stored even while
        /// Illumination is off.
        /// </summary>
        public uint IlluminationPowerLevel
        {
            get { return _setting.ReaderSettings.IlluminationPowerLevel; }
            set
            {
                _setting.ReaderSettings.IlluminationPowerLevel = value;
                OnPropertyChanged();
            }
        }

        public bool MotionIllumination
        {
            get { return _setting.ReaderSettings.MotionIllumination; }
            set
            {
                _setting.ReaderSettings.MotionIllumination = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The 1D inverse mode uses the shared InverseEnum, so its ints line up with the
        /// DataMatrix, QR Code and Han Xin inverse options.
        /// </summary>
        public int Inverse1DMode
        {
            get { return (int)_setting.ReaderSettings.Inverse1DMode; }
            set
            {
                _setting.ReaderSettings.Inverse1DMode = (InverseEnum)value;
                OnPropertyChanged();
            }
        }

        public bool Fuzzy1DProcessing
        {
            get { return _setting.ReaderSettings.Fuzzy1DProcessing; }
            set
            {
                _setting.ReaderSettings.Fuzzy1DProcessing = value;
                OnPropertyChanged();
            }
        }

        public bool MobilePhoneDisplayMode
        {
            get { return _setting.ReaderSettings.MobilePhoneDisplayMode; }
            set
            {
                _setting.ReaderSettings.MobilePhoneDisplayMode = value;
                OnPropertyChanged();
            }
        }

        public bool DecodeAimingPattern
        {
            get { return _setting.ReaderSettings.DecodeAimingPattern; }
            set
            {
                _setting.ReaderSettings.DecodeAimingPattern = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Wraps the setting named HandsFreeDocedeAimingPattern. It is stored separately from
        /// DecodeAimingPattern, and neither setter changes the other.
        /// </summary>
        public bool HandsFreeDecodeAimingPattern
        {
            get { return _setting.ReaderSettings.HandsFreeDocedeAimingPattern; }
            set
            {
                _setting.ReaderSettings.HandsFreeDocedeAimingPattern = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Audio feedback maps to AudioFeedbackEnum; the haptic and LED flags below are independent
        /// bools.
        /// </summary>
        public int AudioFeedback
        {
            get { return (int)_setting.ReaderSettings.AudioFeedback; }
            set
            {
                _setting.ReaderSettings.AudioFeedback = (AudioFeedbackEnum)value;
                OnPropertyChanged();
            }
        }

        public bool HapticFeedback
        {
            get { return _setting.ReaderSettings.HapticFeedback; }
            set
            {
                _setting.ReaderSettings.HapticFeedback = value;
                OnPropertyChanged();
            }
        }

        public bool LEDFeedback
        {
            get { return _setting.ReaderSettings.LEDFeedback; }
            set
            {
                _setting.ReaderSettings.LEDFeedback = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The barcode count and full-read flag are stored independently of this flag, so turning
        /// multi-decode off does not reset them.
        /// </summary>
        public bool MultiDecodeMode_Enabled
        {
            get { return _setting.ReaderSettings.MultiDecodeMode.Enabled; }
            set
            {
                _setting.ReaderSettings.MultiDecodeMode.Enabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The unsigned count accepts zero and has no upper bound here.
        /// </summary>
        public uint MultiDecodeMode_BarCodesToRead
        {
            get { return _setting.ReaderSettings.MultiDecodeMode.BarCodesToRead; }
            set
            {
                _setting.ReaderSettings.MultiDecodeMode.BarCodesToRead = value;
                OnPropertyChanged();
            }
        }
        public bool MultiDecodeMode_FullReadMode
        {
            get { return _setting.ReaderSettings.MultiDecodeMode.FullReadMode; }
            set
            {
                _setting.ReaderSettings.MultiDecodeMode.FullReadMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Exposed as the enum type itself and paired with the list below for the view. It is
        /// unrelated to the numeric supplemental redundancy and the Matrix 2 of 5 redundancy flag.
        /// </summary>
        public RedundancyLevelEnum RedundancyLevel
        {
            get { return _setting.SecurityLevels.RedundancyLevel; }
            set
            {
                _setting.SecurityLevels.RedundancyLevel = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Rebuilt on each read from Enum.GetValues, in underlying-value order, like the other
        /// value lists.
        /// </summary>
        public IEnumerable<RedundancyLevelEnum> RedundancyLevelEnumTypeValues => Enum.GetValues(typeof(RedundancyLevelEnum)).Cast<RedundancyLevelEnum>();

        /// <summary>
        /// The global security level is held as SecurityLevelsEnum and exposed as an int. It is
        /// separate from the GS1 DataBar Limited level and the Interleaved 2 of 5 level.
        /// </summary>
        public int SecurityLevel
        {
            get { return (int)_setting.SecurityLevels.SecurityLevel; }
            set
            {
                _setting.SecurityLevels.SecurityLevel = (SecurityLevelsEnum)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The third option exposed as its own enum type, with its member list on the line after
        /// it.
        /// </summary>
        public IntercharacterGapSizeEnum IntercharacterGapSize
        {
            get { return _setting.SecurityLevels.IntercharacterGapSize; }
            set
            {
                _setting.SecurityLevels.IntercharacterGapSize = value;
                OnPropertyChanged();
            }
        }
        public IEnumerable<IntercharacterGapSizeEnum> IntercharacterGapSizeEnumTypeValues => Enum.GetValues(typeof(IntercharacterGapSizeEnum)).Cast<IntercharacterGapSizeEnum>();

        /// <summary>
        /// The global quiet zone level is separate from the per-symbology reduced-quiet-zone flags
        /// for Code39, Code128, UPC and Interleaved 2 of 5; none of these setters changes another.
        /// </summary>
        public int QuietZoneLevel
        {
            get { return (int)_setting.SecurityLevels.QuietZoneLevel; }
            set
            {
                _setting.SecurityLevels.QuietZoneLevel = (QuietZoneLevels)value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The intent flag and the action, category and delivery settings are stored independently.
        /// The names stay stored while the flag is off, and null or empty strings pass straight
        /// through.
        /// </summary>
        public bool IntentOutput
        {
            get { return _setting.IntentOutputSettings.IntentOutput; }
            set
            {
                _setting.IntentOutputSettings.IntentOutput = value;
                OnPropertyChanged();
            }
        }
        public string IntentActionName
        {
            get { return _setting.IntentOutputSettings.IntentActionName; }
            set
            {
                _setting.IntentOutputSettings.IntentActionName = value;
                OnPropertyChanged();
            }
        }
        public string IntentCategoryName
        {
            get { return _setting.IntentOutputSettings.IntentCategoryName; }
            set
            {
                _setting.IntentOutputSettings.IntentCategoryName = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The delivery type maps to the IntentDeliveryType enum through the same unchecked int
        /// cast as the other enum options.
        /// </summary>
        public int IntentDeliveryType
        {
            get { return (int)_setting.IntentOutputSettings.IntentDeliveryType; }
            set
            {
                _setting.IntentOutputSettings.IntentDeliveryType = (IntentDeliveryType)value;
                OnPropertyChanged();
            }
        }
    }
}
