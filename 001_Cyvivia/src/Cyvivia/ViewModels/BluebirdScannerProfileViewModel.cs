/*
 * Exposes one BluebirdScannerSetting object to data binding as a flat set of properties, each of
 * which reads and writes a single member inside the object's SymbologySettings or FixVolumeMode
 * groups. The constructor rejects null and stores the object, and no property keeps a value of its
 * own, so every getter returns whatever the settings currently hold. Every setter assigns first
 * and then passes the property's own name to OnPropertyChanged. Enum-typed settings are surfaced
 * as int and converted by plain casts in both directions, with no range or consistency checks
 * anywhere in the class.
 */
using Symbology_Shared.Bluebird;
using System;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Viewmodal for configuring the Bluebird scanner options
    /// </summary>
    public class BluebirdScannerProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// The settings object that every property reads and writes. It is assigned only in the
        /// constructor, after the null check, so accessors use it without testing it. The nested
        /// SymbologySettings and FixVolumeMode references are also dereferenced unchecked, so if
        /// either were null, the first access through them would throw NullReferenceException.
        /// </summary>
        private BluebirdScannerSetting settings;

        /// <summary>
        /// Initialises the Bluebird scanner viewmodal
        /// </summary>
        /// <param name="scannerSettings">The settings that should be displayed</param>
        public BluebirdScannerProfileViewModel(BluebirdScannerSetting scannerSettings)
        {
            // Null is rejected before anything is stored, so construction either fails outright or
            // yields a usable field. The exception is created with the parameterless constructor,
            // so its ParamName is null.
            if (scannerSettings == null)
            {
                throw new ArgumentNullException();
            }
            // From here on, every setter writes into this object as each edit happens. This class
            // has no separate apply, cancel or copy step.
            this.settings = scannerSettings;
        }

        /// <summary>
        /// This is the pattern shared by every property below: the getter reads the setting live,
        /// and the setter assigns and then notifies. The setter never compares the new value with
        /// the old one, so assigning the current value again still produces a notification.
        /// </summary>
        public bool UPCA_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.UPCA.Enabled;
            }
            set
            {
                // Assigning before notifying matters here. A listener that reacts to the
                // notification by reading UPCA_Enabled gets the new value, because the getter
                // reads straight from the settings.
                this.settings.SymbologySettings.UPCA.Enabled = value;
                // The literal has to match the property name exactly. If the property is renamed
                // and this string is not, the name passed to OnPropertyChanged no longer
                // identifies the property that changed.
                this.OnPropertyChanged("UPCA_Enabled");
            }
        }
        /// <summary>
        /// This flag is stored independently of UPCA_Enabled, and turning Enabled off leaves it
        /// unchanged.
        /// </summary>
        public bool UPCA_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.UPCA.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.UPCA.CheckDigitTransmit = value;
                this.OnPropertyChanged("UPCA_CheckDigitTransmit");
            }
        }
        /// <summary>
        /// This enum setting is exposed as an int. Reading casts the PreambleEnum to its underlying
        /// number, and writing casts the number back. A C# enum cast does not validate, so setting
        /// 7 stores (PreambleEnum)7 whether or not such a member is defined, and the getter then
        /// returns 7.
        /// </summary>
        public int UPCA_Preamble
        {
            get
            {
                return (int)this.settings.SymbologySettings.UPCA.Preamble;
            }
            set
            {
                this.settings.SymbologySettings.UPCA.Preamble = (PreambleEnum)value;
                this.OnPropertyChanged("UPCA_Preamble");
            }
        }

        /// <summary>
        /// The UPCE group mirrors UPCA with Enabled, CheckDigitTransmit and Preamble. These
        /// properties are bound to SymbologySettings.UPCE, so editing them never touches the UPCA
        /// values.
        /// </summary>
        public bool UPCE_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.UPCE.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.UPCE.Enabled = value;
                this.OnPropertyChanged("UPCE_Enabled");
            }
        }
        /// <summary>
        /// This setter notifies only UPCE_CheckDigitTransmit and never the matching UPCA property,
        /// even though the two look alike in a UI.
        /// </summary>
        public bool UPCE_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.UPCE.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.UPCE.CheckDigitTransmit = value;
                this.OnPropertyChanged("UPCE_CheckDigitTransmit");
            }
        }
        /// <summary>
        /// This uses the same cast round-trip and the same PreambleEnum type as UPCA_Preamble, so a
        /// given number names the same enum member in both properties.
        /// </summary>
        public int UPCE_Preamble
        {
            get
            {
                return (int)this.settings.SymbologySettings.UPCE.Preamble;
            }
            set
            {
                this.settings.SymbologySettings.UPCE.Preamble = (PreambleEnum)value;
                this.OnPropertyChanged("UPCE_Preamble");
            }
        }

        /// <summary>
        /// This is a third group with the same three settings, read from SymbologySettings.UPCE1.
        /// </summary>
        public bool UPCE1_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.UPCE1.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.UPCE1.Enabled = value;
                this.OnPropertyChanged("UPCE1_Enabled");
            }
        }
        public bool UPCE1_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.UPCE1.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.UPCE1.CheckDigitTransmit = value;
                this.OnPropertyChanged("UPCE1_CheckDigitTransmit");
            }
        }
        /// <summary>
        /// Any int is cast into PreambleEnum unchecked, exactly as in the UPCA and UPCE variants.
        /// </summary>
        public int UPCE1_Preamble
        {
            get
            {
                return (int)this.settings.SymbologySettings.UPCE1.Preamble;
            }
            set
            {
                this.settings.SymbologySettings.UPCE1.Preamble = (PreambleEnum)value;
                this.OnPropertyChanged("UPCE1_Preamble");
            }
        }


        /// <summary>
        /// The conversion flags sit directly on SymbologySettings, not inside the UPCE or UPCE1
        /// groups. Toggling one notifies only its own name, so it sends no notice for UPCE_Enabled
        /// or UPCA_Enabled.
        /// </summary>
        public bool ConvertUPCEToUPCA
        {
            get
            {
                return this.settings.SymbologySettings.ConvertUPCEToUPCA;
            }
            set
            {
                this.settings.SymbologySettings.ConvertUPCEToUPCA = value;
                this.OnPropertyChanged("ConvertUPCEToUPCA");
            }
        }

        /// <summary>
        /// This flag is stored in its own member, separate from ConvertUPCEToUPCA. Nothing here
        /// keeps the two flags in step, so they can be set in any combination.
        /// </summary>
        public bool ConvertUPCE1ToUPCA
        {
            get
            {
                return this.settings.SymbologySettings.ConvertUPCE1ToUPCA;
            }
            set
            {
                this.settings.SymbologySettings.ConvertUPCE1ToUPCA = value;
                this.OnPropertyChanged("ConvertUPCE1ToUPCA");
            }
        }


        /// <summary>
        /// The EAN8 group exposes an Enabled flag and one extension flag.
        /// </summary>
        public bool EAN8_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.EAN8.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.EAN8.Enabled = value;
                this.OnPropertyChanged("EAN8_Enabled");
            }
        }
        /// <summary>
        /// The property name and the setting name differ here: EAN8_Extend maps to EAN8.EAN8Extend.
        /// The string given to OnPropertyChanged follows the property name, which is the name
        /// bindings must use.
        /// </summary>
        public bool EAN8_Extend
        {
            get
            {
                return this.settings.SymbologySettings.EAN8.EAN8Extend;
            }
            set
            {
                this.settings.SymbologySettings.EAN8.EAN8Extend = value;
                this.OnPropertyChanged("EAN8_Extend");
            }
        }

        /// <summary>
        /// The EAN13 group exposes only its Enabled flag through this viewmodel.
        /// </summary>
        public bool EAN13_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.EAN13.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.EAN13.Enabled = value;
                this.OnPropertyChanged("EAN13_Enabled");
            }
        }

        /// <summary>
        /// This is a top-level enum on SymbologySettings, converted through CouponReportEnum. Any
        /// int is accepted and cast, as for the other enum-backed properties, so setting -1 stores
        /// (CouponReportEnum)(-1).
        /// </summary>
        public int CouponReport
        {
            get
            {
                return (int)this.settings.SymbologySettings.CouponReport;
            }
            set
            {
                this.settings.SymbologySettings.CouponReport = (CouponReportEnum)value;
                this.OnPropertyChanged("CouponReport");
            }
        }

        /// <summary>
        /// BookLandEAN has its own Enabled flag, separate from EAN13_Enabled. Neither setter
        /// affects the other.
        /// </summary>
        public bool BookLandEAN_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.BookLandEAN.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.BookLandEAN.Enabled = value;
                this.OnPropertyChanged("BookLandEAN_Enabled");
            }
        }
        /// <summary>
        /// Format is cast through BooklandISBNFormatEnum. Reading returns the enum's numeric value,
        /// so a binding to this property works with numbers, not enum member names.
        /// </summary>
        public int BookLandEAN_Format
        {
            get
            {
                return (int)this.settings.SymbologySettings.BookLandEAN.Format;
            }
            set
            {
                this.settings.SymbologySettings.BookLandEAN.Format = (BooklandISBNFormatEnum)value;
                this.OnPropertyChanged("BookLandEAN_Format");
            }
        }

        /// <summary>
        /// This is another flag held at the top level of SymbologySettings rather than in a
        /// per-symbology group.
        /// </summary>
        public bool EANTransmitISSN
        {
            get
            {
                return this.settings.SymbologySettings.EANTransmitISSN;
            }
            set
            {
                this.settings.SymbologySettings.EANTransmitISSN = value;
                this.OnPropertyChanged("EANTransmitISSN");
            }
        }

        /// <summary>
        /// Code is cast through SupplementalCodeEnum. The three SupplementalCode properties each
        /// notify only their own name.
        /// </summary>
        public int SupplementalCode_Code
        {
            get
            {
                return (int)this.settings.SymbologySettings.SupplementalCode.Code;
            }
            set
            {
                this.settings.SymbologySettings.SupplementalCode.Code = (SupplementalCodeEnum)value;
                this.OnPropertyChanged("SupplementalCode_Code");
            }
        }
        /// <summary>
        /// Unlike most numeric settings here, Redundancy is already an int and is passed through
        /// without a cast. No bounds are applied, so negative or very large values reach the
        /// settings unchanged.
        /// </summary>
        public int SupplementalCode_Redundancy
        {
            get
            {
                return this.settings.SymbologySettings.SupplementalCode.Redundancy;
            }
            set
            {
                this.settings.SymbologySettings.SupplementalCode.Redundancy = value;
                this.OnPropertyChanged("SupplementalCode_Redundancy");
            }
        }
        /// <summary>
        /// This is a plain bool inside the SupplementalCode group, and it has no link to Code or
        /// Redundancy.
        /// </summary>
        public bool SupplementalCode_AIMID
        {
            get
            {
                return this.settings.SymbologySettings.SupplementalCode.AIMID;
            }
            set
            {
                this.settings.SymbologySettings.SupplementalCode.AIMID = value;
                this.OnPropertyChanged("SupplementalCode_AIMID");
            }
        }



        /// <summary>
        /// Code39 is the first group with length limits. The viewmodel does not tie Enabled to the
        /// other Code39 settings, so they stay readable and writable while Enabled is false.
        /// </summary>
        public bool Code39_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.Code39.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.Code39.Enabled = value;
                this.OnPropertyChanged("Code39_Enabled");
            }
        }
        /// <summary>
        /// The minimum and maximum lengths are independent int properties. Nothing here enforces
        /// MinLength &lt;= MaxLength, so setting MinLength to 20 while MaxLength is 10 stores both
        /// values as given, and each setter notifies only its own name.
        /// </summary>
        public int Code39_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.Code39.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.Code39.MinLength = value;
                this.OnPropertyChanged("Code39_MinLength");
            }
        }
        /// <summary>
        /// MaxLength is stored as given with no lower bound, so 0 or a negative number passes
        /// straight through.
        /// </summary>
        public int Code39_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.Code39.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.Code39.MaxLength = value;
                this.OnPropertyChanged("Code39_MaxLength");
            }
        }
        /// <summary>
        /// CheckDigit and CheckDigitTransmit are two separate flags. Setting CheckDigit to false
        /// leaves CheckDigitTransmit unchanged, and neither setter notifies for the other.
        /// </summary>
        public bool Code39_CheckDigit
        {
            get
            {
                return this.settings.SymbologySettings.Code39.CheckDigit;
            }
            set
            {
                this.settings.SymbologySettings.Code39.CheckDigit = value;
                this.OnPropertyChanged("Code39_CheckDigit");
            }
        }
        public bool Code39_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.Code39.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.Code39.CheckDigitTransmit = value;
                this.OnPropertyChanged("Code39_CheckDigitTransmit");
            }
        }
        /// <summary>
        /// FullASCII is another independent Code39 flag with the same read-through,
        /// write-then-notify shape.
        /// </summary>
        public bool Code39_FullASCII
        {
            get
            {
                return this.settings.SymbologySettings.Code39.FullASCII;
            }
            set
            {
                this.settings.SymbologySettings.Code39.FullASCII = value;
                this.OnPropertyChanged("Code39_FullASCII");
            }
        }

        /// <summary>
        /// This flag is held on SymbologySettings, not in the Code39 group, in the same way as the
        /// UPC conversion flags. Changing Code39_Enabled does not alter it.
        /// </summary>
        public bool ConvertCode39ToCode32
        {
            get
            {
                return this.settings.SymbologySettings.ConvertCode39ToCode32;
            }
            set
            {
                this.settings.SymbologySettings.ConvertCode39ToCode32 = value;
                this.OnPropertyChanged("ConvertCode39ToCode32");
            }
        }

        /// <summary>
        /// TriopticCode39 is a group separate from Code39 and has only an Enabled flag, so it can
        /// be on while Code39_Enabled is off, and the reverse.
        /// </summary>
        public bool TriopticCode39_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.TriopticCode39.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.TriopticCode39.Enabled = value;
                this.OnPropertyChanged("TriopticCode39_Enabled");
            }
        }


        /// <summary>
        /// Code93 exposes Enabled plus the same unchecked MinLength/MaxLength pair as Code39, but
        /// no check-digit flags.
        /// </summary>
        public bool Code93_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.Code93.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.Code93.Enabled = value;
                this.OnPropertyChanged("Code93_Enabled");
            }
        }
        /// <summary>
        /// There is no relation check against Code93_MaxLength. The pair is stored exactly as the
        /// UI sends it.
        /// </summary>
        public int Code93_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.Code93.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.Code93.MinLength = value;
                this.OnPropertyChanged("Code93_MinLength");
            }
        }
        public int Code93_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.Code93.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.Code93.MaxLength = value;
                this.OnPropertyChanged("Code93_MaxLength");
            }
        }

        /// <summary>
        /// Code128 has the same three-property layout as Code93: Enabled, MinLength and MaxLength.
        /// </summary>
        public bool Code128_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.Code128.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.Code128.Enabled = value;
                this.OnPropertyChanged("Code128_Enabled");
            }
        }
        /// <summary>
        /// This value is stored unchecked, like every other length property in this class.
        /// </summary>
        public int Code128_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.Code128.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.Code128.MinLength = value;
                this.OnPropertyChanged("Code128_MinLength");
            }
        }
        public int Code128_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.Code128.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.Code128.MaxLength = value;
                this.OnPropertyChanged("Code128_MaxLength");
            }
        }


        /// <summary>
        /// I2of5 combines the length pair with CheckDigit and CheckDigitTransmit, which matches the
        /// Code39 layout apart from FullASCII.
        /// </summary>
        public bool I2of5_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.I2of5.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.I2of5.Enabled = value;
                this.OnPropertyChanged("I2of5_Enabled");
            }
        }
        /// <summary>
        /// As with the other groups, the viewmodel does not keep I2of5_MinLength and
        /// I2of5_MaxLength ordered.
        /// </summary>
        public int I2of5_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.I2of5.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.I2of5.MinLength = value;
                this.OnPropertyChanged("I2of5_MinLength");
            }
        }
        public int I2of5_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.I2of5.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.I2of5.MaxLength = value;
                this.OnPropertyChanged("I2of5_MaxLength");
            }
        }
        /// <summary>
        /// This flag is independent of I2of5_CheckDigitTransmit, and setting one never changes or
        /// notifies the other.
        /// </summary>
        public bool I2of5_CheckDigit
        {
            get
            {
                return this.settings.SymbologySettings.I2of5.CheckDigit;
            }
            set
            {
                this.settings.SymbologySettings.I2of5.CheckDigit = value;
                this.OnPropertyChanged("I2of5_CheckDigit");
            }
        }
        public bool I2of5_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.I2of5.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.I2of5.CheckDigitTransmit = value;
                this.OnPropertyChanged("I2of5_CheckDigitTransmit");
            }
        }
        /// <summary>
        /// This conversion flag also lives on SymbologySettings itself rather than inside the I2of5
        /// group, so it persists whatever I2of5_Enabled holds.
        /// </summary>
        public bool ConvertI2of5ToEan13
        {
            get
            {
                return this.settings.SymbologySettings.ConvertI2of5ToEan13;
            }
            set
            {
                this.settings.SymbologySettings.ConvertI2of5ToEan13 = value;
                this.OnPropertyChanged("ConvertI2of5ToEan13");
            }
        }

        /// <summary>
        /// The property prefix is upper-case CODABAR, while the group is SymbologySettings.Codabar.
        /// The notification string uses the upper-case property name, and that is the name bindings
        /// must use.
        /// </summary>
        public bool CODABAR_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.Codabar.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.Codabar.Enabled = value;
                this.OnPropertyChanged("CODABAR_Enabled");
            }
        }
        /// <summary>
        /// The CODABAR length pair follows the same unchecked pass-through as every other
        /// MinLength/MaxLength pair.
        /// </summary>
        public int CODABAR_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.Codabar.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.Codabar.MinLength = value;
                this.OnPropertyChanged("CODABAR_MinLength");
            }
        }
        public int CODABAR_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.Codabar.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.Codabar.MaxLength = value;
                this.OnPropertyChanged("CODABAR_MaxLength");
            }
        }

        /// <summary>
        /// CLSIEditing and NOTISEditing are two independent flags. Both can be true at once,
        /// because neither setter clears the other.
        /// </summary>
        public bool CODABAR_CLSIEditing
        {
            get
            {
                return this.settings.SymbologySettings.Codabar.CLSIEditing;
            }
            set
            {
                this.settings.SymbologySettings.Codabar.CLSIEditing = value;
                this.OnPropertyChanged("CODABAR_CLSIEditing");
            }
        }
        public bool CODABAR_NOTISEditing
        {
            get
            {
                return this.settings.SymbologySettings.Codabar.NOTISEditing;
            }
            set
            {
                this.settings.SymbologySettings.Codabar.NOTISEditing = value;
                this.OnPropertyChanged("CODABAR_NOTISEditing");
            }
        }
        /// <summary>
        /// Code11 has the same shape as Code39 without FullASCII: Enabled, the length pair and two
        /// check-digit flags.
        /// </summary>
        public bool Code11_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.Code11.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.Code11.Enabled = value;
                this.OnPropertyChanged("Code11_Enabled");
            }
        }

        public int Code11_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.Code11.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.Code11.MinLength = value;
                this.OnPropertyChanged("Code11_MinLength");
            }
        }
        public int Code11_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.Code11.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.Code11.MaxLength = value;
                this.OnPropertyChanged("Code11_MaxLength");
            }
        }
        /// <summary>
        /// CheckDigit is a bool here, unlike MSI further down, where the same-named setting is an
        /// enum.
        /// </summary>
        public bool Code11_CheckDigit
        {
            get
            {
                return this.settings.SymbologySettings.Code11.CheckDigit;
            }
            set
            {
                this.settings.SymbologySettings.Code11.CheckDigit = value;
                this.OnPropertyChanged("Code11_CheckDigit");
            }
        }
        public bool Code11_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.Code11.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.Code11.CheckDigitTransmit = value;
                this.OnPropertyChanged("Code11_CheckDigitTransmit");
            }
        }

        /// <summary>
        /// MSI exposes Enabled, the length pair and three check-digit settings.
        /// </summary>
        public bool MSI_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.MSI.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.MSI.Enabled = value;
                this.OnPropertyChanged("MSI_Enabled");
            }
        }
        public int MSI_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.MSI.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.MSI.MinLength = value;
                this.OnPropertyChanged("MSI_MinLength");
            }
        }
        public int MSI_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.MSI.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.MSI.MaxLength = value;
                this.OnPropertyChanged("MSI_MaxLength");
            }
        }
        /// <summary>
        /// Unlike the bool CheckDigit of other groups, MSI's CheckDigit is an MSICheckDigitEnum
        /// surfaced as an int. A binding therefore gets numbers such as 0 or 1, not true or false,
        /// and any int is cast unchecked.
        /// </summary>
        public int MSI_CheckDigit
        {
            get
            {
                return (int)this.settings.SymbologySettings.MSI.CheckDigit;
            }
            set
            {
                this.settings.SymbologySettings.MSI.CheckDigit = (MSICheckDigitEnum)value;
                this.OnPropertyChanged("MSI_CheckDigit");
            }
        }
        /// <summary>
        /// The algorithm is a second enum, MSICheckDigitAlgorithmEnum, stored separately from
        /// MSI_CheckDigit. Choosing an algorithm does not change the CheckDigit value, and the
        /// reverse is also true.
        /// </summary>
        public int MSI_CheckDigitAlgorithm
        {
            get
            {
                return (int)this.settings.SymbologySettings.MSI.CheckDigitAlgorithm;
            }
            set
            {
                this.settings.SymbologySettings.MSI.CheckDigitAlgorithm = (MSICheckDigitAlgorithmEnum)value;
                this.OnPropertyChanged("MSI_CheckDigitAlgorithm");
            }
        }
        /// <summary>
        /// This transmit flag is a plain bool even though MSI_CheckDigit is an enum.
        /// </summary>
        public bool MSI_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.MSI.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.MSI.CheckDigitTransmit = value;
                this.OnPropertyChanged("MSI_CheckDigitTransmit");
            }
        }


        /// <summary>
        /// GS1Databar keeps Enabled, Limited and Expanded as separate bools. Turning Enabled off
        /// does not change Limited or Expanded, and the three can be set in any order.
        /// </summary>
        public bool GS1Databar_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.GS1Databar.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.GS1Databar.Enabled = value;
                this.OnPropertyChanged("GS1Databar_Enabled");
            }
        }
        public bool GS1Databar_Limited
        {
            get
            {
                return this.settings.SymbologySettings.GS1Databar.Limited;
            }
            set
            {
                this.settings.SymbologySettings.GS1Databar.Limited = value;
                this.OnPropertyChanged("GS1Databar_Limited");
            }
        }
        /// <summary>
        /// This value is cast through GS1SecurityLevelEnum and is stored even while
        /// GS1Databar_Limited is false.
        /// </summary>
        public int GS1Databar_LimitedSecurityLevel
        {
            get
            {
                return (int)this.settings.SymbologySettings.GS1Databar.LimitedSecurityLevel;
            }
            set
            {
                this.settings.SymbologySettings.GS1Databar.LimitedSecurityLevel = (GS1SecurityLevelEnum)value;
                this.OnPropertyChanged("GS1Databar_LimitedSecurityLevel");
            }
        }
        /// <summary>
        /// Expanded is stored independently of Limited, so both can be true at the same time.
        /// </summary>
        public bool GS1Databar_Expanded
        {
            get
            {
                return this.settings.SymbologySettings.GS1Databar.Expanded;
            }
            set
            {
                this.settings.SymbologySettings.GS1Databar.Expanded = value;
                this.OnPropertyChanged("GS1Databar_Expanded");
            }
        }
        /// <summary>
        /// This bool sits inside the GS1Databar group and is separate from GS1128_Enabled further
        /// down.
        /// </summary>
        public bool GS1Databar_GS1128EmulationMode
        {
            get
            {
                return this.settings.SymbologySettings.GS1Databar.GS1128EmulationMode;
            }
            set
            {
                this.settings.SymbologySettings.GS1Databar.GS1128EmulationMode = value;
                this.OnPropertyChanged("GS1Databar_GS1128EmulationMode");
            }
        }
        /// <summary>
        /// Unlike the UPC, Code39 and I2of5 conversion flags, this one lives inside its own group,
        /// so it is reached through GS1Databar rather than directly on SymbologySettings.
        /// </summary>
        public bool GS1Databar_ConvertToUPCEAN
        {
            get
            {
                return this.settings.SymbologySettings.GS1Databar.ConvertToUPCEAN;
            }
            set
            {
                this.settings.SymbologySettings.GS1Databar.ConvertToUPCEAN = value;
                this.OnPropertyChanged("GS1Databar_ConvertToUPCEAN");
            }
        }

        /// <summary>
        /// PDF417 exposes only an Enabled flag, which is independent of MicroPDF_Enabled.
        /// </summary>
        public bool PDF417_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.PDF417.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.PDF417.Enabled = value;
                this.OnPropertyChanged("PDF417_Enabled");
            }
        }

        /// <summary>
        /// ISBT128 has Enabled plus three bools, each mapped one-to-one to a member of the same
        /// name.
        /// </summary>
        public bool ISBT128_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.ISBT128.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.ISBT128.Enabled = value;
                this.OnPropertyChanged("ISBT128_Enabled");
            }
        }
        /// <summary>
        /// Concatenation and ConcatenationRedundancy are separate members, and switching
        /// Concatenation off leaves the redundancy flag as it was.
        /// </summary>
        public bool ISBT128_Concatenation
        {
            get
            {
                return this.settings.SymbologySettings.ISBT128.Concatenation;
            }
            set
            {
                this.settings.SymbologySettings.ISBT128.Concatenation = value;
                this.OnPropertyChanged("ISBT128_Concatenation");
            }
        }
        /// <summary>
        /// This is another independent ISBT128 bool, and it notifies only its own name.
        /// </summary>
        public bool ISBT128_CheckISBT128Table
        {
            get
            {
                return this.settings.SymbologySettings.ISBT128.CheckISBT128Table;
            }
            set
            {
                this.settings.SymbologySettings.ISBT128.CheckISBT128Table = value;
                this.OnPropertyChanged("ISBT128_CheckISBT128Table");
            }
        }
        public bool ISBT128_ConcatenationRedundancy
        {
            get
            {
                return this.settings.SymbologySettings.ISBT128.ConcatenationRedundancy;
            }
            set
            {
                this.settings.SymbologySettings.ISBT128.ConcatenationRedundancy = value;
                this.OnPropertyChanged("ISBT128_ConcatenationRedundancy");
            }
        }

        /// <summary>
        /// Matrix25 has Enabled, the length pair, a redundancy flag and two check-digit flags.
        /// </summary>
        public bool Matrix25_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.Matrix25.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.Matrix25.Enabled = value;
                this.OnPropertyChanged("Matrix25_Enabled");
            }
        }
        /// <summary>
        /// This value is stored unchecked against Matrix25_MaxLength, as with the other length
        /// pairs.
        /// </summary>
        public int Matrix25_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.Matrix25.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.Matrix25.MinLength = value;
                this.OnPropertyChanged("Matrix25_MinLength");
            }
        }
        public int Matrix25_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.Matrix25.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.Matrix25.MaxLength = value;
                this.OnPropertyChanged("Matrix25_MaxLength");
            }
        }
        /// <summary>
        /// Matrix25_Redundancy is a bool, whereas SupplementalCode_Redundancy is an int, so a
        /// control built for one of them does not fit the other.
        /// </summary>
        public bool Matrix25_Redundancy
        {
            get
            {
                return this.settings.SymbologySettings.Matrix25.Redundancy;
            }
            set
            {
                this.settings.SymbologySettings.Matrix25.Redundancy = value;
                this.OnPropertyChanged("Matrix25_Redundancy");
            }
        }
        /// <summary>
        /// Matrix25's CheckDigit and CheckDigitTransmit follow the same independent-flag rule as
        /// the Code39 pair.
        /// </summary>
        public bool Matrix25_CheckDigit
        {
            get
            {
                return this.settings.SymbologySettings.Matrix25.CheckDigit;
            }
            set
            {
                this.settings.SymbologySettings.Matrix25.CheckDigit = value;
                this.OnPropertyChanged("Matrix25_CheckDigit");
            }
        }
        public bool Matrix25_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.Matrix25.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.Matrix25.CheckDigitTransmit = value;
                this.OnPropertyChanged("Matrix25_CheckDigitTransmit");
            }
        }

        /// <summary>
        /// The composite settings come from the Composite group: three bools with names copied from
        /// the setting members, plus an enum mode.
        /// </summary>
        public bool CompositeCC_C
        {
            get
            {
                return this.settings.SymbologySettings.Composite.CompositeCC_C;
            }
            set
            {
                this.settings.SymbologySettings.Composite.CompositeCC_C = value;
                this.OnPropertyChanged("CompositeCC_C");
            }
        }
        public bool CompositeCC_AB
        {
            get
            {
                return this.settings.SymbologySettings.Composite.CompositeCC_AB;
            }
            set
            {
                this.settings.SymbologySettings.Composite.CompositeCC_AB = value;
                this.OnPropertyChanged("CompositeCC_AB");
            }
        }
        /// <summary>
        /// Each composite flag is stored separately, so any combination of CC_C, CC_AB and TLC_39
        /// can be true.
        /// </summary>
        public bool CompositeTLC_39
        {
            get
            {
                return this.settings.SymbologySettings.Composite.CompositeTLC_39;
            }
            set
            {
                this.settings.SymbologySettings.Composite.CompositeTLC_39 = value;
                this.OnPropertyChanged("CompositeTLC_39");
            }
        }

        /// <summary>
        /// Mode is cast through UPCCompositeModeEnum. The property name Composite_Mode adds the
        /// group prefix that the member name lacks.
        /// </summary>
        public int Composite_Mode
        {
            get
            {
                return (int)this.settings.SymbologySettings.Composite.Mode;
            }
            set
            {
                this.settings.SymbologySettings.Composite.Mode = (UPCCompositeModeEnum)value;
                this.OnPropertyChanged("Composite_Mode");
            }
        }

        /// <summary>
        /// DataMatrix exposes Enabled and two enum settings, both of which are surfaced as int.
        /// </summary>
        public bool DataMatrix_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.DataMatrix.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.DataMatrix.Enabled = value;
                this.OnPropertyChanged("DataMatrix_Enabled");
            }
        }
        /// <summary>
        /// InverseEnum is shared by DataMatrix, AztecCode, QRCode, HanXin and Inverse1D, so a given
        /// number stands for the same member in each. Each value is still stored and notified
        /// separately.
        /// </summary>
        public int DataMatrix_Inverse
        {
            get
            {
                return (int)this.settings.SymbologySettings.DataMatrix.Inverse;
            }
            set
            {
                this.settings.SymbologySettings.DataMatrix.Inverse = (InverseEnum)value;
                this.OnPropertyChanged("DataMatrix_Inverse");
            }
        }
        /// <summary>
        /// This value is cast through DecodeMirrorImagesEnum, an enum type that no other property
        /// here uses.
        /// </summary>
        public int DataMatrix_DecodeMirrorImages
        {
            get
            {
                return (int)this.settings.SymbologySettings.DataMatrix.DecodeMirrorImages;
            }
            set
            {
                this.settings.SymbologySettings.DataMatrix.DecodeMirrorImages = (DecodeMirrorImagesEnum)value;
                this.OnPropertyChanged("DataMatrix_DecodeMirrorImages");
            }
        }

        /// <summary>
        /// MaxiCode exposes only its Enabled flag.
        /// </summary>
        public bool MaxiCode_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.MaxiCode.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.MaxiCode.Enabled = value;
                this.OnPropertyChanged("MaxiCode_Enabled");
            }
        }

        /// <summary>
        /// AztecCode exposes Enabled and an InverseEnum setting with the same int round-trip as
        /// DataMatrix_Inverse.
        /// </summary>
        public bool AztecCode_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.AztecCode.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.AztecCode.Enabled = value;
                this.OnPropertyChanged("AztecCode_Enabled");
            }
        }
        /// <summary>
        /// Any int is cast into InverseEnum without validation.
        /// </summary>
        public int AztecCode_Inverse
        {
            get
            {
                return (int)this.settings.SymbologySettings.AztecCode.Inverse;
            }
            set
            {
                this.settings.SymbologySettings.AztecCode.Inverse = (InverseEnum)value;
                this.OnPropertyChanged("AztecCode_Inverse");
            }
        }

        /// <summary>
        /// MicroPDF exposes only its Enabled flag, stored apart from PDF417.
        /// </summary>
        public bool MicroPDF_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.MicroPDF.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.MicroPDF.Enabled = value;
                this.OnPropertyChanged("MicroPDF_Enabled");
            }
        }

        /// <summary>
        /// D2of5 exposes Enabled and the unchecked MinLength/MaxLength pair, with no check-digit
        /// flags.
        /// </summary>
        public bool D2of5_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.D2of5.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.D2of5.Enabled = value;
                this.OnPropertyChanged("D2of5_Enabled");
            }
        }
        /// <summary>
        /// This value is stored as given and is never compared with D2of5_MaxLength.
        /// </summary>
        public int D2of5_MinLength
        {
            get
            {
                return this.settings.SymbologySettings.D2of5.MinLength;
            }
            set
            {
                this.settings.SymbologySettings.D2of5.MinLength = value;
                this.OnPropertyChanged("D2of5_MinLength");
            }
        }
        public int D2of5_MaxLength
        {
            get
            {
                return this.settings.SymbologySettings.D2of5.MaxLength;
            }
            set
            {
                this.settings.SymbologySettings.D2of5.MaxLength = value;
                this.OnPropertyChanged("D2of5_MaxLength");
            }
        }

        /// <summary>
        /// The postal groups start here. Most of them expose only Enabled, and a few add
        /// CheckDigitTransmit or a format enum.
        /// </summary>
        public bool UKPostal_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.UKPostal.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.UKPostal.Enabled = value;
                this.OnPropertyChanged("UKPostal_Enabled");
            }
        }
        /// <summary>
        /// This flag is independent of UKPostal_Enabled and keeps its value while that flag is off.
        /// </summary>
        public bool UKPostal_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.UKPostal.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.UKPostal.CheckDigitTransmit = value;
                this.OnPropertyChanged("UKPostal_CheckDigitTransmit");
            }
        }

        /// <summary>
        /// USPS4State, UPUFicsPostal and AusPost each map Enabled to their own group, so enabling
        /// one postal type leaves the others unchanged.
        /// </summary>
        public bool USPS4State_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.USPS4State.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.USPS4State.Enabled = value;
                this.OnPropertyChanged("USPS4State_Enabled");
            }
        }

        public bool UPUFicsPostal_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.UPUFicsPostal.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.UPUFicsPostal.Enabled = value;
                this.OnPropertyChanged("UPUFicsPostal_Enabled");
            }
        }
        public bool AusPost_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.AusPost.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.AusPost.Enabled = value;
                this.OnPropertyChanged("AusPost_Enabled");
            }
        } 
        /// <summary>
        /// Format is cast through AusPostFormatEnum, so any int is accepted.
        /// </summary>
        public int AusPost_Format
        {
            get
            {
                return (int)this.settings.SymbologySettings.AusPost.Format;
            }
            set
            {
                this.settings.SymbologySettings.AusPost.Format = (AusPostFormatEnum)value;
                this.OnPropertyChanged("AusPost_Format");
            }
        }

        /// <summary>
        /// The ChinesePost, JapanesePost, NetherlandsPost and KoreanPost groups each expose a
        /// single Enabled flag and nothing else.
        /// </summary>
        public bool ChinesePost_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.ChinesePost.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.ChinesePost.Enabled = value;
                this.OnPropertyChanged("ChinesePost_Enabled");
            }
        }
        public bool JapanesePost_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.JapanesePost.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.JapanesePost.Enabled = value;
                this.OnPropertyChanged("JapanesePost_Enabled");
            }
        }
        public bool NetherlandsPost_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.NetherlandsPost.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.NetherlandsPost.Enabled = value;
                this.OnPropertyChanged("NetherlandsPost_Enabled");
            }
        }
        public bool KoreanPost_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.KoreanPost.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.KoreanPost.Enabled = value;
                this.OnPropertyChanged("KoreanPost_Enabled");
            }
        }
        /// <summary>
        /// USPostnet and USPlanet are separate groups. Only USPostnet has a CheckDigitTransmit flag
        /// exposed here.
        /// </summary>
        public bool USPostnet_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.USPostnet.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.USPostnet.Enabled = value;
                this.OnPropertyChanged("USPostnet_Enabled");
            }
        }
        /// <summary>
        /// This flag is stored independently of USPostnet_Enabled.
        /// </summary>
        public bool USPostnet_CheckDigitTransmit
        {
            get
            {
                return this.settings.SymbologySettings.USPostnet.CheckDigitTransmit;
            }
            set
            {
                this.settings.SymbologySettings.USPostnet.CheckDigitTransmit = value;
                this.OnPropertyChanged("USPostnet_CheckDigitTransmit");
            }
        }
        public bool USPlanet_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.USPlanet.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.USPlanet.Enabled = value;
                this.OnPropertyChanged("USPlanet_Enabled");
            }
        }

        /// <summary>
        /// QRCode exposes Enabled and an InverseEnum setting. MicroQR is a separate group with only
        /// Enabled, and it does not follow QRCode_Enabled.
        /// </summary>
        public bool QRCode_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.QRCode.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.QRCode.Enabled = value;
                this.OnPropertyChanged("QRCode_Enabled");
            }
        }
        /// <summary>
        /// This uses the same InverseEnum round-trip as DataMatrix, AztecCode and HanXin, but it
        /// writes only to QRCode.Inverse.
        /// </summary>
        public int QRCode_Inverse
        {
            get
            {
                return (int)this.settings.SymbologySettings.QRCode.Inverse;
            }
            set
            {
                this.settings.SymbologySettings.QRCode.Inverse = (InverseEnum)value;
                this.OnPropertyChanged("QRCode_Inverse");
            }
        }
        public bool MicroQR_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.MicroQR.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.MicroQR.Enabled = value;
                this.OnPropertyChanged("MicroQR_Enabled");
            }
        }
        /// <summary>
        /// The Specific group holds three enum settings that are not tied to one symbology. Each is
        /// cast through its own enum type and notifies only its own name.
        /// </summary>
        public int Specific_RedundancyLevel
        {
            get
            {
                return (int)this.settings.SymbologySettings.Specific.RedundancyLevel;
            }
            set
            {
                this.settings.SymbologySettings.Specific.RedundancyLevel = (RedundancyLevelEnum)value;
                this.OnPropertyChanged("Specific_RedundancyLevel");
            }
        }
        /// <summary>
        /// This maps to Specific.SecrityLevel and is cast through SecurityLevelEnum. That type
        /// differs from the GS1SecurityLevelEnum used by GS1Databar_LimitedSecurityLevel, so the
        /// same int can name different members in the two properties.
        /// </summary>
        public int Specific_SecrityLevel
        {
            get
            {
                return (int)this.settings.SymbologySettings.Specific.SecrityLevel;
            }
            set
            {
                this.settings.SymbologySettings.Specific.SecrityLevel = (SecurityLevelEnum)value;
                this.OnPropertyChanged("Specific_SecrityLevel");
            }
        }
        /// <summary>
        /// This value is cast through IntercharacterGapSizeEnum without a range check.
        /// </summary>
        public int Specific_IntercharacterGapSize
        {
            get
            {
                return (int)this.settings.SymbologySettings.Specific.IntercharacterGapSize;
            }
            set
            {
                this.settings.SymbologySettings.Specific.IntercharacterGapSize = (IntercharacterGapSizeEnum)value;
                this.OnPropertyChanged("Specific_IntercharacterGapSize");
            }
        }

        /// <summary>
        /// This maps to UserSupplemental.Supplementals1. The property name adds a User prefix and
        /// drops the group name, so the notification string follows that shortened form.
        /// </summary>
        public bool UserSupplementals1
        {
            get
            {
                return this.settings.SymbologySettings.UserSupplemental.Supplementals1;
            }
            set
            {
                this.settings.SymbologySettings.UserSupplemental.Supplementals1 = value;
                this.OnPropertyChanged("UserSupplementals1");
            }
        }
        /// <summary>
        /// This is the second supplemental flag, stored apart from UserSupplementals1, and the two
        /// are not kept in step.
        /// </summary>
        public bool UserSupplementals2
        {
            get
            {
                return this.settings.SymbologySettings.UserSupplemental.Supplementals2;
            }
            set
            {
                this.settings.SymbologySettings.UserSupplemental.Supplementals2 = value;
                this.OnPropertyChanged("UserSupplementals2");
            }
        }
     
        /// <summary>
        /// HanXin exposes Enabled and an InverseEnum setting with the same shape as AztecCode.
        /// </summary>
        public bool HanXin_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.HanXin.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.HanXin.Enabled = value;
                this.OnPropertyChanged("HanXin_Enabled");
            }
        }
        public int HanXin_Inverse
        {
            get
            {
                return (int)this.settings.SymbologySettings.HanXin.Inverse;
            }
            set
            {
                this.settings.SymbologySettings.HanXin.Inverse = (InverseEnum)value;
                this.OnPropertyChanged("HanXin_Inverse");
            }
        }

        /// <summary>
        /// This is a single top-level InverseEnum setting, separate from the Inverse values held in
        /// the DataMatrix, AztecCode, QRCode and HanXin groups. Changing it notifies only
        /// Inverse1D.
        /// </summary>
        public int Inverse1D
        {
            get
            {
                return (int)this.settings.SymbologySettings.Inverse1D;
            }
            set
            {
                this.settings.SymbologySettings.Inverse1D = (InverseEnum)value;
                this.OnPropertyChanged("Inverse1D");
            }
        }
        /// <summary>
        /// GS1128 has its own Enabled flag, separate from GS1Databar_GS1128EmulationMode.
        /// </summary>
        public bool GS1128_Enabled
        {
            get
            {
                return this.settings.SymbologySettings.GS1128.Enabled;
            }
            set
            {
                this.settings.SymbologySettings.GS1128.Enabled = value;
                this.OnPropertyChanged("GS1128_Enabled");
            }
        }

        /// <summary>
        /// From here on, properties map to settings.FixVolumeMode instead of SymbologySettings.
        /// Strings pass through untouched: null, empty or any length is stored as given, with no
        /// trimming or escaping.
        /// </summary>
        public string Prefix
        {
            get
            {
                return this.settings.FixVolumeMode.Prefix;
            }
            set
            {
                this.settings.FixVolumeMode.Prefix = value;
                this.OnPropertyChanged("Prefix");
            }
        }
        /// <summary>
        /// Suffix is stored independently of Prefix, with the same pass-through handling.
        /// </summary>
        public string Suffix
        {
            get
            {
                return this.settings.FixVolumeMode.Suffix;
            }
            set
            {
                this.settings.FixVolumeMode.Suffix = value;
                this.OnPropertyChanged("Suffix");
            }
        }
        /// <summary>
        /// SoundMode, AimerMode and IlluminationMode are plain bools on FixVolumeMode, and each is
        /// set and notified separately.
        /// </summary>
        public bool SoundMode
        {
            get
            {
                return this.settings.FixVolumeMode.SoundMode;
            }
            set
            {
                this.settings.FixVolumeMode.SoundMode = value;
                this.OnPropertyChanged("SoundMode");
            }
        }
        /// <summary>
        /// This value is cast through TriggerModeEnum. Setting any int stores the cast value, and
        /// the getter returns that same number.
        /// </summary>
        public int TriggerMode
        {
            get
            {
                return (int)this.settings.FixVolumeMode.TriggerMode;
            }
            set
            {
                this.settings.FixVolumeMode.TriggerMode = (TriggerModeEnum)value;
                this.OnPropertyChanged("TriggerMode");
            }
        }
        public bool AimerMode
        {
            get
            {
                return this.settings.FixVolumeMode.AimerMode;
            }
            set
            {
                this.settings.FixVolumeMode.AimerMode = value;
                this.OnPropertyChanged("AimerMode");
            }
        }
        public bool IlluminationMode
        {
            get
            {
                return this.settings.FixVolumeMode.IlluminationMode;
            }
            set
            {
                this.settings.FixVolumeMode.IlluminationMode = value;
                this.OnPropertyChanged("IlluminationMode");
            }
        }
        /// <summary>
        /// This is a plain int with no unit conversion or range check in this class, so 0 or a
        /// negative value is stored as given.
        /// </summary>
        public int DecodeTimeout
        {
            get
            {
                return this.settings.FixVolumeMode.DecodeTimeout;
            }
            set
            {
                this.settings.FixVolumeMode.DecodeTimeout = value;
                this.OnPropertyChanged("DecodeTimeout");
            }
        }
        /// <summary>
        /// This timeout is independent of DecodeTimeout, and neither setter adjusts the other.
        /// </summary>
        public int TimeoutSameSymbol
        {
            get
            {
                return this.settings.FixVolumeMode.TimeoutSameSymbol;
            }
            set
            {
                this.settings.FixVolumeMode.TimeoutSameSymbol = value;
                this.OnPropertyChanged("TimeoutSameSymbol");
            }
        }
        /// <summary>
        /// This Preamble is a string on FixVolumeMode, distinct from the int UPCA_Preamble,
        /// UPCE_Preamble and UPCE1_Preamble, which are enum settings in SymbologySettings. The name
        /// "Preamble" is notified only by this setter.
        /// </summary>
        public string Preamble
        {
            get
            {
                return this.settings.FixVolumeMode.Preamble;
            }
            set
            {
                this.settings.FixVolumeMode.Preamble = value;
                this.OnPropertyChanged("Preamble");
            }
        }
        /// <summary>
        /// Postamble is handled like Preamble: the string is stored verbatim, including null.
        /// </summary>
        public string Postamble
        {
            get
            {
                return this.settings.FixVolumeMode.Postamble;
            }
            set
            {
                this.settings.FixVolumeMode.Postamble = value;
                this.OnPropertyChanged("Postamble");
            }
        }
        /// <summary>
        /// This value is cast through DataWedgeTypeEnum, with the same unchecked int round-trip as
        /// the other enum properties.
        /// </summary>
        public int DataWedgeType
        {
            get
            {
                return (int)this.settings.FixVolumeMode.DataWedgeType;
            }
            set
            {
                this.settings.FixVolumeMode.DataWedgeType = (DataWedgeTypeEnum)value;
                this.OnPropertyChanged("DataWedgeType");
            }
        }
        /// <summary>
        /// This bool maps to FixVolumeMode.PickLiskmode. The notification string is spelled like
        /// the property, so bindings must use this exact name.
        /// </summary>
        public bool PickLiskmode
        {
            get
            {
                return this.settings.FixVolumeMode.PickLiskmode;
            }
            set
            {
                this.settings.FixVolumeMode.PickLiskmode = value;
                this.OnPropertyChanged("PickLiskmode");
            }
        }
    }
}
