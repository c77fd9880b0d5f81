using System;
using System.Collections.Generic;
using System.Windows.Input;
using Cyvivia.Classes;
using Symbology_Shared.PointMobile;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Thin WPF wrapper over one PointMobileScannerSettings_Honeywell instance. It keeps no state
    /// of its own: every property reads from and writes to _setting, so edits made through the UI
    /// change the settings object the caller passed in.
    /// </summary>
    class PointMobileScannerProfileViewModel_Honeywell : ViewModelBase
    {
        #region Members

        /// <summary>
        /// Settings object for this view model
        /// </summary>
        PointMobileScannerSettings_Honeywell _setting;

        /// <summary>
        /// List of center window tolerance values
        /// </summary>
        public List<int> CenterWindowToleranceValues { get; } = new List<int>
        {
            0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
        };

        /// <summary>
        /// List of delays before decoding
        /// </summary>
        public KeyValuePair<int, string>[] DelayBeforeDecodingValues { get; } = new KeyValuePair<int, string>[]
        {
            new KeyValuePair<int, string>(0, "0 seconds"),
            new KeyValuePair<int, string>(100, "0.1 seconds"),
            new KeyValuePair<int, string>(200, "0.2 seconds"),
            new KeyValuePair<int, string>(300, "0.3 seconds"),
            new KeyValuePair<int, string>(400, "0.4 seconds"),
            new KeyValuePair<int, string>(500, "0.5 seconds"),
            new KeyValuePair<int, string>(600, "0.6 seconds"),
            new KeyValuePair<int, string>(700, "0.7 seconds"),
            new KeyValuePair<int, string>(800, "0.8 seconds"),
            new KeyValuePair<int, string>(900, "0.9 seconds"),
            new KeyValuePair<int, string>(1000, "1 second"),
        };

        /// <summary>
        /// List of group separators to apply to multiple barcode scans
        /// </summary>
        public List<string> GroupSeparators { get; } = new List<string>
        {
            "SOH", "STX", "EXT", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF",
            "VT", "FF", "CR", "SO", "SI", "DLE", "DC1", "DC2", "DC3", "DC4",
            "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"
        };

        /// <summary>
        /// List of character sets available for selecting for the output of data
        /// </summary>
        public List<string> CharacterSets { get; } = new List<string>
        {
            "UTF-8", "UTF-16", "UTF-16BE", "UTF-16LE", "US-ASCII",
            "ISO-8859-1", "EUC-KR", "Shift-JIS",
            "windows-1250", "windows-1251", "windows-1252",
            "windows-1253", "windows-1254", "windows-1257"
        };

        /// <summary>
        /// List of auto scan intervals
        /// </summary>
        public List<string> AutoScanIntervals { get; } = new List<string>
        {
            "0.25 seconds", "0.5 seconds", "0.75 seconds", "1 second", "1.25 seconds", "1.5 seconds", "1.75 seconds",
            "2 seconds", "2.25 seconds", "2.5 seconds", "2.75 seconds", "3 seconds", "3.25 seconds", "3.5 seconds",
            "3.75 seconds", "4 seconds", "4.25 seconds", "4.5 seconds", "4.75 seconds", "5 seconds", "5.25 seconds",
            "5.5 seconds", "5.75 seconds", "6 seconds", "6.25 seconds", "6.5 seconds", "6.75 seconds", "7 seconds",
            "7.25 seconds", "7.5 seconds", "7.75 seconds", "8 seconds", "8.25 seconds", "8.5 seconds", "8.75 seconds",
            "9 seconds", "9.25 seconds", "9.5 seconds", "9.75 seconds", "10 seconds"
        };

        /// <summary>
        /// Trigger timeouts
        /// </summary>
        public List<string> TriggerTimeouts { get; } = new List<string>
        {
            "1 second", "2 seconds", "3 seconds", "4 seconds", "5 seconds", "6 seconds", "7 seconds",
            "8 seconds", "9 seconds", "10 seconds"
        };

        /// <summary>
        /// List of terminator values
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
        /// Lists of intervals for the vibrator
        /// </summary>
        public List<string> VibratorIntervals { get; } = new List<string>
        {
            "0 seconds", "0.3 seconds", "0.6 seconds", "0.9 seconds", "1.2 seconds", "1.5 seconds", 
            "1.8 seconds", "2.1 seconds", "2.4 seconds", "2.7 seconds", "3 seconds"
        };

        #endregion

        #region Properties

        /// <summary>
        /// Disables all the options under the EnableBarcode section and lets the user choose which ones to enable
        /// </summary>
        public ICommand DisableAllBarcodeCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PointMobileScannerProfileViewModel_Honeywell()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="setting">Scanner settings</param>
        public PointMobileScannerProfileViewModel_Honeywell(PointMobileScannerSettings_Honeywell setting)
        {
            // Make sure new settings are passed in
            if (setting == null)
            {
                // Only this constructor assigns _setting. Every property below dereferences it, so
                // a null value is rejected here instead of failing later on first binding.
                throw new ArgumentNullException();
            }

            // The view model shares this object with the caller and does not copy it. Saving the
            // caller's object therefore saves whatever the user edited.
            _setting = setting;

            // Define commands
            DisableAllBarcodeCommand = new RelayCommand((p) =>
            {
                // Goes through the method rather than the fields so that every checkbox receives a
                // change notification.
                DisableAllBarcode();
            }, null);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disable all barcode options
        /// </summary>
        public void DisableAllBarcode()
        {
            // Each flag is set through its property, not through _setting directly, so that
            // OnPropertyChanged fires for every symbology and bound checkboxes refresh. Only the
            // Enable* flags are cleared; decoder settings such as lengths and check characters
            // keep their values. Any new Enable* property must also be added to this list, or it
            // will survive "disable all".
            EnableAustraliaPostal       = false;
            EnableAztec                = false;
            EnableBritishPost           = false;
            EnableCanadianPost          = false;
            EnableChinaPost             = false;
            EnableCodabar              = false;
            EnableCodablockF           = false;
            EnableCode11               = false;
            EnableCode128               = false;
            EnableCode39               = false;
            EnableCode93               = false;
            EnableCompositeAB              = false;
            EnableDataMatrix           = false;
            EnableDotcode              = false;
            EnableEAN13                = false;
            EnableEAN8                 = false;
            EnableGS1128EAN128         = false;
            EnableHANXIN               = false;
            EnableInterleaved2of5      = false;
            EnableISBT128              = false;
            EnableJapanesePostal       = false;
            EnableKorean3of5           = false;
            EnableMatrix2of5           = false;
            EnableMaxicode             = false;
            EnableMicroPDF            = false;
            EnableMSI                  = false;
            EnableNetherlandsKixCode   = false;
            EnableOCR                  = false;
            EnableParaf                = false;
            EnablePDF                  = false;
            EnableQRCode               = false;
            EnableReducedSpaceSymbology = false;
            EnableStraight2of5         = false;
            EnableStraight2of5AITA     = false;
            EnableTLC39                = false;
            EnableTelepen              = false;
            EnableTrioptic39           = false;
            EnableUCCCoupon            = false;
            EnableUPCA                 = false;
            EnableUPCE                 = false;
            EnableUPCE1                = false;
            EnableUPUFICSPostal        = false;
            EnableUSPlanet             = false;
            EnableUSPostnet            = false;
            EnableUSPS4CB              = false;
        }

        #region EnableBarcode

        /// <summary>
        /// Gets and/or sets whether to enable Australia Postal
        /// </summary>
        public bool EnableAustraliaPostal
        {
            // All Enable* properties follow the same pattern. Get and set pass straight through to
            // PointMobileBarcode, and the setter raises the notification after assigning so that
            // listeners read the new value.
            get { return _setting.PointMobileBarcode.EnableAustraliaPostal; }
            set
            {
                _setting.PointMobileBarcode.EnableAustraliaPostal = value;
                OnPropertyChanged(nameof(EnableAustraliaPostal));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Aztec
        /// </summary>
        public bool EnableAztec
        {
            get { return _setting.PointMobileBarcode.EnableAztec; }
            set
            {
                _setting.PointMobileBarcode.EnableAztec = value;
                OnPropertyChanged(nameof(EnableAztec));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable British Post
        /// </summary>
        public bool EnableBritishPost
        {
            get { return _setting.PointMobileBarcode.EnableBritishPost; }
            set
            {
                _setting.PointMobileBarcode.EnableBritishPost = value;
                OnPropertyChanged(nameof(EnableBritishPost));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Canadian Post
        /// </summary>
        public bool EnableCanadianPost
        {
            get { return _setting.PointMobileBarcode.EnableCanadianPost; }
            set
            {
                _setting.PointMobileBarcode.EnableCanadianPost = value;
                OnPropertyChanged(nameof(EnableCanadianPost));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable ChinaPost
        /// </summary>
        public bool EnableChinaPost
        {
            get { return _setting.PointMobileBarcode.EnableChinaPost; }
            set
            {
                _setting.PointMobileBarcode.EnableChinaPost = value;
                OnPropertyChanged(nameof(EnableChinaPost));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable CodaBar
        /// </summary>
        public bool EnableCodabar
        {
            get { return _setting.PointMobileBarcode.EnableCodabar; }
            set
            {
                _setting.PointMobileBarcode.EnableCodabar = value;
                OnPropertyChanged(nameof(EnableCodabar));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable CodablockF
        /// </summary>
        public bool EnableCodablockF
        {
            get { return _setting.PointMobileBarcode.EnableCodablockF; }
            set
            {
                _setting.PointMobileBarcode.EnableCodablockF = value;
                OnPropertyChanged(nameof(EnableCodablockF));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Code11
        /// </summary>
        public bool EnableCode11
        {
            get { return _setting.PointMobileBarcode.EnableCode11; }
            set
            {
                _setting.PointMobileBarcode.EnableCode11 = value;
                OnPropertyChanged(nameof(EnableCode11));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Code128
        /// </summary>
        public bool EnableCode128
        {
            get { return _setting.PointMobileBarcode.EnableCode128; }
            set
            {
                _setting.PointMobileBarcode.EnableCode128 = value;
                OnPropertyChanged(nameof(EnableCode128));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Code39
        /// </summary>
        public bool EnableCode39
        {
            get { return _setting.PointMobileBarcode.EnableCode39; }
            set
            {
                _setting.PointMobileBarcode.EnableCode39 = value;
                OnPropertyChanged(nameof(EnableCode39));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Code93
        /// </summary>
        public bool EnableCode93
        {
            get { return _setting.PointMobileBarcode.EnableCode93; }
            set
            {
                _setting.PointMobileBarcode.EnableCode93 = value;
                OnPropertyChanged(nameof(EnableCode93));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable CompositeAB
        /// </summary>
        public bool EnableCompositeAB
        {
            get { return _setting.PointMobileBarcode.EnableCompositeAB; }
            set
            {
                _setting.PointMobileBarcode.EnableCompositeAB = value;
                OnPropertyChanged(nameof(EnableCompositeAB));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable DataMatrix
        /// </summary>
        public bool EnableDataMatrix
        {
            get { return _setting.PointMobileBarcode.EnableDataMatrix; }
            set
            {
                _setting.PointMobileBarcode.EnableDataMatrix = value;
                OnPropertyChanged(nameof(EnableDataMatrix));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Dotcode
        /// </summary>
        public bool EnableDotcode
        {
            get { return _setting.PointMobileBarcode.EnableDotcode; }
            set
            {
                _setting.PointMobileBarcode.EnableDotcode = value;
                OnPropertyChanged(nameof(EnableDotcode));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable EAN13
        /// </summary>
        public bool EnableEAN13
        {
            get { return _setting.PointMobileBarcode.EnableEAN13; }
            set
            {
                _setting.PointMobileBarcode.EnableEAN13 = value;
                OnPropertyChanged(nameof(EnableEAN13));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable EAN8
        /// </summary>
        public bool EnableEAN8
        {
            get { return _setting.PointMobileBarcode.EnableEAN8; }
            set
            {
                _setting.PointMobileBarcode.EnableEAN8 = value;
                OnPropertyChanged(nameof(EnableEAN8));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable GS1128EAN128
        /// </summary>
        public bool EnableGS1128EAN128
        {
            get { return _setting.PointMobileBarcode.EnableGS1128EAN128; }
            set
            {
                _setting.PointMobileBarcode.EnableGS1128EAN128 = value;
                OnPropertyChanged(nameof(EnableGS1128EAN128));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable HANXIN
        /// </summary>
        public bool EnableHANXIN
        {
            get { return _setting.PointMobileBarcode.EnableHANXIN; }
            set
            {
                _setting.PointMobileBarcode.EnableHANXIN = value;
                OnPropertyChanged(nameof(EnableHANXIN));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Interleaved2of5
        /// </summary>
        public bool EnableInterleaved2of5
        {
            get { return _setting.PointMobileBarcode.EnableInterleaved2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableInterleaved2of5 = value;
                OnPropertyChanged(nameof(EnableInterleaved2of5));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable ISBT128
        /// </summary>
        public bool EnableISBT128
        {
            get { return _setting.PointMobileBarcode.EnableISBT128; }
            set
            {
                _setting.PointMobileBarcode.EnableISBT128 = value;
                OnPropertyChanged(nameof(EnableISBT128));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable JapanesePostal
        /// </summary>
        public bool EnableJapanesePostal
        {
            get { return _setting.PointMobileBarcode.EnableJapanesePostal; }
            set
            {
                _setting.PointMobileBarcode.EnableJapanesePostal = value;
                OnPropertyChanged(nameof(EnableJapanesePostal));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Korean3of5
        /// </summary>
        public bool EnableKorean3of5
        {
            get { return _setting.PointMobileBarcode.EnableKorean3of5; }
            set
            {
                _setting.PointMobileBarcode.EnableKorean3of5 = value;
                OnPropertyChanged(nameof(EnableKorean3of5));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Matrix2of5
        /// </summary>
        public bool EnableMatrix2of5
        {
            get { return _setting.PointMobileBarcode.EnableMatrix2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableMatrix2of5 = value;
                OnPropertyChanged(nameof(EnableMatrix2of5));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Maxicode
        /// </summary>
        public bool EnableMaxicode
        {
            get { return _setting.PointMobileBarcode.EnableMaxicode; }
            set
            {
                _setting.PointMobileBarcode.EnableMaxicode = value;
                OnPropertyChanged(nameof(EnableMaxicode));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable MicroPDF
        /// </summary>
        public bool EnableMicroPDF
        {
            get { return _setting.PointMobileBarcode.EnableMicroPDF; }
            set
            {
                _setting.PointMobileBarcode.EnableMicroPDF = value;
                OnPropertyChanged(nameof(EnableMicroPDF));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable MSI
        /// </summary>
        public bool EnableMSI
        {
            get { return _setting.PointMobileBarcode.EnableMSI; }
            set
            {
                _setting.PointMobileBarcode.EnableMSI = value;
                OnPropertyChanged(nameof(EnableMSI));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable NetherlandsKixCode
        /// </summary>
        public bool EnableNetherlandsKixCode
        {
            get { return _setting.PointMobileBarcode.EnableNetherlandsKixCode; }
            set
            {
                _setting.PointMobileBarcode.EnableNetherlandsKixCode = value;
                OnPropertyChanged(nameof(EnableNetherlandsKixCode));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable OCR
        /// </summary>
        public bool EnableOCR
        {
            get { return _setting.PointMobileBarcode.EnableOCR; }
            set
            {
                _setting.PointMobileBarcode.EnableOCR = value;
                OnPropertyChanged(nameof(EnableOCR));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Paraf
        /// </summary>
        public bool EnableParaf
        {
            get { return _setting.PointMobileBarcode.EnableParaf; }
            set
            {
                _setting.PointMobileBarcode.EnableParaf = value;
                OnPropertyChanged(nameof(EnableParaf));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable PDF
        /// </summary>
        public bool EnablePDF
        {
            get { return _setting.PointMobileBarcode.EnablePDF; }
            set
            {
                _setting.PointMobileBarcode.EnablePDF = value;
                OnPropertyChanged(nameof(EnablePDF));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable QRCode
        /// </summary>
        public bool EnableQRCode
        {
            get { return _setting.PointMobileBarcode.EnableQRCode; }
            set
            {
                _setting.PointMobileBarcode.EnableQRCode = value;
                OnPropertyChanged(nameof(EnableQRCode));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable ReducedSpaceSymbology
        /// </summary>
        public bool EnableReducedSpaceSymbology
        {
            get { return _setting.PointMobileBarcode.EnableReducedSpaceSymbology; }
            set
            {
                _setting.PointMobileBarcode.EnableReducedSpaceSymbology = value;
                OnPropertyChanged(nameof(EnableReducedSpaceSymbology));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Straight2of5
        /// </summary>
        public bool EnableStraight2of5
        {
            get { return _setting.PointMobileBarcode.EnableStraight2of5; }
            set
            {
                _setting.PointMobileBarcode.EnableStraight2of5 = value;
                OnPropertyChanged(nameof(EnableStraight2of5));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Straight2of5AITA
        /// </summary>
        public bool EnableStraight2of5AITA
        {
            get { return _setting.PointMobileBarcode.EnableStraight2of5AITA; }
            set
            {
                _setting.PointMobileBarcode.EnableStraight2of5AITA = value;
                OnPropertyChanged(nameof(EnableStraight2of5AITA));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable TLC39
        /// </summary>
        public bool EnableTLC39
        {
            get { return _setting.PointMobileBarcode.EnableTLC39; }
            set
            {
                _setting.PointMobileBarcode.EnableTLC39 = value;
                OnPropertyChanged(nameof(EnableTLC39));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Telepen
        /// </summary>
        public bool EnableTelepen
        {
            get { return _setting.PointMobileBarcode.EnableTelepen; }
            set
            {
                _setting.PointMobileBarcode.EnableTelepen = value;
                OnPropertyChanged(nameof(EnableTelepen));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable Trioptic39
        /// </summary>
        public bool EnableTrioptic39
        {
            get { return _setting.PointMobileBarcode.EnableTrioptic39; }
            set
            {
                _setting.PointMobileBarcode.EnableTrioptic39 = value;
                OnPropertyChanged(nameof(EnableTrioptic39));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable UCCCoupon
        /// </summary>
        public bool EnableUCCCoupon
        {
            get { return _setting.PointMobileBarcode.EnableUCCCoupon; }
            set
            {
                _setting.PointMobileBarcode.EnableUCCCoupon = value;
                OnPropertyChanged(nameof(EnableUCCCoupon));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable UPCA
        /// </summary>
        public bool EnableUPCA
        {
            get { return _setting.PointMobileBarcode.EnableUPCA; }
            set
            {
                _setting.PointMobileBarcode.EnableUPCA = value;
                OnPropertyChanged(nameof(EnableUPCA));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable UPCE
        /// </summary>
        public bool EnableUPCE
        {
            get { return _setting.PointMobileBarcode.EnableUPCE; }
            set
            {
                _setting.PointMobileBarcode.EnableUPCE = value;
                OnPropertyChanged(nameof(EnableUPCE));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable UPCE1
        /// </summary>
        public bool EnableUPCE1
        {
            get { return _setting.PointMobileBarcode.EnableUPCE1; }
            set
            {
                _setting.PointMobileBarcode.EnableUPCE1 = value;
                OnPropertyChanged(nameof(EnableUPCE1));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable UPUFICSPostal
        /// </summary>
        public bool EnableUPUFICSPostal
        {
            get { return _setting.PointMobileBarcode.EnableUPUFICSPostal; }
            set
            {
                _setting.PointMobileBarcode.EnableUPUFICSPostal = value;
                OnPropertyChanged(nameof(EnableUPUFICSPostal));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable USPlanet
        /// </summary>
        public bool EnableUSPlanet
        {
            get { return _setting.PointMobileBarcode.EnableUSPlanet; }
            set
            {
                _setting.PointMobileBarcode.EnableUSPlanet = value;
                OnPropertyChanged(nameof(EnableUSPlanet));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable USPS4CB
        /// </summary>
        public bool EnableUSPS4CB
        {
            get { return _setting.PointMobileBarcode.EnableUSPS4CB; }
            set
            {
                _setting.PointMobileBarcode.EnableUSPS4CB = value;
                OnPropertyChanged(nameof(EnableUSPS4CB));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable the USPostnet
        /// </summary>
        public bool EnableUSPostnet
        {
            get { return _setting.PointMobileBarcode.EnableUSPostnet; }
            set
            {
                _setting.PointMobileBarcode.EnableUSPostnet = value;
                OnPropertyChanged(nameof(EnableUSPostnet));
            }
        }


        #endregion

        #region DecoderSettings

        /// <summary>
        /// Gets and/or sets the custom property for Australia Post
        /// </summary>
        public int AustrailiaPostProperty
        {
            // The enum is exposed as an int so a ComboBox index can bind to it. The cast does not
            // check its input, so an int outside AustrailiaPostProperties_Honeywell is stored as
            // is.
            get { return (int)_setting.PointMobileDecoderSettings.AustrailiaPost.AustrailiaPostProperty_Honeywell; }
            set
            {
                _setting.PointMobileDecoderSettings.AustrailiaPost.AustrailiaPostProperty_Honeywell =
                    (AustrailiaPostProperties_Honeywell) value;
                OnPropertyChanged(nameof(AustrailiaPostProperty));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for the Aztecs
        /// </summary>
        public int AztecPostMaxLength
        {
            // Min/max length pairs are stored independently, and this setter does not compare them
            // with each other.
            get { return _setting.PointMobileDecoderSettings.Aztec.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Aztec.MaxLength = value;
                OnPropertyChanged(nameof(AztecPostMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for the Aztecs
        /// </summary>
        public int AztecPostMinLength
        {
            get { return _setting.PointMobileDecoderSettings.Aztec.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Aztec.MinLength = value;
                OnPropertyChanged(nameof(AztecPostMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for the ChinaPosts
        /// </summary>
        public int ChinaPostPostMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.ChinaPost.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.ChinaPost.MaxLength = value;
                OnPropertyChanged(nameof(ChinaPostPostMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for the ChinaPosts
        /// </summary>
        public int ChinaPostPostMinLength
        {
            get { return _setting.PointMobileDecoderSettings.ChinaPost.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.ChinaPost.MinLength = value;
                OnPropertyChanged(nameof(ChinaPostPostMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for the CodaBars
        /// </summary>
        public int CodaBarMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.MaxLength = value;
                OnPropertyChanged(nameof(CodaBarMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for the CodaBars
        /// </summary>
        public int CodaBarMinLength
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.MinLength = value;
                OnPropertyChanged(nameof(CodaBarMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the redundancy for the CodaBars
        /// </summary>
        public int CodabarRedundancy
        {
            // Redundancy is passed through as an int without any range check here.
            get { return _setting.PointMobileDecoderSettings.CodaBar.Redundancy; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.Redundancy = value;
                OnPropertyChanged(nameof(CodabarRedundancy));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include start and stop characters on the CodaBars codes
        /// </summary>
        public bool CodaBarIncludeStartStopCharacters
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.IncludeStartStopCharacters; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.IncludeStartStopCharacters = value;
                OnPropertyChanged(nameof(CodaBarIncludeStartStopCharacters));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include check characters on the CodaBars codes
        /// </summary>
        public bool CodaBarCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.CheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.CheckCharacter = value;
                OnPropertyChanged(nameof(CodaBarCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send check characters on the CodaBars codes
        /// </summary>
        public bool CodaBarSendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.SendCheckCharacter = value;
                OnPropertyChanged(nameof(CodaBarSendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include concatenate on the CodaBars codes
        /// </summary>
        public bool CodabarConcatenate
        {
            get { return _setting.PointMobileDecoderSettings.CodaBar.Concatenate; }
            set
            {
                _setting.PointMobileDecoderSettings.CodaBar.Concatenate = value;
                OnPropertyChanged(nameof(CodabarConcatenate));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for the CodablockF
        /// </summary>
        public int CodablockFMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.CodablockF.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CodablockF.MaxLength = value;
                OnPropertyChanged(nameof(CodablockFMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for the CodablockF
        /// </summary>
        public int CodablockFMinLength
        {
            get { return _setting.PointMobileDecoderSettings.CodablockF.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CodablockF.MinLength = value;
                OnPropertyChanged(nameof(CodablockFMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Code11
        /// </summary>
        public int Code11MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code11.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.MaxLength = value;
                OnPropertyChanged(nameof(Code11MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Code11
        /// </summary>
        public int Code11MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code11.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.MinLength = value;
                OnPropertyChanged(nameof(Code11MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include check characters on Code11
        /// </summary>
        public bool Code11CheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.Code11.CheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.Code11.CheckCharacter = value;
                OnPropertyChanged(nameof(Code11CheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Code39
        /// </summary>
        public int Code39MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code39.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.MaxLength = value;
                OnPropertyChanged(nameof(Code39MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Code39
        /// </summary>
        public int Code39MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code39.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.MinLength = value;
                OnPropertyChanged(nameof(Code39MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the redundancy for Code39
        /// </summary>
        public int Code39Redundancy
        {
            get { return _setting.PointMobileDecoderSettings.Code39.Redundancy; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.Redundancy = value;
                OnPropertyChanged(nameof(Code39Redundancy));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include the start/stop characters on Code39
        /// </summary>
        public bool Code39IncludeStartStopCharacters
        {
            get { return _setting.PointMobileDecoderSettings.Code39.IncludeStartStopCharacters; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.IncludeStartStopCharacters = value;
                OnPropertyChanged(nameof(Code39IncludeStartStopCharacters));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include the check character on Code39
        /// </summary>
        public bool Code39CheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.Code39.CheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.CheckCharacter = value;
                OnPropertyChanged(nameof(Code39CheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check character on Code39
        /// </summary>
        public bool Code39SendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.Code39.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.SendCheckCharacter = value;
                OnPropertyChanged(nameof(Code39SendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include full ASCII on Code39
        /// </summary>
        public bool Code39FullASCII
        {
            get { return _setting.PointMobileDecoderSettings.Code39.FullASCII; }
            set
            {
                _setting.PointMobileDecoderSettings.Code39.FullASCII = value;
                OnPropertyChanged(nameof(Code39FullASCII));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Code93
        /// </summary>
        public int Code93MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code93.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code93.MaxLength = value;
                OnPropertyChanged(nameof(Code93MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Code93
        /// </summary>
        public int Code93MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code93.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code93.MinLength = value;
                OnPropertyChanged(nameof(Code93MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Code128
        /// </summary>
        public int Code128MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Code128.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code128.MaxLength = value;
                OnPropertyChanged(nameof(Code128MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Code128
        /// </summary>
        public int Code128MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Code128.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Code128.MinLength = value;
                OnPropertyChanged(nameof(Code128MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the redundancy for Code128
        /// </summary>
        public int Code128Redundancy
        {
            get { return _setting.PointMobileDecoderSettings.Code128.Redundancy; }
            set
            {
                _setting.PointMobileDecoderSettings.Code128.Redundancy = value;
                OnPropertyChanged(nameof(Code128Redundancy));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for CompositeAB
        /// </summary>
        public int CompositeABMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.CompositeAB.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.MaxLength = value;
                OnPropertyChanged(nameof(CompositeABMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for CompositeAB
        /// </summary>
        public int CompositeABMinLength
        {
            get { return _setting.PointMobileDecoderSettings.CompositeAB.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.MinLength = value;
                OnPropertyChanged(nameof(CompositeABMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include UPCCompositeCodes on CompositeAB
        /// </summary>
        public bool CompositeABUPCCompositeCodes
        {
            get { return _setting.PointMobileDecoderSettings.CompositeAB.UPCCompositeCodes; }
            set
            {
                _setting.PointMobileDecoderSettings.CompositeAB.UPCCompositeCodes = value;
                OnPropertyChanged(nameof(CompositeABUPCCompositeCodes));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for DataMatrix
        /// </summary>
        public int DataMatrixMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.DataMatrix.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.DataMatrix.MaxLength = value;
                OnPropertyChanged(nameof(DataMatrixMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for DataMatrix
        /// </summary>
        public int DataMatrixMinLength
        {
            get { return _setting.PointMobileDecoderSettings.DataMatrix.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.DataMatrix.MinLength = value;
                OnPropertyChanged(nameof(DataMatrixMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Dotcode
        /// </summary>
        public int DotcodeMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Dotcode.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Dotcode.MaxLength = value;
                OnPropertyChanged(nameof(DotcodeMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Dotcode
        /// </summary>
        public int DotcodeMinLength
        {
            get { return _setting.PointMobileDecoderSettings.Dotcode.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Dotcode.MinLength = value;
                OnPropertyChanged(nameof(DotcodeMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check character on EAN13
        /// </summary>
        public bool EAN13SendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.EAN13.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN13.SendCheckCharacter = value;
                OnPropertyChanged(nameof(EAN13SendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether the addenda is required on EAN13
        /// </summary>
        public bool EAN13AddendaRequired
        {
            get { return _setting.PointMobileDecoderSettings.EAN13.AddendaRequired; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN13.AddendaRequired = value;
                OnPropertyChanged(nameof(EAN13AddendaRequired));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include the addenda separator on EAN13
        /// </summary>
        public bool EAN13IncludeAddendaSeparator
        {
            get { return _setting.PointMobileDecoderSettings.EAN13.IncludeAddendaSeparator; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN13.IncludeAddendaSeparator = value;
                OnPropertyChanged(nameof(EAN13IncludeAddendaSeparator));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 2 addenda barcode on EAN13
        /// </summary>
        public bool EAN13Digit2Addenda
        {
            get { return _setting.PointMobileDecoderSettings.EAN13.Digit2Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN13.Digit2Addenda = value;
                OnPropertyChanged(nameof(EAN13Digit2Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 5 addenda barcode on EAN13
        /// </summary>
        public bool EAN13Digit5Addenda
        {
            get { return _setting.PointMobileDecoderSettings.EAN13.Digit5Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN13.Digit5Addenda = value;
                OnPropertyChanged(nameof(EAN13Digit5Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check character on EAN8
        /// </summary>
        public bool EAN8SendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.EAN8.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN8.SendCheckCharacter = value;
                OnPropertyChanged(nameof(EAN8SendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether the addenda is required on EAN8
        /// </summary>
        public bool EAN8AddendaRequired
        {
            get { return _setting.PointMobileDecoderSettings.EAN8.AddendaRequired; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN8.AddendaRequired = value;
                OnPropertyChanged(nameof(EAN8AddendaRequired));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include the addenda separator on the EAN8 barcode
        /// </summary>
        public bool EAN8IncludeAddendaSeparator
        {
            get { return _setting.PointMobileDecoderSettings.EAN8.IncludeAddendaSeparator; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN8.IncludeAddendaSeparator = value;
                OnPropertyChanged(nameof(EAN8IncludeAddendaSeparator));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 2 addenda barcode on EAN8
        /// </summary>
        public bool EAN8Digit2Addenda
        {
            get { return _setting.PointMobileDecoderSettings.EAN8.Digit2Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN8.Digit2Addenda = value;
                OnPropertyChanged(nameof(EAN8Digit2Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 5 addenda barcode on EAN8
        /// </summary>
        public bool EAN8Digit5Addenda
        {
            get { return _setting.PointMobileDecoderSettings.EAN8.Digit5Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.EAN8.Digit5Addenda = value;
                OnPropertyChanged(nameof(EAN8Digit5Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for GS1128EAN128
        /// </summary>
        public int GS1128EAN128MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.GS1128EAN128.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.GS1128EAN128.MaxLength = value;
                OnPropertyChanged(nameof(GS1128EAN128MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for GS1128EAN128
        /// </summary>
        public int GS1128EAN128MinLength
        {
            get { return _setting.PointMobileDecoderSettings.GS1128EAN128.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.GS1128EAN128.MinLength = value;
                OnPropertyChanged(nameof(GS1128EAN128MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for HanXin
        /// </summary>
        public int HanXinMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.HanXin.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.HanXin.MaxLength = value;
                OnPropertyChanged(nameof(HanXinMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for HanXin
        /// </summary>
        public int HanXinMinLength
        {
            get { return _setting.PointMobileDecoderSettings.HanXin.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.HanXin.MinLength = value;
                OnPropertyChanged(nameof(HanXinMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Interleaved2of5
        /// </summary>
        public int Interleaved2of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.MaxLength = value;
                OnPropertyChanged(nameof(Interleaved2of5MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Interleaved2of5
        /// </summary>
        public int Interleaved2of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.MinLength = value;
                OnPropertyChanged(nameof(Interleaved2of5MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to check the check character on Interleaved2of5
        /// </summary>
        public bool Interleaved2of5CheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.CheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.CheckCharacter = value;
                OnPropertyChanged(nameof(Interleaved2of5CheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check character on Interleaved2of5
        /// </summary>
        public bool Interleaved2of5SendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.Interleaved2of5.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.Interleaved2of5.SendCheckCharacter = value;
                OnPropertyChanged(nameof(Interleaved2of5SendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Korean3of5
        /// </summary>
        public int Korean3of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Korean3of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Korean3of5.MaxLength = value;
                OnPropertyChanged(nameof(Korean3of5MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Korean3of5
        /// </summary>
        public int Korean3of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Korean3of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Korean3of5.MinLength = value;
                OnPropertyChanged(nameof(Korean3of5MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Matrix2of5
        /// </summary>
        public int Matrix2of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.MaxLength = value;
                OnPropertyChanged(nameof(Matrix2of5MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Matrix2of5
        /// </summary>
        public int Matrix2of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Matrix2of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Matrix2of5.MinLength = value;
                OnPropertyChanged(nameof(Matrix2of5MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Maxicode
        /// </summary>
        public int MaxicodeMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Maxicode.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Maxicode.MaxLength = value;
                OnPropertyChanged(nameof(MaxicodeMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Maxicode
        /// </summary>
        public int MaxicodeMinLength
        {
            get { return _setting.PointMobileDecoderSettings.Maxicode.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Maxicode.MinLength = value;
                OnPropertyChanged(nameof(MaxicodeMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for MicroPDF417
        /// </summary>
        public int MicroPDF417MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.MicroPDF417.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.MicroPDF417.MaxLength = value;
                OnPropertyChanged(nameof(MicroPDF417MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for MicroPDF417
        /// </summary>
        public int MicroPDF417MinLength
        {
            get { return _setting.PointMobileDecoderSettings.MicroPDF417.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.MicroPDF417.MinLength = value;
                OnPropertyChanged(nameof(MicroPDF417MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for MSI
        /// </summary>
        public int MSIMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.MSI.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.MaxLength = value;
                OnPropertyChanged(nameof(MSIMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for MSI
        /// </summary>
        public int MSIMinLength
        {
            get { return _setting.PointMobileDecoderSettings.MSI.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.MinLength = value;
                OnPropertyChanged(nameof(MSIMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check character on MSI
        /// </summary>
        public bool MSISendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.MSI.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.MSI.SendCheckCharacter = value;
                OnPropertyChanged(nameof(MSISendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets the OCR Template on the OCR
        /// </summary>
        public string OcrTemplate
        {
            // The OCR template string is stored verbatim. Null and empty values are passed through
            // unchanged.
            get { return _setting.PointMobileDecoderSettings.OCR.Template; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.Template = value;
                OnPropertyChanged(nameof(OcrTemplate));
            }
        }

        /// <summary>
        /// Gets and/or sets the OCR Inverse Type on the OCR
        /// </summary>
        public int OcrInverseType
        {
            // The int is cast to InverseTypes_Honeywell without validation, so the bound control
            // must only supply defined values.
            get { return (int)_setting.PointMobileDecoderSettings.OCR.InverseType; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.InverseType = (InverseTypes_Honeywell)value;
                OnPropertyChanged(nameof(OcrInverseType));
            }
        }

        /// <summary>
        /// Gets and/or sets the OCR Template Type on the OCR
        /// </summary>
        public int OCRTemplateType
        {
            // The int is cast to OCRTemplateTypes without validation, so the bound control must
            // only supply defined values.
            get { return (int)_setting.PointMobileDecoderSettings.OCR.TemplateType; }
            set
            {
                _setting.PointMobileDecoderSettings.OCR.TemplateType = (OCRTemplateTypes)value;
                OnPropertyChanged(nameof(OCRTemplateType));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for PDF417
        /// </summary>
        public int PDF417MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.PDF417.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.PDF417.MaxLength = value;
                OnPropertyChanged(nameof(PDF417MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for PDF417
        /// </summary>
        public int PDF417MinLength
        {
            get { return _setting.PointMobileDecoderSettings.PDF417.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.PDF417.MinLength = value;
                OnPropertyChanged(nameof(PDF417MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the redundancy for PDF417
        /// </summary>
        public int PDF417Redundancy
        {
            get { return _setting.PointMobileDecoderSettings.PDF417.Redundancy; }
            set
            {
                _setting.PointMobileDecoderSettings.PDF417.Redundancy = value;
                OnPropertyChanged(nameof(PDF417Redundancy));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for the QRCode
        /// </summary>
        public int QRCodeMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.QRCode.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.QRCode.MaxLength = value;
                OnPropertyChanged(nameof(QRCodeMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for the QRCode
        /// </summary>
        public int QRCodeMinLength
        {
            get { return _setting.PointMobileDecoderSettings.QRCode.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.QRCode.MinLength = value;
                OnPropertyChanged(nameof(QRCodeMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the redundancy for the QRCode
        /// </summary>
        public int QRCodeRedundancy
        {
            get { return _setting.PointMobileDecoderSettings.QRCode.Redundancy; }
            set
            {
                _setting.PointMobileDecoderSettings.QRCode.Redundancy = value;
                OnPropertyChanged(nameof(QRCodeRedundancy));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for ReducedSpaceSymbology
        /// </summary>
        public int ReducedSpaceSymbologyMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.MaxLength = value;
                OnPropertyChanged(nameof(ReducedSpaceSymbologyMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for ReducedSpaceSymbology
        /// </summary>
        public int ReducedSpaceSymbologyMinLength
        {
            get { return _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.MinLength = value;
                OnPropertyChanged(nameof(ReducedSpaceSymbologyMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable ReducedSpaceSymbology RSE symbologies
        /// </summary>
        public bool ReducedSpaceSymbologyRSESymbologyEnable
        {
            get { return _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.RSESymbologyEnable; }
            set
            {
                _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.RSESymbologyEnable = value;
                OnPropertyChanged(nameof(ReducedSpaceSymbologyRSESymbologyEnable));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable ReducedSpaceSymbology RSL symbologies
        /// </summary>
        public bool ReducedSpaceSymbologyRSLSymbologyEnable
        {
            get { return _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.RSLSymbologyEnable; }
            set
            {
                _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.RSLSymbologyEnable = value;
                OnPropertyChanged(nameof(ReducedSpaceSymbologyRSLSymbologyEnable));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable ReducedSpaceSymbology RSS symbologies
        /// </summary>
        public bool ReducedSpaceSymbologyRSSSymbologyEnable
        {
            get { return _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.RSSSymbologyEnable; }
            set
            {
                _setting.PointMobileDecoderSettings.ReducedSpaceSymbology.RSSSymbologyEnable = value;
                OnPropertyChanged(nameof(ReducedSpaceSymbologyRSSSymbologyEnable));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Straight2of5
        /// </summary>
        public int Straight2of5MaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Straight2of5.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Straight2of5.MaxLength = value;
                OnPropertyChanged(nameof(Straight2of5MaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Straight2of5
        /// </summary>
        public int Straight2of5MinLength
        {
            get { return _setting.PointMobileDecoderSettings.Straight2of5.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Straight2of5.MinLength = value;
                OnPropertyChanged(nameof(Straight2of5MinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Straight2of5IATA
        /// </summary>
        public int Straight2of5IATAMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Straight2of5IATA.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Straight2of5IATA.MaxLength = value;
                OnPropertyChanged(nameof(Straight2of5IATAMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Straight2of5IATA
        /// </summary>
        public int Straight2of5IATAMinLength
        {
            get { return _setting.PointMobileDecoderSettings.Straight2of5IATA.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Straight2of5IATA.MinLength = value;
                OnPropertyChanged(nameof(Straight2of5IATAMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the max length for Telepen
        /// </summary>
        public int TelepenMaxLength
        {
            get { return _setting.PointMobileDecoderSettings.Telepen.MaxLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Telepen.MaxLength = value;
                OnPropertyChanged(nameof(TelepenMaxLength));
            }
        }

        /// <summary>
        /// Gets and/or sets the min length for Telepen
        /// </summary>
        public int TelepenMinLength
        {
            get { return _setting.PointMobileDecoderSettings.Telepen.MinLength; }
            set
            {
                _setting.PointMobileDecoderSettings.Telepen.MinLength = value;
                OnPropertyChanged(nameof(TelepenMinLength));
            }
        }

        /// <summary>
        /// Gets and/or sets TelpenOldStyleMode value
        /// </summary>
        public bool TelepenOldStyleMode
        {
            get { return _setting.PointMobileDecoderSettings.Telepen.TelepenOldStyleMode; }
            set
            {
                _setting.PointMobileDecoderSettings.Telepen.TelepenOldStyleMode = value;
                OnPropertyChanged(nameof(TelepenOldStyleMode));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check digit on UPCA
        /// </summary>
        public bool UPCASendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.SendCheckCharacter = value;
                OnPropertyChanged(nameof(UPCASendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether the addenda is required on UPCA
        /// </summary>
        public bool UPCAAddendaRequired
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.AddendaRequired; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.AddendaRequired = value;
                OnPropertyChanged(nameof(UPCAAddendaRequired));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include the addenda separator on UPCA
        /// </summary>
        public bool UPCAIncludeAddendaSeparator
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.IncludeAddendaSeparator; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.IncludeAddendaSeparator = value;
                OnPropertyChanged(nameof(UPCAIncludeAddendaSeparator));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 2 addenda barcode on UPCA
        /// </summary>
        public bool UPCADigit2Addenda
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.Digit2Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.Digit2Addenda = value;
                OnPropertyChanged(nameof(UPCADigit2Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 5 addenda barcode on UPCA
        /// </summary>
        public bool UPCADigit5Addenda
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.Digit5Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.Digit5Addenda = value;
                OnPropertyChanged(nameof(UPCADigit5Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the numbering system for UPCA
        /// </summary>
        public bool UPCASendNumSys
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.SendNumSys; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.SendNumSys = value;
                OnPropertyChanged(nameof(UPCASendNumSys));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to convert UPCA to EAN13
        /// </summary>
        public bool UPCAConvertUPCAToEAN13
        {
            get { return _setting.PointMobileDecoderSettings.UPCA.ConvertUPCAToEAN13; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCA.ConvertUPCAToEAN13 = value;
                OnPropertyChanged(nameof(UPCAConvertUPCAToEAN13));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check digit on UPCE
        /// </summary>
        public bool UPCESendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.SendCheckCharacter = value;
                OnPropertyChanged(nameof(UPCESendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to extend UPCE
        /// </summary>
        public bool UPCEExtendUPCE
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.ExtendedUPCE; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.ExtendedUPCE = value;
                OnPropertyChanged(nameof(UPCEExtendUPCE));
            }
        }

        /// <summary>
        /// Gets and/or sets whether the addenda is required on UPCE
        /// </summary>
        public bool UPCEAddendaRequired
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.AddendaRequired; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.AddendaRequired = value;
                OnPropertyChanged(nameof(UPCEAddendaRequired));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include the addenda separator on UPCE
        /// </summary>
        public bool UPCEIncludeAddendaSeparator
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.IncludeAddendaSeparator; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.IncludeAddendaSeparator = value;
                OnPropertyChanged(nameof(UPCEIncludeAddendaSeparator));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 2 addenda barcode on UPCE
        /// </summary>
        public bool UPCEDigit2Addenda
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.Digit2Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.Digit2Addenda = value;
                OnPropertyChanged(nameof(UPCEDigit2Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to include digit 5 addenda barcode on UPCE
        /// </summary>
        public bool UPCEDigit5Addenda
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.Digit5Addenda; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.Digit5Addenda = value;
                OnPropertyChanged(nameof(UPCEDigit5Addenda));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the numbering system for UPCE
        /// </summary>
        public bool UPCESendNumSys
        {
            get { return _setting.PointMobileDecoderSettings.UPCE.SendNumSys; }
            set
            {
                _setting.PointMobileDecoderSettings.UPCE.SendNumSys = value;
                OnPropertyChanged(nameof(UPCESendNumSys));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check digit on USPlanet
        /// </summary>
        public bool USPlanetSendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.USPlanet.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.USPlanet.SendCheckCharacter = value;
                OnPropertyChanged(nameof(USPlanetSendCheckCharacter));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to send the check digit on USPostnet
        /// </summary>
        public bool USPostnetSendCheckCharacter
        {
            get { return _setting.PointMobileDecoderSettings.USPostnet.SendCheckCharacter; }
            set
            {
                _setting.PointMobileDecoderSettings.USPostnet.SendCheckCharacter = value;
                OnPropertyChanged(nameof(USPostnetSendCheckCharacter));
            }
        }




        #endregion
        #region ScanOptions

        /// <summary>
        /// Gets and/or sets whether to enable encoding for the center window or not
        /// </summary>
        public bool EnableCenterWindow
        {
            get { return _setting.PointMobileScanOptions.EnableCenterWindow; }
            set
            {
                _setting.PointMobileScanOptions.EnableCenterWindow = value;
                OnPropertyChanged(nameof(EnableCenterWindow));
            }
        }

        /// <summary>
        /// Gets and/or sets the tolerance in percentage for the EnableCenterWindow
        /// </summary>
        public int CenterWindowTolerance
        {
            // The stored value is the percentage itself, one of CenterWindowToleranceValues, and
            // not an index into that list.
            get => _setting.PointMobileScanOptions.CenterWindowTolerance;
            set
            {
                _setting.PointMobileScanOptions.CenterWindowTolerance = value;
                OnPropertyChanged(nameof(CenterWindowTolerance));
            }
        }

        /// <summary>
        /// Gets and/or sets the decode mode
        /// </summary>
        public int DecodeMode
        {
            // The int is cast to DecodeModes without validation, so the bound control must only
            // supply defined values.
            get { return (int)_setting.PointMobileScanOptions.DecodeMode; }
            set
            {
                _setting.PointMobileScanOptions.DecodeMode = (DecodeModes)value;
                OnPropertyChanged(nameof(DecodeMode));
            }
        }

        /// <summary>
        /// Gets and/or sets the delay before decoding
        /// </summary>
        public int DelayBeforeDecoding
        {
            // The value is the millisecond key from DelayBeforeDecodingValues, for example 500 for
            // "0.5 seconds".
            get { return _setting.PointMobileScanOptions.DelayBeforeDecoding; }
            set
            {
                _setting.PointMobileScanOptions.DelayBeforeDecoding = value;
                OnPropertyChanged(nameof(DelayBeforeDecoding));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to use powersave mode or not
        /// </summary>
        public bool PowerSaveMode
        {
            get { return _setting.PointMobileScanOptions.PowerSaveMode; }
            set
            {
                _setting.PointMobileScanOptions.PowerSaveMode = value;
                OnPropertyChanged(nameof(PowerSaveMode));
            }
        }

        /// <summary>
        /// Gets and/or sets the powersave timeout
        /// </summary>
        public int PowerSaveTimeout
        {
            get { return _setting.PointMobileScanOptions.PowerSaveTimeout; }
            set
            {
                _setting.PointMobileScanOptions.PowerSaveTimeout = value;
                OnPropertyChanged(nameof(PowerSaveTimeout));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable the aimer
        /// </summary>
        public bool EnableAimer
        {
            get { return _setting.PointMobileScanOptions.EnableAimer; }
            set
            {
                _setting.PointMobileScanOptions.EnableAimer = value;
                OnPropertyChanged(nameof(EnableAimer));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable illumination
        /// </summary>
        public bool EnableIllumination
        {
            get { return _setting.PointMobileScanOptions.EnableIllumination; }
            set
            {
                _setting.PointMobileScanOptions.EnableIllumination = value;
                OnPropertyChanged(nameof(EnableIllumination));
            }
        }

        /// <summary>
        /// Gets and/or sets the inverese 1D mode
        /// </summary>
        public int Inverse1DMode
        {
            // The int is cast to Inverse1DModes without validation, so the bound control must only
            // supply defined values.
            get { return (int)_setting.PointMobileScanOptions.Inverse1DMode; }
            set
            {
                _setting.PointMobileScanOptions.Inverse1DMode = (Inverse1DModes)value;
                OnPropertyChanged(nameof(Inverse1DMode));
            }
        }
        #endregion

        #region DataFormatting

        /// <summary>
        /// Gets and/or sets whether DataFormatting is enabled or not
        /// </summary>
        public bool Enable
        {
            get { return _setting.PointMobileDataFormatting.Enable; }
            set
            {
                // This property is named Enable, with no prefix. It only switches the data
                // formatting section and has no connection to the symbology Enable* flags.
                _setting.PointMobileDataFormatting.Enable = value;
                OnPropertyChanged(nameof(Enable));
            }
        }

        /// <summary>
        /// Gets and/or sets the group separator
        /// </summary>
        public string GroupSeparator
        {
            // Returns the enum member name, such as "GS", which must match an entry in
            // GroupSeparators for the ComboBox to show the selection.
            get { return _setting.PointMobileDataFormatting.GroupSeparator.ToString(); }
            set
            {
                // The list index becomes the enum value, for example "GS" at index 28 is stored as
                // (GroupSeparator)28. If a string is not in the list, IndexOf returns -1 and -1 is
                // what gets cast.
                _setting.PointMobileDataFormatting.GroupSeparator = (GroupSeparator) GroupSeparators.IndexOf(value);
                OnPropertyChanged(nameof(GroupSeparator));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to transmit barcode ids or not
        /// </summary>
        public bool TransmitBarcodeId
        {
            get { return _setting.PointMobileDataFormatting.TransmitBarcodeId; }
            set
            {
                _setting.PointMobileDataFormatting.TransmitBarcodeId = value;
                OnPropertyChanged(nameof(TransmitBarcodeId));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to transmit AIM ids or not
        /// </summary>
        public bool TransmitAimId
        {
            get { return _setting.PointMobileDataFormatting.TransmitAimId; }
            set
            {
                _setting.PointMobileDataFormatting.TransmitAimId = value;
                OnPropertyChanged(nameof(TransmitAimId));
            }
        }

        /// <summary>
        /// Gets and/or sets the charset
        /// </summary>
        public string Charset
        {
            get { return _setting.PointMobileDataFormatting.Charset; }
            set
            {
                // The charset name is stored exactly as chosen from CharacterSets.
                _setting.PointMobileDataFormatting.Charset = value;
                OnPropertyChanged(nameof(Charset));
            }
        }
        #endregion
        #region BasicSettings
        /// <summary>
        /// Gets and/or sets the trigger timeout
        /// </summary>
        public int TriggerTimeout
        {
            // Converts stored seconds (1 to 10) to a zero-based index into TriggerTimeouts. A
            // stored 3 is shown as index 2, which is "3 seconds".
            get => _setting.PointMobileBasic.TriggerTimeout - 1;
            set
            {
                // Reverses the getter's offset. Index 0 stores 1 second and index 9 stores 10
                // seconds. Dropping the +1 would shift every saved timeout down by a second.
                _setting.PointMobileBasic.TriggerTimeout = value + 1;
                OnPropertyChanged(nameof(TriggerTimeout));
            }
        }

        /// <summary>
        /// Gets and/or sets the trigger mode
        /// </summary>
        public int TriggerMode
        {
            get { return (int)_setting.PointMobileBasic.TriggerMode; }
            set
            {
                // The int is cast to TriggerModes without validation, so the bound control must
                // only supply defined values.
                _setting.PointMobileBasic.TriggerMode = (TriggerModes)value;
                OnPropertyChanged(nameof(TriggerMode));
            }
        }

        /// <summary>
        /// Gets and/or sets the auto scan seconds interval
        /// </summary>
        public string AutoScanInterval
        {
            get { return _setting.PointMobileBasic.AutoScanInterval; }
            set
            {
                // The label string from AutoScanIntervals is stored as is, for example "1.25
                // seconds".
                _setting.PointMobileBasic.AutoScanInterval = value;
                OnPropertyChanged(nameof(AutoScanInterval));
            }
        }

        /// <summary>
        /// Gets and/or sets the terminator characters
        /// </summary>
        public int Terminator
        {
            get { return (int)_setting.PointMobileBasic.Terminator; }
            set
            {
                // The int comes from a TerminatorKeyValues key, for example 3 for "Tab", and is
                // cast to Terminators.
                _setting.PointMobileBasic.Terminator = (Terminators)value;
                OnPropertyChanged(nameof(Terminator));
            }
        }
        #endregion
        #region Notifications

        /// <summary>
        /// Gets and/or sets whether to enable the LED or not
        /// </summary>
        public bool EnableLed
        {
            get { return _setting.PointMobileNotifications.EnableLed; }
            set
            {
                _setting.PointMobileNotifications.EnableLed = value;
                OnPropertyChanged(nameof(EnableLed));
            }
        }

        /// <summary>
        /// Gets and/or sets whether to enable the vibrator or not
        /// </summary>
        public bool EnableVibrator
        {
            get { return _setting.PointMobileNotifications.EnableVibrator; }
            set
            {
                _setting.PointMobileNotifications.EnableVibrator = value;
                OnPropertyChanged(nameof(EnableVibrator));
            }
        }

        /// <summary>
        /// Gets and/or sets how fast the vibrator pulses on a fail event
        /// </summary>
        public string VibratorFailInterval
        {
            get { return _setting.PointMobileNotifications.VibratorFailInterval; }
            set
            {
                // The label from VibratorIntervals is stored as is, for example "0.6 seconds".
                _setting.PointMobileNotifications.VibratorFailInterval = value;
                OnPropertyChanged(nameof(VibratorFailInterval));
            }
        }

        /// <summary>
        /// Gets and/or sets how fast the vibrator pulses on a success event
        /// </summary>
        public string VibratorSuccessInterval
        {
            get { return _setting.PointMobileNotifications.VibratorSuccessInterval; }
            set
            {
                // The label from VibratorIntervals is stored as is. It is independent of the fail
                // interval.
                _setting.PointMobileNotifications.VibratorSuccessInterval = value;
                OnPropertyChanged(nameof(VibratorSuccessInterval));
            }
        }
        #endregion
        #endregion
    }
}
