/*
 * Presents one scanner profile's settings object to a WPF view as flat, bindable properties. Each
 * property reads from and writes to one field of a nested sub-object: symbology enables,
 * per-symbology decoder options, scan options, data formatting, basic trigger settings or
 * notifications. Every setter writes into the shared settings object first and then raises a
 * change notification under the property's own name, so the object given to the constructor is
 * edited in place and the view re-reads it through the getter. Enum settings appear as ints, two
 * of them shifted by one. DisableAllBarcodeCommand routes to DisableAllBarcode, which clears each
 * symbology enable through its setter.
 */
using Cyvivia.Classes;
using Symbology_Shared.PointMobile;
using System.Collections.Generic;
using System.Windows;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Holds no copy of the settings. It is a view over the object handed to the constructor, so
    /// edits made here are seen by anything else holding that object. Notifications come only from
    /// this class's own setters, so writes made to the object elsewhere are not announced by it.
    /// </summary>
    class PointMobileScannerProfileViewModel_Zebra : ViewModelBase
    {
        /// <summary>
        /// Every property dereferences this object and then one of its sub-objects, with no null
        /// check at either step. After the parameterless constructor it stays null, so any property
        /// read or write then throws a NullReferenceException.
        /// </summary>
        private PointMobileScannerSettings_Zebra _setting;

        /// <summary>
        /// Assigned only by the constructor that takes settings, so it stays null after the
        /// parameterless one. The setter is public, so any code that assigns a replacement decides
        /// what the bound control runs.
        /// </summary>
        public System.Windows.Input.ICommand DisableAllBarcodeCommand { get; set; }
        /// <summary>
        /// The choice list for GroupSeparator. Its order matters beyond display, because the
        /// GroupSeparator setter turns the chosen string into the enum by its position here.
        /// Reordering, inserting or removing an entry changes the enum value of every entry after
        /// it. Example: "STX" sits at index 1 and is stored as enum value 1.
        /// </summary>
        public List<string> GroupSeparators { get; } = new List<string>() { "SOH", "STX", "EXT", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI", "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US" };
        /// <summary>
        /// The choices offered for Charset. Charset stores whatever string the view hands it,
        /// unchanged, so these entries are the literal text written into the settings. Nothing here
        /// limits the stored value to this list.
        /// </summary>
        public List<string> CharacterSets { get; } = new List<string>() { "UTF-8", "UTF-16", "UTF-16BE", "UTF-16LE", "US-ASCII", "ISO-8859-1", "EUC-KR", "Shift-JIS", "windows-1250", "windows-1251", "windows-1252", "windows-1253", "windows-1254", "windows-1257" };
        /// <summary>
        /// Forty quarter-second steps from 0.25 to 10 seconds. TriggerTimeouts are mapped by index,
        /// but AutoScanInterval stores the selected string itself. Editing the wording of an entry
        /// therefore changes the text saved into the settings, and a value saved earlier may no
        /// longer equal any entry.
        /// </summary>
        public List<string> AutoScanIntervals { get; } = new List<string>() { "0.25 seconds", "0.5 seconds", "0.75 seconds", "1 second", "1.25 seconds", "1.5 seconds", "1.75 seconds", "2 seconds", "2.25 seconds", "2.5 seconds", "2.75 seconds", "3 seconds", "3.25 seconds", "3.5 seconds", "3.75 seconds", "4 seconds", "4.25 seconds", "4.5 seconds", "4.75 seconds", "5 seconds", "5.25 seconds", "5.5 seconds", "5.75 seconds", "6 seconds", "6.25 seconds", "6.5 seconds", "6.75 seconds", "7 seconds", "7.25 seconds", "7.5 seconds", "7.75 seconds", "8 seconds", "8.25 seconds", "8.5 seconds", "8.75 seconds", "9 seconds", "9.25 seconds", "9.5 seconds", "9.75 seconds", "10 seconds" };
        /// <summary>
        /// Bound by position, not by text: TriggerTimeout returns the stored value minus one as the
        /// index. Entry i reads "i + 1 second(s)" and the setter stores i + 1, so the stored number
        /// equals the seconds the entry shows. Inserting an entry that breaks the one-second
        /// spacing would break that correspondence.
        /// </summary>
        public List<string> TriggerTimeouts { get; } = new List<string>() { "1 second", "2 seconds", "3 seconds", "4 seconds", "5 seconds", "6 seconds", "7 seconds", "8 seconds", "9 seconds", "10 seconds" };
        /// <summary>
        /// Pairs a stored Terminator number with its display label. The keys skip 1 and 4, so after
        /// the first entry a key differs from its position: "LF" is at index 3 but carries key 5.
        /// Terminator casts the int it receives straight to the enum, so selecting "LF" by key
        /// stores 5, while passing the array index would store 3.
        /// </summary>
        public KeyValuePair<int, string>[] TerminatorKeyValues { get; } = new KeyValuePair<int, string>[]
        {
            new KeyValuePair<int, string>(0, "None"),
            new KeyValuePair<int, string>(2, "Space"),
            new KeyValuePair<int, string>(3, "Tab"),
            new KeyValuePair<int, string>(5, "LF"),
            new KeyValuePair<int, string>(6, "Tab & LF"),
        };
        /// <summary>
        /// Eleven steps of 0.3 seconds from 0 to 3. Both VibratorFailInterval and
        /// VibratorSuccessInterval use this list, and each stores the chosen string as it is.
        /// </summary>
        public List<string> VibratorIntervals { get; } = new List<string>() { "0 seconds", "0.3 seconds", "0.6 seconds", "0.9 seconds", "1.2 seconds", "1.5 seconds", "1.8 seconds", "2.1 seconds", "2.4 seconds", "2.7 seconds", "3 seconds" };


        /// <summary>
        /// Leaves _setting and DisableAllBarcodeCommand null. The choice lists are still filled,
        /// because field initializers run for either constructor. Reading or writing any settings
        /// property on an instance built this way throws.
        /// </summary>
        public PointMobileScannerProfileViewModel_Zebra()
        {

        }

        /// <summary>
        /// Rejects null at once, so a missing settings object shows up here rather than at the
        /// first binding read. The exception is created without a parameter name, so its message
        /// does not name the argument.
        /// </summary>
        public PointMobileScannerProfileViewModel_Zebra(PointMobileScannerSettings_Zebra setting)
        {
            if (setting == null) throw new System.ArgumentNullException();
            _setting = setting;

            // The command parameter p is ignored, so any CommandParameter set in the view has no
            // effect. Every execution runs the same reset.
            DisableAllBarcodeCommand = new RelayCommand((p) =>
            {
                // Going through the public method keeps the command and any direct caller on the
                // same path, including the per-property notifications.
                DisableAllBarcode();
            }, null);
        }

        /// <summary>
        /// Turns off all 41 symbology enable flags in the barcode sub-object, one per Enable
        /// property backed by it. It assigns through the properties rather than _setting, so each
        /// flag raises its own notification; writing the fields directly would change the data but
        /// not update bound controls. Decoder options such as lengths, check-digit modes and
        /// conversions stay as they were, so re-enabling a symbology brings back its earlier
        /// configuration. EnableOcrA and EnableOcrB live in the decoder sub-object and are not
        /// touched. A new symbology property must be added here as well, or it will survive the
        /// reset.
        /// </summary>
        public void DisableAllBarcode()
        {
            EnableAustraliaPostal = false;
            EnableAztec = false;
            EnableBooklandEAN = false;
            EnableChinese2of5 = false;
            EnableCodabar = false;
            EnableCode11 = false;
            EnableCode128 = false;
            EnableCode39 = false;
            EnableCode93 = false;
            EnableCompositeAB = false;
            EnableDataMatrix = false;
            EnableDiscrete2of5 = false;
            EnableEAN13 = false;
            EnableEAN8 = false;
            EnableGS1128EAN128 = false;
            EnableGS1Databar14 = false;
            EnableGS1DatabarExpanded = false;
            EnableGS1DatabarLimited = false;
            EnableHANXIN = false;
            EnableInterleaved2of5 = false;
            EnableISBT128 = false;
            EnableJapanesePostal = false;
            EnableKorean3of5 = false;
            EnableMatrix2of5 = false;
            EnableMaxicode = false;
            EnableMicroPDF = false;
            EnableMicroQR = false;
            EnableMSI = false;
            EnableNetherlandsKixCode = false;
            EnableOCR = false;
            EnablePDF = false;
            EnableQRCode = false;
            EnableTrioptic39 = false;
            EnableUCCCoupon = false;
            EnableUKPostal = false;
            EnableUPCA = false;
            EnableUPCE = false;
            EnableUPCE1 = false;
            EnableUSPlanet = false;
            EnableUSPostnet = false;
            EnableUSPS4CB = false;
        }

        /// <summary>
        /// Each property from here to the end follows one pattern. The getter reads one field of a
        /// sub-object of _setting. The setter writes that field and then raises a notification
        /// named by a string literal, which must equal the property name exactly; the compiler does
        /// not check it, so renaming a property without its string makes bindings miss the update.
        /// No setter compares old and new values, so assigning the current value still raises a
        /// notification.
        /// </summary>
        public bool EnableAustraliaPostal
        {
            // Reads the live field on each call instead of a cached copy, so a write from
            // DisableAllBarcode or any other path shows on the next read.
            get { return _setting.PointMobileBarcode.EnableAustraliaPostal; }
            set
            {
                // The write comes before the notification, so a binding that re-reads on the event
                // gets the new value and not the old one.
                _setting.PointMobileBarcode.EnableAustraliaPostal = value;
                OnPropertyChanged("EnableAustraliaPostal");

            }
        }

        public bool EnableAztec
        {
            get { return _setting.PointMobileBarcode.EnableAztec; }
            set
            {
                _setting.PointMobileBarcode.EnableAztec = value;
                OnPropertyChanged("EnableAztec");

            }
        }

        public bool EnableBooklandEAN
        {
            get { return _setting.PointMobileBarcode.EnableBooklandEAN; }
            set
            {
                _setting.PointMobileBarcode.EnableBooklandEAN = value;
                OnPropertyChanged("EnableBooklandEAN");

            }
        }

        public bool EnableChinese2of5
        {
            get { return _setting.PointMobileBarcode.EnableChinese2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableChinese2of5 = value;
                OnPropertyChanged("EnableChinese2of5");

            }
        }

        public bool EnableCodabar
        {
            get { return _setting.PointMobileBarcode.EnableCodabar; }
            set
            {
                _setting.PointMobileBarcode.EnableCodabar = value;
                OnPropertyChanged("EnableCodabar");

            }
        }

        public bool EnableCode11
        {
            get { return _setting.PointMobileBarcode.EnableCode11; }
            set
            {
                _setting.PointMobileBarcode.EnableCode11 = value;
                OnPropertyChanged("EnableCode11");

            }
        }

        public bool EnableCode128
        {
            get { return _setting.PointMobileBarcode.EnableCode128; }
            set
            {
                _setting.PointMobileBarcode.EnableCode128 = value;
                OnPropertyChanged("EnableCode128");

            }
        }

        public bool EnableCode39
        {
            get { return _setting.PointMobileBarcode.EnableCode39; }
            set
            {
                _setting.PointMobileBarcode.EnableCode39 = value;
                OnPropertyChanged("EnableCode39");

            }
        }

        public bool EnableCode93
        {
            get { return _setting.PointMobileBarcode.EnableCode93; }
            set
            {
                _setting.PointMobileBarcode.EnableCode93 = value;
                OnPropertyChanged("EnableCode93");

            }
        }

        public bool EnableCompositeAB
        {
            get { return _setting.PointMobileBarcode.EnableCompositeAB; }
            set
            {
                _setting.PointMobileBarcode.EnableCompositeAB = value;
                OnPropertyChanged("EnableCompositeAB");

            }
        }

        public bool EnableDataMatrix
        {
            get { return _setting.PointMobileBarcode.EnableDataMatrix; }
            set
            {
                _setting.PointMobileBarcode.EnableDataMatrix = value;
                OnPropertyChanged("EnableDataMatrix");

            }
        }

        public bool EnableDiscrete2of5
        {
            get { return _setting.PointMobileBarcode.EnableDiscrete2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableDiscrete2of5 = value;
                OnPropertyChanged("EnableDiscrete2of5");

            }
        }

        public bool EnableEAN13
        {
            get { return _setting.PointMobileBarcode.EnableEAN13; }
            set
            {
                _setting.PointMobileBarcode.EnableEAN13 = value;
                OnPropertyChanged("EnableEAN13");

            }
        }

        public bool EnableEAN8
        {
            get { return _setting.PointMobileBarcode.EnableEAN8; }
            set
            {
                _setting.PointMobileBarcode.EnableEAN8 = value;
                OnPropertyChanged("EnableEAN8");

            }
        }

        public bool EnableGS1128EAN128
        {
            get { return _setting.PointMobileBarcode.EnableGS1128EAN128; }
            set
            {
                _setting.PointMobileBarcode.EnableGS1128EAN128 = value;
                OnPropertyChanged("EnableGS1128EAN128");

            }
        }

        public bool EnableGS1Databar14
        {
            get { return _setting.PointMobileBarcode.EnableGS1Databar14; }
            set
            {
                _setting.PointMobileBarcode.EnableGS1Databar14 = value;
                OnPropertyChanged("EnableGS1Databar14");

            }
        }

        public bool EnableGS1DatabarExpanded
        {
            get { return _setting.PointMobileBarcode.EnableGS1DatabarExpanded; }
            set
            {
                _setting.PointMobileBarcode.EnableGS1DatabarExpanded = value;
                OnPropertyChanged("EnableGS1DatabarExpanded");

            }
        }

        public bool EnableGS1DatabarLimited
        {
            get { return _setting.PointMobileBarcode.EnableGS1DatabarLimited; }
            set
            {
                _setting.PointMobileBarcode.EnableGS1DatabarLimited = value;
                OnPropertyChanged("EnableGS1DatabarLimited");

            }
        }

        public bool EnableISBT128
        {
            get { return _setting.PointMobileBarcode.EnableISBT128; }
            set
            {
                _setting.PointMobileBarcode.EnableISBT128 = value;
                OnPropertyChanged("EnableISBT128");

            }
        }

        public bool EnableInterleaved2of5
        {
            get { return _setting.PointMobileBarcode.EnableInterleaved2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableInterleaved2of5 = value;
                OnPropertyChanged("EnableInterleaved2of5");

            }
        }

        public bool EnableJapanesePostal
        {
            get { return _setting.PointMobileBarcode.EnableJapanesePostal; }
            set
            {
                _setting.PointMobileBarcode.EnableJapanesePostal = value;
                OnPropertyChanged("EnableJapanesePostal");

            }
        }

        public bool EnableHANXIN
        {
            get { return _setting.PointMobileBarcode.EnableHANXIN; }
            set
            {
                _setting.PointMobileBarcode.EnableHANXIN = value;
                OnPropertyChanged("EnableHANXIN");

            }
        }

        public bool EnableKorean3of5
        {
            get { return _setting.PointMobileBarcode.EnableKorean3of5; }
            set
            {
                _setting.PointMobileBarcode.EnableKorean3of5 = value;
                OnPropertyChanged("EnableKorean3of5");

            }
        }

        public bool EnableMatrix2of5
        {
            get { return _setting.PointMobileBarcode.EnableMatrix2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableMatrix2of5 = value;
                OnPropertyChanged("EnableMatrix2of5");

            }
        }

        public bool EnableMaxicode
        {
            get { return _setting.PointMobileBarcode.EnableMaxicode; }
            set
            {
                _setting.PointMobileBarcode.EnableMaxicode = value;
                OnPropertyChanged("EnableMaxicode");

            }
        }

        public bool EnableMicroPDF
        {
            get { return _setting.PointMobileBarcode.EnableMicroPDF; }
            set
            {
                _setting.PointMobileBarcode.EnableMicroPDF = value;
                OnPropertyChanged("EnableMicroPDF");

            }
        }

        public bool EnableMicroQR
        {
            get { return _setting.PointMobileBarcode.EnableMicroQR; }
            set
            {
                _setting.PointMobileBarcode.EnableMicroQR = value;
                OnPropertyChanged("EnableMicroQR");

            }
        }

        public bool EnableMSI
        {
            get { return _setting.PointMobileBarcode.EnableMSI; }
            set
            {
                _setting.PointMobileBarcode.EnableMSI = value;
                OnPropertyChanged("EnableMSI");

            }
        }

        public bool EnableNetherlandsKixCode
        {
            get { return _setting.PointMobileBarcode.EnableNetherlandsKixCode; }
            set
            {
                _setting.PointMobileBarcode.EnableNetherlandsKixCode = value;
                OnPropertyChanged("EnableNetherlandsKixCode");

            }
        }

        public bool EnableOCR
        {
            get { return _setting.PointMobileBarcode.EnableOCR; }
            set
            {
                _setting.PointMobileBarcode.EnableOCR = value;
                OnPropertyChanged("EnableOCR");

            }
        }

        public bool EnablePDF
        {
            get { return _setting.PointMobileBarcode.EnablePDF; }
            set
            {
                _setting.PointMobileBarcode.EnablePDF = value;
                OnPropertyChanged("EnablePDF");

            }
        }

        public bool EnableQRCode
        {
            get { return _setting.PointMobileBarcode.EnableQRCode; }
            set
            {
                _setting.PointMobileBarcode.EnableQRCode = value;
                OnPropertyChanged("EnableQRCode");

            }
        }

        public bool EnableTrioptic39
        {
            get { return _setting.PointMobileBarcode.EnableTrioptic39; }
            set
            {
                _setting.PointMobileBarcode.EnableTrioptic39 = value;
                OnPropertyChanged("EnableTrioptic39");

            }
        }

        public bool EnableUCCCoupon
        {
            get { return _setting.PointMobileBarcode.EnableUCCCoupon; }
            set
            {
                _setting.PointMobileBarcode.EnableUCCCoupon = value;
                OnPropertyChanged("EnableUCCCoupon");

            }
        }

        public bool EnableUKPostal
        {
            get { return _setting.PointMobileBarcode.EnableUKPostal; }
            set
            {
                _setting.PointMobileBarcode.EnableUKPostal = value;
                OnPropertyChanged("EnableUKPostal");

            }
        }

        public bool EnableUPCA
        {
            get { return _setting.PointMobileBarcode.EnableUPCA; }
            set
            {
                _setting.PointMobileBarcode.EnableUPCA = value;
                OnPropertyChanged("EnableUPCA");

            }
        }

        public bool EnableUPCE
        {
            get { return _setting.PointMobileBarcode.EnableUPCE; }
            set
            {
                _setting.PointMobileBarcode.EnableUPCE = value;
                OnPropertyChanged("EnableUPCE");

            }
        }

        public bool EnableUPCE1
        {
            get { return _setting.PointMobileBarcode.EnableUPCE1; }
            set
            {
                _setting.PointMobileBarcode.EnableUPCE1 = value;
                OnPropertyChanged("EnableUPCE1");

            }
        }

        public bool EnableUSPlanet
        {
            get { return _setting.PointMobileBarcode.EnableUSPlanet; }
            set
            {
                _setting.PointMobileBarcode.EnableUSPlanet = value;
                OnPropertyChanged("EnableUSPlanet");

            }
        }

        public bool EnableUSPS4CB
        {
            get { return _setting.PointMobileBarcode.EnableUSPS4CB; }
            set
            {
                _setting.PointMobileBarcode.EnableUSPS4CB = value;
                OnPropertyChanged("EnableUSPS4CB");

            }
        }

        public bool EnableUSPostnet
        {
            get { return _setting.PointMobileBarcode.EnableUSPostnet; }
            set
            {
                _setting.PointMobileBarcode.EnableUSPostnet = value;
                OnPropertyChanged("EnableUSPostnet");

            }
        }

        /// <summary>
        /// From here the properties map into the per-symbology decoder options. Enum settings are
        /// exposed as int so the view can bind them by number. The cast from int to an enum never
        /// throws in C#, so an out-of-range number, such as -1 from a cleared selection, is stored
        /// as it is and read back unchanged.
        /// </summary>
        public int AustrailiaPostProperty
        {
            // The cast to int gives the enum's underlying number. An option list bound by index
            // matches only if its order follows the enum's numeric order.
            get { return (int)_setting.PointMobileDecoderSettings.AustrailiaPost.AustrailiaPostProperty; }
            set
            {
                _setting.PointMobileDecoderSettings.AustrailiaPost.AustrailiaPostProperty = (AustrailiaPostProperties)value;
                OnPropertyChanged("AustrailiaPostProperty");

            }
        }

        /// <summary>
        /// Aztec, DataMatrix, HanXin and OCR share the InverseTypes enum, so a given number means
        /// the same choice in all four, and one option list ordered by that enum can serve each of
        /// them.
        /// </summary>
        public int AztecInverseType
        {
            get { return (int)_setting.PointMobileDecoderSettings.Aztec.InverseType; }
            set
            {
                _setting.PointMobileDecoderSettings.Aztec.InverseType = (InverseTypes)value;
                OnPropertyChanged("AztecInverseType");

            }
        }

        /// <summary>
        /// Stored as the BooklandFormats enum, while BooklandEnableIssnEan below is a plain bool in
        /// the same sub-object. Neither setter looks at the other.
        /// </summary>
        public int BooklandIsbnFormat
        {
            get { return (int)_setting.PointMobileDecoderSettings.BooklandEAN.IsbnFormat; }
            set
            {
                _setting.PointMobileDecoderSettings.BooklandEAN.IsbnFormat = (BooklandFormats)value;
                OnPropertyChanged("BooklandIsbnFormat");

            }
        }

        public bool BooklandEnableIssnEan
        {
            get { return _setting.PointMobileDecoderSettings.BooklandEAN.EnableIssnEan; }
            set
            {
                _setting.PointMobileDecoderSettings.BooklandEAN.EnableIssnEan = value;
                OnPropertyChanged("BooklandEnableIssnEan");

            }
        }

        /// <summary>
        /// Length limits are plain ints passed straight through. Neither setter compares MaxLength
        /// with the paired MinLength or bounds it, so the pair stays consistent only if whatever
        /// supplies the values keeps it so. The same holds for every Min/Max pair below.
        /// </summary>
        public int CodaBarMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.MaxLength = value;
                OnPropertyChanged("CodaBarMaxLength");

            }
        }

        public int CodaBarMinLength
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.MinLength = value;
                OnPropertyChanged("CodaBarMinLength");

            }
        }

        /// <summary>
        /// The CLSI and NOTIS editing flags are independent bools. Both can be set at once, because
        /// nothing here makes them exclusive.
        /// </summary>
        public bool CodaBarEnableCLSIEditing
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.EnableCLSIEditing; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.EnableCLSIEditing = value;
                OnPropertyChanged("CodaBarEnableCLSIEditing");

            }
        }

        public bool CodaBarEnableNOTISEditing
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.EnableNOTISEditing; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.EnableNOTISEditing = value;
                OnPropertyChanged("CodaBarEnableNOTISEditing");

            }
        }

        public int Code11MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code11.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.MaxLength = value;
                OnPropertyChanged("Code11MaxLength");

            }
        }

        public int Code11MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code11.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.MinLength = value;
                OnPropertyChanged("Code11MinLength");

            }
        }

        /// <summary>
        /// Exposed as int over the VerifyCheckDigits enum, while Code11SendCheckDigit beside it is
        /// a plain bool. The two are stored separately with no coupling here, so changing
        /// verification does not change the send flag.
        /// </summary>
        public int Code11VerifyCheckDigit
        {
            get { return (int)_setting.PointMobileDecoderSettings.Code11.VerifyCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.VerifyCheckDigit = (VerifyCheckDigits)value;
                OnPropertyChanged("Code11VerifyCheckDigit");

            }
        }

        public bool Code11SendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.Code11.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.SendCheckDigit = value;
                OnPropertyChanged("Code11SendCheckDigit");

            }
        }

        public int Code39MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code39.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.MaxLength = value;
                OnPropertyChanged("Code39MaxLength");

            }
        }

        public int Code39MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code39.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.MinLength = value;
                OnPropertyChanged("Code39MinLength");

            }
        }

        /// <summary>
        /// The conversion flag and Code39Code32PrefixCharA are independent bools. The prefix flag
        /// is stored even while conversion is off, because no setter here consults the other.
        /// </summary>
        public bool Code39EnableConvert39To32
        {
            get { return _setting.PointMobileDecoderSettings.Code39.EnableConvert39To32; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.EnableConvert39To32 = value;
                OnPropertyChanged("Code39EnableConvert39To32");

            }
        }

        public bool Code39EnableFullASCII
        {
            get { return _setting.PointMobileDecoderSettings.Code39.EnableFullASCII; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.EnableFullASCII = value;
                OnPropertyChanged("Code39EnableFullASCII");

            }
        }

        public bool Code39Code32PrefixCharA
        {
            get { return _setting.PointMobileDecoderSettings.Code39.Code32PrefixCharA; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.Code32PrefixCharA = value;
                OnPropertyChanged("Code39Code32PrefixCharA");

            }
        }

        /// <summary>
        /// Code39 keeps its check digit as a bool pair (check and send), unlike Code11, whose
        /// verify option is an enum. A view has to treat the two symbologies' check-digit controls
        /// differently.
        /// </summary>
        public bool Code39CheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.Code39.CheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.CheckDigit = value;
                OnPropertyChanged("Code39CheckDigit");

            }
        }

        public bool Code39SendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.Code39.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.SendCheckDigit = value;
                OnPropertyChanged("Code39SendCheckDigit");

            }
        }

        /// <summary>
        /// Code93 and Code128 expose only their length limits here, with the same pass-through
        /// behaviour as the other pairs.
        /// </summary>
        public int Code93MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code93.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code93.MaxLength = value;
                OnPropertyChanged("Code93MaxLength");

            }
        }

        public int Code93MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code93.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code93.MinLength = value;
                OnPropertyChanged("Code93MinLength");

            }
        }

        public int Code128MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code128.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code128.MaxLength = value;
                OnPropertyChanged("Code128MaxLength");

            }
        }

        public int Code128MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code128.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code128.MinLength = value;
                OnPropertyChanged("Code128MinLength");

            }
        }

        /// <summary>
        /// These three flags and the link mode sit under the CompositeAB decoder options.
        /// DisableAllBarcode clears EnableCompositeAB but leaves all four of them as they are.
        /// </summary>
        public bool CompositeABEnableCompositeC
        {
            get { return _setting.PointMobileDecoderSettings.CompositeAB.EnableCompositeC; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.EnableCompositeC = value;
                OnPropertyChanged("CompositeABEnableCompositeC");

            }
        }

        public bool CompositeABEnableCompositeTLC39
        {
            get { return _setting.PointMobileDecoderSettings.CompositeAB.EnableCompositeTLC39; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.EnableCompositeTLC39 = value;
                OnPropertyChanged("CompositeABEnableCompositeTLC39");

            }
        }

        public bool CompositeABGS1128EmulationMode
        {
            get { return _setting.PointMobileDecoderSettings.CompositeAB.GS1128EmulationMode; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.GS1128EmulationMode = value;
                OnPropertyChanged("CompositeABGS1128EmulationMode");

            }
        }

        /// <summary>
        /// Casts to the UPCLinkMode enum. The int is that enum's underlying value, not a position
        /// in any list held by this class.
        /// </summary>
        public int CompositeABUPCLinkMode
        {
            get { return (int)_setting.PointMobileDecoderSettings.CompositeAB.UPCLinkMode; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.UPCLinkMode = (UPCLinkMode)value;
                OnPropertyChanged("CompositeABUPCLinkMode");

            }
        }

        public int DataMatrixInverseType
        {
            get { return (int)_setting.PointMobileDecoderSettings.DataMatrix.InverseType; }
            set
            {
                _setting.PointMobileDecoderSettings.DataMatrix.InverseType = (InverseTypes)value;
                OnPropertyChanged("DataMatrixInverseType");

            }
        }

        /// <summary>
        /// The same int-to-enum pass-through as the inverse type above, over the MirrorImageEnum
        /// type. An unlisted number is stored unchanged.
        /// </summary>
        public int DataMatrixMirrorImage
        {
            get { return (int)_setting.PointMobileDecoderSettings.DataMatrix.MirrorImage; }
            set
            {
                _setting.PointMobileDecoderSettings.DataMatrix.MirrorImage = (MirrorImageEnum)value;
                OnPropertyChanged("DataMatrixMirrorImage");

            }
        }

        public int Discrete2Of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Discrete2of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Discrete2of5.MaxLength = value;
                OnPropertyChanged("Discrete2Of5MaxLength");

            }
        }

        public int Discrete2Of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Discrete2of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Discrete2of5.MinLength = value;
                OnPropertyChanged("Discrete2Of5MinLength");

            }
        }

        /// <summary>
        /// The property is named Ean8ZeroExtend while the field is EAN8ZeroExtend. The notification
        /// uses the property name, which is the one bindings listen for.
        /// </summary>
        public bool Ean8ZeroExtend
        {
            get { return _setting.PointMobileDecoderSettings.Ean8.EAN8ZeroExtend; }
            set
            {
                _setting.PointMobileDecoderSettings.Ean8.EAN8ZeroExtend = value;
                OnPropertyChanged("Ean8ZeroExtend");

            }
        }

        /// <summary>
        /// Stored under the GS1Databar14 options, although the property name has no symbology
        /// prefix. The Expanded and Limited variants are not touched by this flag.
        /// </summary>
        public bool ConvertGS1DatabarToUPCEAN
        {
            get { return _setting.PointMobileDecoderSettings.GS1Databar14.ConvertGS1DatabarToUPCEAN; }
            set
            {
                _setting.PointMobileDecoderSettings.GS1Databar14.ConvertGS1DatabarToUPCEAN = value;
                OnPropertyChanged("ConvertGS1DatabarToUPCEAN");

            }
        }

        /// <summary>
        /// Uses its own enum, not the SecurityLevels enum shared by I2Of5SecurityLevel and the
        /// scan-level SecurityLevel. Its numbers need not match those two, so a shared option list
        /// would not fit.
        /// </summary>
        public int GS1DataBarLimitedSecurityLevel
        {
            get { return (int)_setting.PointMobileDecoderSettings.GS1DataBarLimited.SecurityLevel; }
            set
            {
                _setting.PointMobileDecoderSettings.GS1DataBarLimited.SecurityLevel = (Gs1DatabarLimitedSecurityLevels)value;
                OnPropertyChanged("GS1DataBarLimitedSecurityLevel");

            }
        }

        public int HanXinInverseType
        {
            get { return (int)_setting.PointMobileDecoderSettings.HanXin.InverseType; }
            set
            {
                _setting.PointMobileDecoderSettings.HanXin.InverseType = (InverseTypes)value;
                OnPropertyChanged("HanXinInverseType");

            }
        }

        /// <summary>
        /// Every I2Of5 property maps to the Interleaved2of5 options; the short prefix appears only
        /// in the view-model names.
        /// </summary>
        public bool I2Of5SendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.SendCheckDigit = value;
                OnPropertyChanged("I2Of5SendCheckDigit");

            }
        }

        public int I2Of5SecurityLevel
        {
            get { return (int)_setting.PointMobileDecoderSettings.Interleaved2of5.SecurityLevel; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.SecurityLevel = (SecurityLevels)value;
                OnPropertyChanged("I2Of5SecurityLevel");

            }
        }

        public int I2Of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.MaxLength = value;
                OnPropertyChanged("I2Of5MaxLength");

            }
        }

        public int I2Of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.MinLength = value;
                OnPropertyChanged("I2Of5MinLength");

            }
        }

        /// <summary>
        /// A bool stored independently of I2Of5Digit and the length limits. Nothing here adjusts
        /// the lengths when conversion is switched on.
        /// </summary>
        public bool EnableConvertI2Of5ToEAN13
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.EnableConvertI2Of5ToEAN13; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.EnableConvertI2Of5ToEAN13 = value;
                OnPropertyChanged("EnableConvertI2Of5ToEAN13");

            }
        }

        /// <summary>
        /// Stored as the CheckDigit enum, while MSIDigit below uses a separate CheckDigit_MSI enum.
        /// Both are exposed as int, but their numbers are not interchangeable.
        /// </summary>
        public int I2Of5Digit
        {
            get { return (int)_setting.PointMobileDecoderSettings.Interleaved2of5.Digit; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.Digit = (CheckDigit)value;
                OnPropertyChanged("I2Of5Digit");

            }
        }

        public bool ISBT128EnableCheckISBTTable
        {
            get { return _setting.PointMobileDecoderSettings.ISBT128.EnableCheckISBTTable; }
            set
            {
                _setting.PointMobileDecoderSettings.ISBT128.EnableCheckISBTTable = value;
                OnPropertyChanged("ISBT128EnableCheckISBTTable");

            }
        }

        /// <summary>
        /// The two ISBT128 flags are written independently of each other and of EnableISBT128,
        /// which lives in the barcode sub-object.
        /// </summary>
        public bool ISBT128EnableISBTConcatenation
        {
            get { return _setting.PointMobileDecoderSettings.ISBT128.EnableISBTConcatenation; }
            set
            {
                _setting.PointMobileDecoderSettings.ISBT128.EnableISBTConcatenation = value;
                OnPropertyChanged("ISBT128EnableISBTConcatenation");

            }
        }

        /// <summary>
        /// Min is declared before Max for this symbology. The order of declaration has no effect on
        /// binding or on storage.
        /// </summary>
        public int Matrix2of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.MinLength = value;
                OnPropertyChanged("Matrix2of5MinLength");

            }
        }

        public int Matrix2of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.MaxLength = value;
                OnPropertyChanged("Matrix2of5MaxLength");

            }
        }

        public bool Matrix2of5EnableRedundancy
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.EnableRedundancy; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.EnableRedundancy = value;
                OnPropertyChanged("Matrix2of5EnableRedundancy");

            }
        }

        /// <summary>
        /// The check and send flags are separate bools. Send is stored even while check is off,
        /// because no setter here ties them together.
        /// </summary>
        public bool Matrix2of5CheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.CheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.CheckDigit = value;
                OnPropertyChanged("Matrix2of5CheckDigit");

            }
        }

        public bool Matrix2of5SendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.SendCheckDigit = value;
                OnPropertyChanged("Matrix2of5SendCheckDigit");

            }
        }

        /// <summary>
        /// Kept under the MicroPDF417 decoder options, while the matching enable flag is
        /// EnableMicroPDF in the barcode sub-object.
        /// </summary>
        public bool MicroPDFCode128Emulation
        {
            get { return _setting.PointMobileDecoderSettings.MicroPDF417.Code128Emulation; }
            set
            {
                _setting.PointMobileDecoderSettings.MicroPDF417.Code128Emulation = value;
                OnPropertyChanged("MicroPDFCode128Emulation");

            }
        }

        public int MSIDigit
        {
            get { return (int)_setting.PointMobileDecoderSettings.MSI.Digit; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.Digit = (CheckDigit_MSI)value;
                OnPropertyChanged("MSIDigit");

            }
        }

        public bool MSISendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.MSI.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.SendCheckDigit = value;
                OnPropertyChanged("MSISendCheckDigit");

            }
        }

        /// <summary>
        /// MSI has three check-digit settings stored separately: the digit option (CheckDigit_MSI),
        /// whether to send it, and the scheme (CheckDigitScheme). Each is written on its own, with
        /// no cross-checks.
        /// </summary>
        public int MSIDigitScheme
        {
            get { return (int)_setting.PointMobileDecoderSettings.MSI.DigitScheme; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.DigitScheme = (CheckDigitScheme)value;
                OnPropertyChanged("MSIDigitScheme");

            }
        }

        public int MSIMinLength
        {
            get { return _setting.PointMobileDecoderSettings.MSI.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.MinLength = value;
                OnPropertyChanged("MSIMinLength");

            }
        }

        public int MSIMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.MSI.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.MaxLength = value;
                OnPropertyChanged("MSIMaxLength");

            }
        }

        public int OcrMinLength
        {
            get { return _setting.PointMobileDecoderSettings.OCR.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.MinLength = value;
                OnPropertyChanged("OcrMinLength");

            }
        }

        public int OcrMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.OCR.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.MaxLength = value;
                OnPropertyChanged("OcrMaxLength");

            }
        }

        /// <summary>
        /// A free-form string written as given, including null or empty. Nothing here checks it
        /// against the OCR length limits or the other OCR options.
        /// </summary>
        public string OcrTemplate
        {
            get { return _setting.PointMobileDecoderSettings.OCR.Template; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.Template = value;
                OnPropertyChanged("OcrTemplate");

            }
        }

        /// <summary>
        /// Lives in the decoder options rather than among the barcode enable flags.
        /// DisableAllBarcode clears EnableOCR but leaves this flag and EnableOcrB set.
        /// </summary>
        public bool EnableOcrA
        {
            get { return _setting.PointMobileDecoderSettings.OCR.EnableOcrA; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.EnableOcrA = value;
                OnPropertyChanged("EnableOcrA");

            }
        }

        public bool EnableOcrB
        {
            get { return _setting.PointMobileDecoderSettings.OCR.EnableOcrB; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.EnableOcrB = value;
                OnPropertyChanged("EnableOcrB");

            }
        }

        /// <summary>
        /// A plain int, not an enum, so no cast happens and the number reaches the settings exactly
        /// as bound.
        /// </summary>
        public int OcrDecodeLine
        {
            get { return _setting.PointMobileDecoderSettings.OCR.OcrDecodeLine; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.OcrDecodeLine = value;
                OnPropertyChanged("OcrDecodeLine");

            }
        }

        public int OcrInverseType
        {
            get { return (int)_setting.PointMobileDecoderSettings.OCR.InverseType; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.InverseType = (InverseTypes)value;
                OnPropertyChanged("OcrInverseType");

            }
        }

        /// <summary>
        /// The only option for UKPostal here. It is stored apart from EnableUKPostal, so it keeps
        /// its value while the symbology is disabled.
        /// </summary>
        public bool UKPostalSendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.UKPostal.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.UKPostal.SendCheckDigit = value;
                OnPropertyChanged("UKPostalSendCheckDigit");

            }
        }

        /// <summary>
        /// UPCA, UPCE and UPCE1 share the Preamble enum, so one option list ordered by the enum's
        /// values can serve all three.
        /// </summary>
        public int PreambleUPCA
        {
            get { return (int)_setting.PointMobileDecoderSettings.UPCA.Preamble; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.Preamble = (Preamble)value;
                OnPropertyChanged("PreambleUPCA");

            }
        }

        /// <summary>
        /// The field is SendCheckCharacter here but SendCheckChar for UPCE and UPCE1, and each
        /// property is named after its field.
        /// </summary>
        public bool SendCheckCharacterUPCA
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.SendCheckCharacter = value;
                OnPropertyChanged("SendCheckCharacterUPCA");

            }
        }

        /// <summary>
        /// Among the UPC properties, only UPCA exposes Supplementals. The value is cast to that
        /// enum without range checking.
        /// </summary>
        public int SupplementalsUPCA
        {
            get { return (int)_setting.PointMobileDecoderSettings.UPCA.Supplementals; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.Supplementals = (Supplementals)value;
                OnPropertyChanged("SupplementalsUPCA");

            }
        }

        /// <summary>
        /// The conversion flag is stored independently of the UPCA options. Changing it does not
        /// touch PreambleUPCA or SupplementalsUPCA.
        /// </summary>
        public bool EnableConvertUPCEtoUPCA
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.EnableConvertUPCEtoUPCA; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.EnableConvertUPCEtoUPCA = value;
                OnPropertyChanged("EnableConvertUPCEtoUPCA");

            }
        }

        public int PreambleUPCE
        {
            get { return (int)_setting.PointMobileDecoderSettings.UPCE.Preamble; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.Preamble = (Preamble)value;
                OnPropertyChanged("PreambleUPCE");

            }
        }

        public bool SendCheckCharUPCE
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.SendCheckChar; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.SendCheckChar = value;
                OnPropertyChanged("SendCheckCharUPCE");

            }
        }

        public bool EnableConvertUPCE1toUPCA
        {
            get { return _setting.PointMobileDecoderSettings.UPCE1.EnableConvertUPCE1toUPCA; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE1.EnableConvertUPCE1toUPCA = value;
                OnPropertyChanged("EnableConvertUPCE1toUPCA");

            }
        }

        public int PreambleUPCE1
        {
            get { return (int)_setting.PointMobileDecoderSettings.UPCE1.Preamble; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE1.Preamble = (Preamble)value;
                OnPropertyChanged("PreambleUPCE1");

            }
        }

        public bool SendCheckCharUPCE1
        {
            get { return _setting.PointMobileDecoderSettings.UPCE1.SendCheckChar; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE1.SendCheckChar = value;
                OnPropertyChanged("SendCheckCharUPCE1");

            }
        }

        /// <summary>
        /// A straight enum cast over CouponFormats. The stored number is the enum value, not a list
        /// position held here.
        /// </summary>
        public int CouponFormat
        {
            get { return (int)_setting.PointMobileDecoderSettings.UCCCoupon.CouponFormat; }
            set
            {
                _setting.PointMobileDecoderSettings.UCCCoupon.CouponFormat = (CouponFormats)value;
                OnPropertyChanged("CouponFormat");

            }
        }

        /// <summary>
        /// Among the postal symbologies shown, only USPostnet and UKPostal expose a
        /// send-check-digit option. USPlanet and USPS4CB have only their enable flags.
        /// </summary>
        public bool USPostnetSendCheckDigit
        {
            get { return _setting.PointMobileDecoderSettings.USPostnet.SendCheckDigit; }
            set
            {
                _setting.PointMobileDecoderSettings.USPostnet.SendCheckDigit = value;
                OnPropertyChanged("USPostnetSendCheckDigit");

            }
        }

        /// <summary>
        /// The properties from here through IntercharacterGapSize map to the scan-options
        /// sub-object rather than to any one symbology's decoder options.
        /// </summary>
        public bool EnableCenterWindow
        {
            get { return _setting.PointMobileScanOptions.EnableCenterWindow; }
            set
            {
                _setting.PointMobileScanOptions.EnableCenterWindow = value;
                OnPropertyChanged("EnableCenterWindow");

            }
        }

        public bool MobilePhoneDisplayMode
        {
            get { return _setting.PointMobileScanOptions.MobilePhoneDisplayMode; }
            set
            {
                _setting.PointMobileScanOptions.MobilePhoneDisplayMode = value;
                OnPropertyChanged("MobilePhoneDisplayMode");

            }
        }

        /// <summary>
        /// Aimer and illumination are independent bools. Nothing here turns one on or off when the
        /// other changes.
        /// </summary>
        public bool EnableAimer
        {
            get { return _setting.PointMobileScanOptions.EnableAimer; }
            set
            {
                _setting.PointMobileScanOptions.EnableAimer = value;
                OnPropertyChanged("EnableAimer");

            }
        }

        public bool EnableIllumination
        {
            get { return _setting.PointMobileScanOptions.EnableIllumination; }
            set
            {
                _setting.PointMobileScanOptions.EnableIllumination = value;
                OnPropertyChanged("EnableIllumination");

            }
        }

        /// <summary>
        /// The only scan option shifted by one. The view sees the enum value minus one, so index 0
        /// corresponds to enum value 1. Example: selecting index 2 stores (RedundancyLevels)3, and
        /// the getter returns 3 - 1 = 2. A stored enum value of 0 would read back as -1, which as a
        /// list index means no selection.
        /// </summary>
        public int RedundancyLevel
        {
            get { return (int)_setting.PointMobileScanOptions.RedundancyLevel - 1; }
            set
            {
                // Adding 1 here undoes the subtraction in the getter. Changing one side without
                // the other shifts every level by one.
                _setting.PointMobileScanOptions.RedundancyLevel = (RedundancyLevels)(value + 1);
                OnPropertyChanged("RedundancyLevel");

            }
        }

        /// <summary>
        /// Not shifted, unlike RedundancyLevel: the int is the SecurityLevels value itself, the
        /// same enum I2Of5SecurityLevel uses.
        /// </summary>
        public int SecurityLevel
        {
            get { return (int)_setting.PointMobileScanOptions.SecurityLevel; }
            set
            {
                _setting.PointMobileScanOptions.SecurityLevel = (SecurityLevels)value;
                OnPropertyChanged("SecurityLevel");

            }
        }

        /// <summary>
        /// Inverse1DMode, QuietZoneLevel1D and IntercharacterGapSize are plain enum casts with no
        /// offset, each over its own enum type.
        /// </summary>
        public int Inverse1DMode
        {
            get { return (int)_setting.PointMobileScanOptions.Inverse1DMode; }
            set
            {
                _setting.PointMobileScanOptions.Inverse1DMode = (Inverse1DModes)value;
                OnPropertyChanged("Inverse1DMode");

            }
        }

        public int QuietZoneLevel1D
        {
            get { return (int)_setting.PointMobileScanOptions.QuietZoneLevel1D; }
            set
            {
                _setting.PointMobileScanOptions.QuietZoneLevel1D = (QuietZoneLevels1D)value;
                OnPropertyChanged("QuietZoneLevel1D");

            }
        }

        public int IntercharacterGapSize
        {
            get { return (int)_setting.PointMobileScanOptions.IntercharacterGapSize; }
            set
            {
                _setting.PointMobileScanOptions.IntercharacterGapSize = (IntercharacterGapSizes)value;
                OnPropertyChanged("IntercharacterGapSize");

            }
        }

        /// <summary>
        /// A bare name for the data-formatting switch, so a binding path must be exactly "Enable".
        /// It is separate from the symbology Enable flags, and DisableAllBarcode does not touch it.
        /// </summary>
        public bool Enable
        {
            get { return _setting.PointMobileDataFormatting.Enable; }
            set
            {
                _setting.PointMobileDataFormatting.Enable = value;
                OnPropertyChanged("Enable");

            }
        }

        /// <summary>
        /// Converts between the text shown in the view and the enum. The getter returns the enum
        /// member's name through ToString, and the setter stores the text's position in
        /// GroupSeparators. Example: "CR" is at index 12 and is stored as 12. The round trip gives
        /// back a list entry only where the enum's member names equal these strings at the same
        /// positions.
        /// </summary>
        public string GroupSeparator
        {
            get { return _setting.PointMobileDataFormatting.GroupSeparator.ToString(); }
            set
            {
                // IndexOf uses ordinal string equality, so the case must match exactly. Text not
                // found, including "cr", gives -1, which casts to enum value -1, and ToString then
                // reads it back as "-1". The enum type is fully qualified because, inside this
                // class, the bare name GroupSeparator means this property.
                _setting.PointMobileDataFormatting.GroupSeparator = (Symbology_Shared.PointMobile.GroupSeparator)GroupSeparators.IndexOf(value);
                OnPropertyChanged("GroupSeparator");

            }
        }

        /// <summary>
        /// TransmitBarcodeId and TransmitAimId are separate bools. Both can be on at once, because
        /// nothing here makes them exclusive.
        /// </summary>
        public bool TransmitBarcodeId
        {
            get { return _setting.PointMobileDataFormatting.TransmitBarcodeId; }
            set
            {
                _setting.PointMobileDataFormatting.TransmitBarcodeId = value;
                OnPropertyChanged("TransmitBarcodeId");

            }
        }

        public bool TransmitAimId
        {
            get { return _setting.PointMobileDataFormatting.TransmitAimId; }
            set
            {
                _setting.PointMobileDataFormatting.TransmitAimId = value;
                OnPropertyChanged("TransmitAimId");

            }
        }

        /// <summary>
        /// The string passes through unchanged, so the getter can return a value that matches no
        /// CharacterSets entry, for example one loaded from older settings.
        /// </summary>
        public string Charset
        {
            get { return _setting.PointMobileDataFormatting.Charset; }
            set
            {
                _setting.PointMobileDataFormatting.Charset = value;
                OnPropertyChanged("Charset");

            }
        }

        /// <summary>
        /// Shifted by one between the view and the stored value. The view uses a zero-based index
        /// into TriggerTimeouts, and the settings hold the seconds that entry shows. Example:
        /// choosing "3 seconds" (index 2) stores 3, and a stored 10 reads back as index 9, the last
        /// entry. A stored 0 reads back as -1, and a stored value above 10 gives an index past the
        /// end of the list.
        /// </summary>
        public int TriggerTimeout
        {
            get { return _setting.PointMobileBasic.TriggerTimeout - 1; }
            set
            {
                // With no selection (index -1) this stores 0, which the getter then reports as -1
                // again.
                _setting.PointMobileBasic.TriggerTimeout = value + 1;
                OnPropertyChanged("TriggerTimeout");

            }
        }

        /// <summary>
        /// A plain enum cast over TriggerModes, with no offset.
        /// </summary>
        public int TriggerMode
        {
            get { return (int)_setting.PointMobileBasic.TriggerMode; }
            set
            {
                _setting.PointMobileBasic.TriggerMode = (TriggerModes)value;
                OnPropertyChanged("TriggerMode");

            }
        }

        /// <summary>
        /// Stored as text, so the settings keep wording such as "1.25 seconds" rather than a
        /// number.
        /// </summary>
        public string AutoScanInterval
        {
            get { return _setting.PointMobileBasic.AutoScanInterval; }
            set
            {
                _setting.PointMobileBasic.AutoScanInterval = value;
                OnPropertyChanged("AutoScanInterval");

            }
        }

        /// <summary>
        /// Receives the Terminators value directly. Because TerminatorKeyValues uses the keys 0, 2,
        /// 3, 5 and 6, the number returned here picks the right pair only when it is compared
        /// against keys, not positions.
        /// </summary>
        public int Terminator
        {
            get { return (int)_setting.PointMobileBasic.Terminator; }
            set
            {
                _setting.PointMobileBasic.Terminator = (Terminators)value;
                OnPropertyChanged("Terminator");

            }
        }

        /// <summary>
        /// The notification properties map to the notifications sub-object. The two vibrator
        /// intervals are stored even while EnableVibrator is false, because no setter here checks
        /// that switch.
        /// </summary>
        public bool EnableLed
        {
            get { return _setting.PointMobileNotifications.EnableLed; }
            set
            {
                _setting.PointMobileNotifications.EnableLed = value;
                OnPropertyChanged("EnableLed");

            }
        }

        public bool EnableVibrator
        {
            get { return _setting.PointMobileNotifications.EnableVibrator; }
            set
            {
                _setting.PointMobileNotifications.EnableVibrator = value;
                OnPropertyChanged("EnableVibrator");

            }
        }

        /// <summary>
        /// Stores the chosen VibratorIntervals entry as text, such as "0.9 seconds". Any other
        /// string is accepted as well.
        /// </summary>
        public string VibratorFailInterval
        {
            get { return _setting.PointMobileNotifications.VibratorFailInterval; }
            set
            {
                _setting.PointMobileNotifications.VibratorFailInterval = value;
                OnPropertyChanged("VibratorFailInterval");

            }
        }

        /// <summary>
        /// Uses the same VibratorIntervals list as the fail interval, but the two values are stored
        /// in separate fields and set independently.
        /// </summary>
        public string VibratorSuccessInterval
        {
            get { return _setting.PointMobileNotifications.VibratorSuccessInterval; }
            set
            {
                _setting.PointMobileNotifications.VibratorSuccessInterval = value;
                OnPropertyChanged("VibratorSuccessInterval");

            }
        }
    }
}
