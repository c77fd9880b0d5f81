/*
 * Exposes one CasioScannerSettings object as flat properties: each property reads or writes a
 * field on one of its sub-objects (CasioBarcode, CasioDecoderSettings, CasioScanOptions,
 * CasioWedge, CasioBasic, CasioNotifications) and then passes its own name to OnPropertyChanged,
 * so the view model keeps no copy of any value. Fixed string lists hold option text, and several
 * int properties convert between a zero-based position and the stored value, either by adding an
 * offset or by casting to an enum. Nine postal symbology toggles are kept mutually exclusive:
 * switching one on from outside goes through UpdatePostalCodes, which clears the nine and sets
 * only the chosen one, while _clickedPostalCode stops the setters from calling back into it.
 * DisableAllBarcodeCommand switches every symbology toggle off through those same setters.
 */
using System;
using System.Windows.Input;
using Cyvivia.Classes;
using Symbology_Shared.Casio;
using System.Collections.Generic;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// OnPropertyChanged comes from ViewModelBase. Every setter below calls it after writing
    /// through to _setting. The two read-only properties MultiStepOrPackage and IsPackageScan rely
    /// on TriggerMode's setter to call it for them.
    /// </summary>
    class CasioScannerProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only in the constructor and never reassigned in this class. Every getter reads
        /// it directly, so a change another holder of the same object makes to it shows on the next
        /// get. Every setter writes into it at once rather than buffering.
        /// </summary>
        CasioScannerSettings _setting;

        /// <summary>
        /// Built in the constructor. It has a public setter, so other code can replace the command
        /// after construction.
        /// </summary>
        public ICommand DisableAllBarcodeCommand { get; set; }

        #region LIST DATA

        /// <summary>
        /// Eleven entries where position i holds the text of i, so a position and the number it
        /// shows are equal; for example, position 4 is "4". DetectionAreaSize stores its int with
        /// no offset, which keeps the two in step.
        /// </summary>
        public List<string> DetectionAreaSizes { get; } = new List<string>
        {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
        };

        /// <summary>
        /// Thirty-one control-character names with no "None" entry. GroupSeparator's setter turns a
        /// name into an enum value by its position here, so "SOH" gives 0 and "STX" gives 1.
        /// Reordering, inserting or removing an entry changes the enum value that every later name
        /// maps to.
        /// </summary>
        public List<string> GroupSeparators { get; } = new List<string>
        {
            "SOH",  "STX",  "EXT",  "EOT",
            "ENQ",  "ACK",  "BEL",  "BS",
            "HT",   "LF",   "VT",   "FF",
            "CR",   "SO",   "SI",   "DLE",
            "DC1",  "DC2",  "DC3",  "DC4",
            "NAK",  "SYN",  "ETB",  "CAN",
            "EM",   "SUB",  "ESC",  "FS",
            "GS",   "RS",   "US",
        };

        /// <summary>
        /// Character set names. Charset stores any string it is given, so this list does not limit
        /// what ends up in the settings.
        /// </summary>
        public List<string> CharacterSets { get; } = new List<string>
        {
            "UTF-8",
            "UTF-16",
            "UTF-16BE",
            "UTF-16LE",
            "US-ASCII",
            "ISO-8859-1",
            "EUC-KR",
            "Shift-JIS",
            "windows-1250",
            "windows-1251",
            "windows-1252",
            "windows-1253",
            "windows-1254",
            "windows-1257",
        };

        /// <summary>
        /// Forty entries in steps of a quarter second. Position i stands for 0.25 × (i + 1)
        /// seconds, so position 0 is 0.25 seconds, position 7 is 2 seconds and position 39 is 10
        /// seconds.
        /// </summary>
        public List<string> AutoScanIntervals { get; } = new List<string>
        {
            "0.25 seconds",
            "0.5 seconds",
            "0.75 seconds",
            "1 second",
            "1.25 seconds",
            "1.5 seconds",
            "1.75 seconds",
            "2 seconds",
            "2.25 seconds",
            "2.5 seconds",
            "2.75 seconds",
            "3 seconds",
            "3.25 seconds",
            "3.5 seconds",
            "3.75 seconds",
            "4 seconds",
            "4.25 seconds",
            "4.5 seconds",
            "4.75 seconds",
            "5 seconds",
            "5.25 seconds",
            "5.5 seconds",
            "5.75 seconds",
            "6 seconds",
            "6.25 seconds",
            "6.5 seconds",
            "6.75 seconds",
            "7 seconds",
            "7.25 seconds",
            "7.5 seconds",
            "7.75 seconds",
            "8 seconds",
            "8.25 seconds",
            "8.5 seconds",
            "8.75 seconds",
            "9 seconds",
            "9.25 seconds",
            "9.5 seconds",
            "9.75 seconds",
            "10 seconds",
        };

        /// <summary>
        /// Ten entries where position i is i + 1 seconds. TriggerTimeout adds one on set and
        /// subtracts one on get, so position 2 ("3 seconds") is stored as 3 and a stored 10 reads
        /// back as position 9.
        /// </summary>
        public List<string> TriggerTimeouts { get; } = new List<string>
        {
            "1 second",
            "2 seconds",
            "3 seconds",
            "4 seconds",
            "5 seconds",
            "6 seconds",
            "7 seconds",
            "8 seconds",
            "9 seconds",
            "10 seconds",
        };

        /// <summary>
        /// Thirty-two entries: "None" at position 0, then the same names as GroupSeparators shifted
        /// up by one. "SOH" is therefore position 1 here but position 0 there. PackageScanDelimeter
        /// stores its int with no offset.
        /// </summary>
        public List<string> Delimiters { get; } = new List<string>
        {
            "None",
            "SOH",  "STX",  "EXT",  "EOT",  "ENQ",  "ACK",
            "BEL",  "BS",   "HT",   "LF",   "VT",   "FF",   "CR",   "SO",
            "SI",   "DLE",  "DC1",  "DC2",  "DC3",  "DC4",  "NAK",
            "SYN",  "ETB",  "CAN",  "EM",   "SUB",  "ESC",  "FS",
            "GS",   "RS",   "US",
        };

        /// <summary>
        /// Eleven entries in steps of 0.3 seconds, where position i stands for 0.3 × i seconds; for
        /// example, position 5 is 1.5 seconds. The vibrator interval properties store strings as
        /// given, not positions.
        /// </summary>
        public List<string> VibratorIntervals { get; } = new List<string>
        {
            "0 seconds",
            "0.3 seconds",
            "0.6 seconds",
            "0.9 seconds",
            "1.2 seconds",
            "1.5 seconds",
            "1.8 seconds",
            "2.1 seconds",
            "2.4 seconds",
            "2.7 seconds",
            "3 seconds",
        };

        #endregion

        /// <summary>
        /// Takes the settings object that every property reads and writes. A null argument throws
        /// before anything is stored, because every getter and setter dereferences _setting without
        /// a check of its own.
        /// </summary>
        public CasioScannerProfileViewModel(CasioScannerSettings setting)
        {
            if (setting == null)
                throw new ArgumentNullException();

            _setting = setting;

            // The command's parameter is discarded, so any parameter passed to the command has no
            // effect on what DisableAllBarcode does.
            DisableAllBarcodeCommand = new RelayCommand(dummy => DisableAllBarcode());
        }

        /// <summary>
        /// Sets each of the fifty-one symbology toggles in the Code Types region to false through
        /// its property, so each one also passes its name to OnPropertyChanged. Writing false to a
        /// postal toggle takes the else branch of its setter and never enters UpdatePostalCodes.
        /// Decoder options such as RseEnabled and scan options such as EnableAimer are left
        /// unchanged.
        /// </summary>
        void DisableAllBarcode()
        {
            EnableAustraliaPostal = false;
            EnableAztec = false;
            EnableBooklandEAN = false;
            EnableBritishPost = false;
            EnableCanadianPost = false;
            EnableChinaPost = false;
            EnableChinese2of5 = false;
            EnableCodabar = false;
            EnableCodablockF = false;
            EnableCode11 = false;
            EnableCode32Pharmaceutical = false;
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
            EnableHanXin = false;
            EnableISBT128 = false;
            EnableInterleaved2of5 = false;
            EnableJapanPostal = false;
            EnableKorean3of5 = false;
            EnableMatrix2of5 = false;
            EnableMaxicode = false;
            EnableMicroPDF = false;
            EnableMicroQR = false;
            EnableMSI = false;
            EnableNetherlandsKixCode = false;
            EnablePDF = false;
            EnableQRCode = false;
            EnableReducedSpace = false;
            EnableStraight2of5 = false;
            EnableStraight2of5Iata = false;
            EnableTelepen = false;
            EnableTlcCode39 = false;
            EnableTrioptic39 = false;
            EnableUCCCoupon = false;
            EnableUKPostal = false;
            EnableUPCA = false;
            EnableUPCE = false;
            EnableUPCE1 = false;
            EnableUpuFicsPostal = false;
            EnableUSPlanet = false;
            EnableUSPS4CB = false;
            EnableUSPostnet = false;
        }

        /// <summary>
        /// Keeps the nine postal toggles mutually exclusive. It clears all nine and then sets only
        /// the one named by propName. For example, setting EnableJapanPostal to true from outside
        /// arrives here with "EnableJapanPostal": the nine are written false, then Japan is written
        /// true, and each inner setter passes its own name to OnPropertyChanged. EnableUKPostal and
        /// EnableChinaPost are not part of this group.
        /// </summary>
        void UpdatePostalCodes(string propName)
        {
            // This must come before the assignments below. With the flag still false, the true
            // assignment in the switch would call this method again, and that call would do the
            // same without end.
            _clickedPostalCode = true;
            // Every one of the nine is cleared, including the one about to be set. The chosen
            // toggle therefore ends up as the only true one, whichever toggle was on before.
            EnableAustraliaPostal = false;
            EnableBritishPost = false;
            EnableCanadianPost = false;
            EnableUSPS4CB = false;
            EnableJapanPostal = false;
            EnableNetherlandsKixCode = false;
            EnableUSPlanet = false;
            EnableUpuFicsPostal = false;
            EnableUSPostnet = false;

            // The case strings must equal the property names exactly. A propName that matches no
            // case leaves all nine postal toggles false.
            switch (propName)
            {
                case "EnableAustraliaPostal":
                    EnableAustraliaPostal = true;
                    break;
                case "EnableBritishPost":
                    EnableBritishPost = true;
                    break;
                case "EnableCanadianPost":
                    EnableCanadianPost = true;
                    break;
                case "EnableUSPS4CB":
                    EnableUSPS4CB = true;
                    break;
                case "EnableJapanPostal":
                    EnableJapanPostal = true;
                    break;
                case "EnableNetherlandsKixCode":
                    EnableNetherlandsKixCode = true;
                    break;
                case "EnableUSPlanet":
                    EnableUSPlanet = true;
                    break;
                case "EnableUpuFicsPostal":
                    EnableUpuFicsPostal = true;
                    break;
                case "EnableUSPostnet":
                    EnableUSPostnet = true;
                    break;
            }
            // The flag is lowered again so that a later true written from outside to any postal
            // toggle goes back through this method.
            _clickedPostalCode = false;
        }

        // True while UpdatePostalCodes runs, so the postal setters it calls only store their value.
        bool _clickedPostalCode;

        #region Code Types

        /// <summary>
        /// First of the nine postal toggles. All nine share this setter shape, which sends a true
        /// written from outside into UpdatePostalCodes instead of storing it.
        /// </summary>
        public bool EnableAustraliaPostal
        {
            get { return _setting.CasioBarcode.EnableAustraliaPostal; }
            set
            {
                // Only a true written while _clickedPostalCode is false is redirected. A false, or
                // any value written during UpdatePostalCodes, is stored as is. Switching a postal
                // toggle off therefore leaves the other eight untouched, and all nine can be off
                // at once.
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableAustraliaPostal");
                else
                    _setting.CasioBarcode.EnableAustraliaPostal = value;

                // Reached on both branches. After a redirect, the name is passed here once more on
                // top of the calls made by the inner setters inside UpdatePostalCodes.
                OnPropertyChanged("EnableAustraliaPostal");
            }
        }

        /// <summary>
        /// A plain pass-through toggle: it reads and writes the field of the same name on
        /// _setting.CasioBarcode and passes its name to OnPropertyChanged. Every non-postal
        /// symbology toggle below has this shape, and none of them changes any other toggle.
        /// </summary>
        public bool EnableAztec
        {
            get { return _setting.CasioBarcode.EnableAztec; }
            set
            {
                _setting.CasioBarcode.EnableAztec = value;
                OnPropertyChanged("EnableAztec");
            }
        }

        public bool EnableBooklandEAN
        {
            get { return _setting.CasioBarcode.EnableBooklandEAN; }
            set
            {
                _setting.CasioBarcode.EnableBooklandEAN = value;
                OnPropertyChanged("EnableBooklandEAN");
            }
        }

        /// <summary>
        /// Postal toggle. Setting it true from outside runs UpdatePostalCodes("EnableBritishPost"),
        /// which writes false to the other eight postal toggles.
        /// </summary>
        public bool EnableBritishPost
        {
            get { return _setting.CasioBarcode.EnableBritishPost; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableBritishPost");
                else
                    _setting.CasioBarcode.EnableBritishPost = value;

                OnPropertyChanged("EnableBritishPost");
            }
        }

        /// <summary>
        /// Postal toggle. Setting it true from outside switches the other eight off through
        /// UpdatePostalCodes; setting it false stores false and changes nothing else.
        /// </summary>
        public bool EnableCanadianPost
        {
            get { return _setting.CasioBarcode.EnableCanadianPost; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableCanadianPost");
                else
                    _setting.CasioBarcode.EnableCanadianPost = value;

                OnPropertyChanged("EnableCanadianPost");
            }
        }

        /// <summary>
        /// This is a plain pass-through that UpdatePostalCodes neither clears nor sets, so it can
        /// be on together with any postal toggle.
        /// </summary>
        public bool EnableChinaPost
        {
            get { return _setting.CasioBarcode.EnableChinaPost; }
            set
            {
                _setting.CasioBarcode.EnableChinaPost = value;
                OnPropertyChanged("EnableChinaPost");
            }
        }

        public bool EnableChinese2of5
        {
            get { return _setting.CasioBarcode.EnableChinese2of5; }
            set
            {
                _setting.CasioBarcode.EnableChinese2of5 = value;
                OnPropertyChanged("EnableChinese2of5");
            }
        }

        public bool EnableCodabar
        {
            get { return _setting.CasioBarcode.EnableCodabar; }
            set
            {
                _setting.CasioBarcode.EnableCodabar = value;
                OnPropertyChanged("EnableCodabar");
            }
        }

        public bool EnableCodablockF
        {
            get { return _setting.CasioBarcode.EnableCodablockF; }
            set
            {
                _setting.CasioBarcode.EnableCodablockF = value;
                OnPropertyChanged("EnableCodablockF");
            }
        }

        public bool EnableCode11
        {
            get { return _setting.CasioBarcode.EnableCode11; }
            set
            {
                _setting.CasioBarcode.EnableCode11 = value;
                OnPropertyChanged("EnableCode11");
            }
        }

        /// <summary>
        /// Another plain pass-through, with no link to Code39 or the other Code 39 variants such as
        /// EnableTlcCode39 and EnableTrioptic39.
        /// </summary>
        public bool EnableCode32Pharmaceutical
        {
            get { return _setting.CasioBarcode.EnableCode32Pharmaceutical; }
            set
            {
                _setting.CasioBarcode.EnableCode32Pharmaceutical = value;
                OnPropertyChanged("EnableCode32Pharmaceutical");
            }
        }

        public bool EnableCode128
        {
            get { return _setting.CasioBarcode.EnableCode128; }
            set
            {
                _setting.CasioBarcode.EnableCode128 = value;
                OnPropertyChanged("EnableCode128");
            }
        }

        public bool EnableCode39
        {
            get { return _setting.CasioBarcode.EnableCode39; }
            set
            {
                _setting.CasioBarcode.EnableCode39 = value;
                OnPropertyChanged("EnableCode39");
            }
        }

        public bool EnableCode93
        {
            get { return _setting.CasioBarcode.EnableCode93; }
            set
            {
                _setting.CasioBarcode.EnableCode93 = value;
                OnPropertyChanged("EnableCode93");
            }
        }

        public bool EnableCompositeAB
        {
            get { return _setting.CasioBarcode.EnableCompositeAB; }
            set
            {
                _setting.CasioBarcode.EnableCompositeAB = value;
                OnPropertyChanged("EnableCompositeAB");
            }
        }

        public bool EnableDataMatrix
        {
            get { return _setting.CasioBarcode.EnableDataMatrix; }
            set
            {
                _setting.CasioBarcode.EnableDataMatrix = value;
                OnPropertyChanged("EnableDataMatrix");
            }
        }

        public bool EnableDiscrete2of5
        {
            get { return _setting.CasioBarcode.EnableDiscrete2of5; }
            set
            {
                _setting.CasioBarcode.EnableDiscrete2of5 = value;
                OnPropertyChanged("EnableDiscrete2of5");
            }
        }

        public bool EnableEAN13
        {
            get { return _setting.CasioBarcode.EnableEAN13; }
            set
            {
                _setting.CasioBarcode.EnableEAN13 = value;
                OnPropertyChanged("EnableEAN13");
            }
        }

        public bool EnableEAN8
        {
            get { return _setting.CasioBarcode.EnableEAN8; }
            set
            {
                _setting.CasioBarcode.EnableEAN8 = value;
                OnPropertyChanged("EnableEAN8");
            }
        }

        /// <summary>
        /// Stored on CasioBarcode, separately from the GS1128 length limits, which live on
        /// CasioDecoderSettings.GS1128 further down.
        /// </summary>
        public bool EnableGS1128EAN128
        {
            get { return _setting.CasioBarcode.EnableGS1128EAN128; }
            set
            {
                _setting.CasioBarcode.EnableGS1128EAN128 = value;
                OnPropertyChanged("EnableGS1128EAN128");
            }
        }

        public bool EnableGS1Databar14
        {
            get { return _setting.CasioBarcode.EnableGS1Databar14; }
            set
            {
                _setting.CasioBarcode.EnableGS1Databar14 = value;
                OnPropertyChanged("EnableGS1Databar14");
            }
        }

        public bool EnableGS1DatabarExpanded
        {
            get { return _setting.CasioBarcode.EnableGS1DatabarExpanded; }
            set
            {
                _setting.CasioBarcode.EnableGS1DatabarExpanded = value;
                OnPropertyChanged("EnableGS1DatabarExpanded");
            }
        }

        public bool EnableGS1DatabarLimited
        {
            get { return _setting.CasioBarcode.EnableGS1DatabarLimited; }
            set
            {
                _setting.CasioBarcode.EnableGS1DatabarLimited = value;
                OnPropertyChanged("EnableGS1DatabarLimited");
            }
        }

        /// <summary>
        /// The model field is spelled EnableHANXIN while this property is EnableHanXin. The literal
        /// passed to OnPropertyChanged follows this property's spelling, not the model's.
        /// </summary>
        public bool EnableHanXin
        {
            get { return _setting.CasioBarcode.EnableHANXIN; }
            set
            {
                _setting.CasioBarcode.EnableHANXIN = value;
                OnPropertyChanged("EnableHanXin");
            }
        }

        public bool EnableISBT128
        {
            get { return _setting.CasioBarcode.EnableISBT128; }
            set
            {
                _setting.CasioBarcode.EnableISBT128 = value;
                OnPropertyChanged("EnableISBT128");
            }
        }

        public bool EnableInterleaved2of5
        {
            get { return _setting.CasioBarcode.EnableInterleaved2of5; }
            set
            {
                _setting.CasioBarcode.EnableInterleaved2of5 = value;
                OnPropertyChanged("EnableInterleaved2of5");
            }
        }

        /// <summary>
        /// Postal toggle. Setting it true from outside redirects to
        /// UpdatePostalCodes("EnableJapanPostal"), so the other eight postal flags are written
        /// false first.
        /// </summary>
        public bool EnableJapanPostal
        {
            get { return _setting.CasioBarcode.EnableJapanPostal; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableJapanPostal");
                else
                    _setting.CasioBarcode.EnableJapanPostal = value;

                OnPropertyChanged("EnableJapanPostal");
            }
        }

        public bool EnableKorean3of5
        {
            get { return _setting.CasioBarcode.EnableKorean3of5; }
            set
            {
                _setting.CasioBarcode.EnableKorean3of5 = value;
                OnPropertyChanged("EnableKorean3of5");
            }
        }

        public bool EnableMatrix2of5
        {
            get { return _setting.CasioBarcode.EnableMatrix2of5; }
            set
            {
                _setting.CasioBarcode.EnableMatrix2of5 = value;
                OnPropertyChanged("EnableMatrix2of5");
            }
        }

        public bool EnableMaxicode
        {
            get { return _setting.CasioBarcode.EnableMaxicode; }
            set
            {
                _setting.CasioBarcode.EnableMaxicode = value;
                OnPropertyChanged("EnableMaxicode");
            }
        }

        public bool EnableMicroPDF
        {
            get { return _setting.CasioBarcode.EnableMicroPDF; }
            set
            {
                _setting.CasioBarcode.EnableMicroPDF = value;
                OnPropertyChanged("EnableMicroPDF");
            }
        }

        public bool EnableMicroQR
        {
            get { return _setting.CasioBarcode.EnableMicroQR; }
            set
            {
                _setting.CasioBarcode.EnableMicroQR = value;
                OnPropertyChanged("EnableMicroQR");
            }
        }

        public bool EnableMSI
        {
            get { return _setting.CasioBarcode.EnableMSI; }
            set
            {
                _setting.CasioBarcode.EnableMSI = value;
                OnPropertyChanged("EnableMSI");
            }
        }

        /// <summary>
        /// Postal toggle. Its case string in UpdatePostalCodes must keep the exact spelling
        /// "EnableNetherlandsKixCode", or setting it true from outside would leave all nine postal
        /// toggles false.
        /// </summary>
        public bool EnableNetherlandsKixCode
        {
            get { return _setting.CasioBarcode.EnableNetherlandsKixCode; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableNetherlandsKixCode");
                else
                    _setting.CasioBarcode.EnableNetherlandsKixCode = value;

                OnPropertyChanged("EnableNetherlandsKixCode");
            }
        }

        public bool EnablePDF
        {
            get { return _setting.CasioBarcode.EnablePDF; }
            set
            {
                _setting.CasioBarcode.EnablePDF = value;
                OnPropertyChanged("EnablePDF");
            }
        }

        public bool EnableQRCode
        {
            get { return _setting.CasioBarcode.EnableQRCode; }
            set
            {
                _setting.CasioBarcode.EnableQRCode = value;
                OnPropertyChanged("EnableQRCode");
            }
        }

        /// <summary>
        /// Toggles the symbology as a whole. The ReducedSpaced decoder options (RssEnabled,
        /// RseEnabled, RslEnabled) are stored separately, and DisableAllBarcode does not clear
        /// them.
        /// </summary>
        public bool EnableReducedSpace
        {
            get { return _setting.CasioBarcode.EnableReducedSpace; }
            set
            {
                _setting.CasioBarcode.EnableReducedSpace = value;
                OnPropertyChanged("EnableReducedSpace");
            }
        }

        public bool EnableStraight2of5
        {
            get { return _setting.CasioBarcode.EnableStraight2of5; }
            set
            {
                _setting.CasioBarcode.EnableStraight2of5 = value;
                OnPropertyChanged("EnableStraight2of5");
            }
        }

        public bool EnableStraight2of5Iata
        {
            get { return _setting.CasioBarcode.EnableStraight2of5Iata; }
            set
            {
                _setting.CasioBarcode.EnableStraight2of5Iata = value;
                OnPropertyChanged("EnableStraight2of5Iata");
            }
        }

        public bool EnableTelepen
        {
            get { return _setting.CasioBarcode.EnableTelepen; }
            set
            {
                _setting.CasioBarcode.EnableTelepen = value;
                OnPropertyChanged("EnableTelepen");
            }
        }

        public bool EnableTlcCode39
        {
            get { return _setting.CasioBarcode.EnableTlcCode39; }
            set
            {
                _setting.CasioBarcode.EnableTlcCode39 = value;
                OnPropertyChanged("EnableTlcCode39");
            }
        }

        public bool EnableTrioptic39
        {
            get { return _setting.CasioBarcode.EnableTrioptic39; }
            set
            {
                _setting.CasioBarcode.EnableTrioptic39 = value;
                OnPropertyChanged("EnableTrioptic39");
            }
        }

        public bool EnableUCCCoupon
        {
            get { return _setting.CasioBarcode.EnableUCCCoupon; }
            set
            {
                _setting.CasioBarcode.EnableUCCCoupon = value;
                OnPropertyChanged("EnableUCCCoupon");
            }
        }

        /// <summary>
        /// Despite its name, this is a plain pass-through outside the exclusive postal group, so it
        /// can be on alongside any of the nine.
        /// </summary>
        public bool EnableUKPostal
        {
            get { return _setting.CasioBarcode.EnableUKPostal; }
            set
            {
                _setting.CasioBarcode.EnableUKPostal = value;
                OnPropertyChanged("EnableUKPostal");
            }
        }

        public bool EnableUPCA
        {
            get { return _setting.CasioBarcode.EnableUPCA; }
            set
            {
                _setting.CasioBarcode.EnableUPCA = value;
                OnPropertyChanged("EnableUPCA");
            }
        }

        public bool EnableUPCE
        {
            get { return _setting.CasioBarcode.EnableUPCE; }
            set
            {
                _setting.CasioBarcode.EnableUPCE = value;
                OnPropertyChanged("EnableUPCE");
            }
        }

        public bool EnableUPCE1
        {
            get { return _setting.CasioBarcode.EnableUPCE1; }
            set
            {
                _setting.CasioBarcode.EnableUPCE1 = value;
                OnPropertyChanged("EnableUPCE1");
            }
        }

        /// <summary>
        /// Postal toggle. It follows the same redirect on true and the same direct store on false
        /// as the other eight.
        /// </summary>
        public bool EnableUpuFicsPostal
        {
            get { return _setting.CasioBarcode.EnableUpuFicsPostal; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableUpuFicsPostal");
                else
                    _setting.CasioBarcode.EnableUpuFicsPostal = value;

                OnPropertyChanged("EnableUpuFicsPostal");
            }
        }

        /// <summary>
        /// Postal toggle. While _clickedPostalCode is set, it stores directly, which is how
        /// UpdatePostalCodes can set it without recursing.
        /// </summary>
        public bool EnableUSPlanet
        {
            get { return _setting.CasioBarcode.EnableUSPlanet; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableUSPlanet");
                else
                    _setting.CasioBarcode.EnableUSPlanet = value;

                OnPropertyChanged("EnableUSPlanet");
            }
        }

        /// <summary>
        /// Postal toggle. Its name must appear both in the clearing list and in the switch of
        /// UpdatePostalCodes for the exclusivity to cover it.
        /// </summary>
        public bool EnableUSPS4CB
        {
            get { return _setting.CasioBarcode.EnableUSPS4CB; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableUSPS4CB");
                else
                    _setting.CasioBarcode.EnableUSPS4CB = value;

                OnPropertyChanged("EnableUSPS4CB");
            }
        }

        /// <summary>
        /// Last of the nine postal toggles. Its setter shape matches EnableAustraliaPostal.
        /// </summary>
        public bool EnableUSPostnet
        {
            get { return _setting.CasioBarcode.EnableUSPostnet; }
            set
            {
                if (value && !_clickedPostalCode)
                    UpdatePostalCodes("EnableUSPostnet");
                else
                    _setting.CasioBarcode.EnableUSPostnet = value;

                OnPropertyChanged("EnableUSPostnet");
            }
        }

        #endregion

        #region Decoders

        /// <summary>
        /// Decoder settings write into a per-symbology object under _setting.CasioDecoderSettings.
        /// Length limits are stored exactly as given. Nothing here compares MinLength with
        /// MaxLength or limits either to a range, and each limit is set on its own.
        /// </summary>
        public int AztecMaxLength
        {
            get { return _setting.CasioDecoderSettings.Aztec.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.Aztec.MaxLength = value;
                OnPropertyChanged("AztecMaxLength");
            }
        }

        public int AztecMinLength
        {
            get { return _setting.CasioDecoderSettings.Aztec.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.Aztec.MinLength = value;
                OnPropertyChanged("AztecMinLength");
            }
        }

        /// <summary>
        /// The CodaBar properties read _setting.CasioDecoderSettings.CodaBar. Note that the
        /// capitalisation differs from the CodablockF properties, which read CodaBlockF.
        /// </summary>
        public int CodaBarMaxLength
        {
            get { return _setting.CasioDecoderSettings.CodaBar.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.CodaBar.MaxLength = value;
                OnPropertyChanged("CodaBarMaxLength");
            }
        }

        public int CodaBarMinLength
        {
            get { return _setting.CasioDecoderSettings.CodaBar.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.CodaBar.MinLength = value;
                OnPropertyChanged("CodaBarMinLength");
            }
        }

        /// <summary>
        /// Stored separately from the check-character flags. No setter here changes another CodaBar
        /// option.
        /// </summary>
        public bool CodaBarIncludeStopStartCharacters
        {
            get { return _setting.CasioDecoderSettings.CodaBar.IncludeStopStartCharacters; }
            set
            {
                _setting.CasioDecoderSettings.CodaBar.IncludeStopStartCharacters = value;
                OnPropertyChanged("CodaBarIncludeStopStartCharacters");
            }
        }

        public bool CodaBarSendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.CodaBar.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.CodaBar.SendCheckCharacter = value;
                OnPropertyChanged("CodaBarSendCheckCharacter");
            }
        }

        /// <summary>
        /// Kept apart from CodaBarSendCheckCharacter. Setting either one leaves the other as it
        /// was.
        /// </summary>
        public bool CodaBarCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.CodaBar.CheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.CodaBar.CheckCharacter = value;
                OnPropertyChanged("CodaBarCheckCharacter");
            }
        }

        /// <summary>
        /// Spelled with a lower-case b both here and on the model, unlike the other CodaBar
        /// properties. Its OnPropertyChanged literal matches this spelling.
        /// </summary>
        public bool CodabarConcatenate
        {
            get { return _setting.CasioDecoderSettings.CodaBar.CodabarConcatenate; }
            set
            {
                _setting.CasioDecoderSettings.CodaBar.CodabarConcatenate = value;
                OnPropertyChanged("CodabarConcatenate");
            }
        }

        /// <summary>
        /// The view model prefix is CodablockF, but the model object is CodaBlockF. Search for both
        /// spellings when tracing this setting.
        /// </summary>
        public int CodablockFMaxLength
        {
            get { return _setting.CasioDecoderSettings.CodaBlockF.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.CodaBlockF.MaxLength = value;
                OnPropertyChanged("CodablockFMaxLength");
            }
        }

        public int CodablockFMinLength
        {
            get { return _setting.CasioDecoderSettings.CodaBlockF.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.CodaBlockF.MinLength = value;
                OnPropertyChanged("CodablockFMinLength");
            }
        }

        /// <summary>
        /// The Code39 length limits and flags all write into CasioDecoderSettings.Code39,
        /// independently of the EnableCode39 toggle on CasioBarcode.
        /// </summary>
        public int Code39MaxLength
        {
            get { return _setting.CasioDecoderSettings.Code39.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.Code39.MaxLength = value;
                OnPropertyChanged("Code39MaxLength");
            }
        }

        public int Code39MinLength
        {
            get { return _setting.CasioDecoderSettings.Code39.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.Code39.MinLength = value;
                OnPropertyChanged("Code39MinLength");
            }
        }

        /// <summary>
        /// This flag and Code39SendCheckCharacter are separate booleans, and neither setter
        /// enforces any combination between them.
        /// </summary>
        public bool Code39CheckCharacter
        {
            get { return _setting.CasioDecoderSettings.Code39.CheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.Code39.CheckCharacter = value;
                OnPropertyChanged("Code39CheckCharacter");
            }
        }

        /// <summary>
        /// A plain pass-through flag. Changing it does not touch the Code39 lengths or the other
        /// Code39 flags.
        /// </summary>
        public bool Code39FullAscii
        {
            get { return _setting.CasioDecoderSettings.Code39.FullAscii; }
            set
            {
                _setting.CasioDecoderSettings.Code39.FullAscii = value;
                OnPropertyChanged("Code39FullAscii");
            }
        }

        public bool Code39IncludeStopStartChars
        {
            get { return _setting.CasioDecoderSettings.Code39.IncludeStopStartChars; }
            set
            {
                _setting.CasioDecoderSettings.Code39.IncludeStopStartChars = value;
                OnPropertyChanged("Code39IncludeStopStartChars");
            }
        }

        public bool Code39SendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.Code39.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.Code39.SendCheckCharacter = value;
                OnPropertyChanged("Code39SendCheckCharacter");
            }
        }

        /// <summary>
        /// Code93 exposes only length limits in this view model, both stored as given.
        /// </summary>
        public int Code93MaxLength
        {
            get { return _setting.CasioDecoderSettings.Code93.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.Code93.MaxLength = value;
                OnPropertyChanged("Code93MaxLength");
            }
        }

        public int Code93MinLength
        {
            get { return _setting.CasioDecoderSettings.Code93.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.Code93.MinLength = value;
                OnPropertyChanged("Code93MinLength");
            }
        }

        /// <summary>
        /// The Code128 limits are stored as given, with no link to the GS1128 limits even though
        /// the symbologies are related.
        /// </summary>
        public int Code128MaxLength
        {
            get { return _setting.CasioDecoderSettings.Code128.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.Code128.MaxLength = value;
                OnPropertyChanged("Code128MaxLength");
            }
        }

        public int Code128MinLength
        {
            get { return _setting.CasioDecoderSettings.Code128.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.Code128.MinLength = value;
                OnPropertyChanged("Code128MinLength");
            }
        }

        /// <summary>
        /// A boolean option stored next to the CompositeAB length limits in the same decoder
        /// object.
        /// </summary>
        public bool CompositeABUpcCompositeCodes
        {
            get { return _setting.CasioDecoderSettings.CompositeAB.UpcCompositeCodes; }
            set
            {
                _setting.CasioDecoderSettings.CompositeAB.UpcCompositeCodes = value;
                OnPropertyChanged("CompositeABUpcCompositeCodes");
            }
        }

        public int CompositeABMaxLength
        {
            get { return _setting.CasioDecoderSettings.CompositeAB.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.CompositeAB.MaxLength = value;
                OnPropertyChanged("CompositeABMaxLength");
            }
        }

        public int CompositeABMinLength
        {
            get { return _setting.CasioDecoderSettings.CompositeAB.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.CompositeAB.MinLength = value;
                OnPropertyChanged("CompositeABMinLength");
            }
        }

        /// <summary>
        /// DataMatrix exposes only length limits here, stored without validation.
        /// </summary>
        public int DataMatrixMaxLength
        {
            get { return _setting.CasioDecoderSettings.DataMatrix.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.DataMatrix.MaxLength = value;
                OnPropertyChanged("DataMatrixMaxLength");
            }
        }

        public int DataMatrixMinLength
        {
            get { return _setting.CasioDecoderSettings.DataMatrix.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.DataMatrix.MinLength = value;
                OnPropertyChanged("DataMatrixMinLength");
            }
        }

        /// <summary>
        /// The Ean8 addenda options are separate booleans on CasioDecoderSettings.Ean8. No setter
        /// here makes AddendaRequired depend on the two-digit or five-digit flags.
        /// </summary>
        public bool Ean8AddendaRequired
        {
            get { return _setting.CasioDecoderSettings.Ean8.AddendaRequired; }
            set
            {
                _setting.CasioDecoderSettings.Ean8.AddendaRequired = value;
                OnPropertyChanged("Ean8AddendaRequired");
            }
        }

        public bool Ean8FiveDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.Ean8.FiveDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.Ean8.FiveDigitAddenda = value;
                OnPropertyChanged("Ean8FiveDigitAddenda");
            }
        }

        /// <summary>
        /// Stored independently of whether either addenda length is enabled.
        /// </summary>
        public bool Ean8IncludeAddendaSeparator
        {
            get { return _setting.CasioDecoderSettings.Ean8.IncludeAddendaSeparator; }
            set
            {
                _setting.CasioDecoderSettings.Ean8.IncludeAddendaSeparator = value;
                OnPropertyChanged("Ean8IncludeAddendaSeparator");
            }
        }

        public bool Ean8SendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.Ean8.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.Ean8.SendCheckCharacter = value;
                OnPropertyChanged("Ean8SendCheckCharacter");
            }
        }

        public bool Ean8TwoDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.Ean8.TwoDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.Ean8.TwoDigitAddenda = value;
                OnPropertyChanged("Ean8TwoDigitAddenda");
            }
        }

        /// <summary>
        /// Same option set as Ean8, written to CasioDecoderSettings.Ean13. The two symbologies
        /// never share a value.
        /// </summary>
        public bool Ean13AddendaRequired
        {
            get { return _setting.CasioDecoderSettings.Ean13.AddendaRequired; }
            set
            {
                _setting.CasioDecoderSettings.Ean13.AddendaRequired = value;
                OnPropertyChanged("Ean13AddendaRequired");
            }
        }

        public bool Ean13FiveDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.Ean13.FiveDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.Ean13.FiveDigitAddenda = value;
                OnPropertyChanged("Ean13FiveDigitAddenda");
            }
        }

        public bool Ean13IncludeAddendaSeparator
        {
            get { return _setting.CasioDecoderSettings.Ean13.IncludeAddendaSeparator; }
            set
            {
                _setting.CasioDecoderSettings.Ean13.IncludeAddendaSeparator = value;
                OnPropertyChanged("Ean13IncludeAddendaSeparator");
            }
        }

        public bool Ean13SendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.Ean13.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.Ean13.SendCheckCharacter = value;
                OnPropertyChanged("Ean13SendCheckCharacter");
            }
        }

        public bool Ean13TwoDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.Ean13.TwoDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.Ean13.TwoDigitAddenda = value;
                OnPropertyChanged("Ean13TwoDigitAddenda");
            }
        }

        /// <summary>
        /// The GS1128 limits live on the decoder object, apart from the EnableGS1128EAN128 toggle
        /// on CasioBarcode.
        /// </summary>
        public int GS1128MaxLength
        {
            get { return _setting.CasioDecoderSettings.GS1128.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.GS1128.MaxLength = value;
                OnPropertyChanged("GS1128MaxLength");
            }
        }

        public int GS1128MinLength
        {
            get { return _setting.CasioDecoderSettings.GS1128.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.GS1128.MinLength = value;
                OnPropertyChanged("GS1128MinLength");
            }
        }

        /// <summary>
        /// HanXin limits use the mixed-case model name HanXin, while the toggle above reads
        /// EnableHANXIN.
        /// </summary>
        public int HanXinMaxLength
        {
            get { return _setting.CasioDecoderSettings.HanXin.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.HanXin.MaxLength = value;
                OnPropertyChanged("HanXinMaxLength");
            }
        }

        public int HanXinMinLength
        {
            get { return _setting.CasioDecoderSettings.HanXin.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.HanXin.MinLength = value;
                OnPropertyChanged("HanXinMinLength");
            }
        }

        /// <summary>
        /// The I2Of5 prefix maps to the model object Interleaved2of5. Search by the model name to
        /// find other users of these values.
        /// </summary>
        public bool I2Of5CheckCharacter
        {
            get { return _setting.CasioDecoderSettings.Interleaved2of5.CheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.Interleaved2of5.CheckCharacter = value;
                OnPropertyChanged("I2Of5CheckCharacter");
            }
        }

        public bool I2Of5SendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.Interleaved2of5.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.Interleaved2of5.SendCheckCharacter = value;
                OnPropertyChanged("I2Of5SendCheckCharacter");
            }
        }

        /// <summary>
        /// The Interleaved2of5 limits are stored as given, like every other length pair in this
        /// region.
        /// </summary>
        public int I2Of5MaxLength
        {
            get { return _setting.CasioDecoderSettings.Interleaved2of5.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.Interleaved2of5.MaxLength = value;
                OnPropertyChanged("I2Of5MaxLength");
            }
        }

        public int I2Of5MinLength
        {
            get { return _setting.CasioDecoderSettings.Interleaved2of5.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.Interleaved2of5.MinLength = value;
                OnPropertyChanged("I2Of5MinLength");
            }
        }

        /// <summary>
        /// Maxicode exposes only length limits here.
        /// </summary>
        public int MaxicodeMaxLength
        {
            get { return _setting.CasioDecoderSettings.Maxicode.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.Maxicode.MaxLength = value;
                OnPropertyChanged("MaxicodeMaxLength");
            }
        }

        public int MaxicodeMinLength
        {
            get { return _setting.CasioDecoderSettings.Maxicode.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.Maxicode.MinLength = value;
                OnPropertyChanged("MaxicodeMinLength");
            }
        }

        /// <summary>
        /// The MicroPdf prefix maps to the model object MicroPDF417.
        /// </summary>
        public int MicroPdfMaxLength
        {
            get { return _setting.CasioDecoderSettings.MicroPDF417.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.MicroPDF417.MaxLength = value;
                OnPropertyChanged("MicroPdfMaxLength");
            }
        }

        public int MicroPdfMinLength
        {
            get { return _setting.CasioDecoderSettings.MicroPDF417.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.MicroPDF417.MinLength = value;
                OnPropertyChanged("MicroPdfMinLength");
            }
        }

        /// <summary>
        /// The MSI limits and MsiSendCheckCharacter all write into CasioDecoderSettings.MSI.
        /// </summary>
        public int MsiMaxLength
        {
            get { return _setting.CasioDecoderSettings.MSI.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.MSI.MaxLength = value;
                OnPropertyChanged("MsiMaxLength");
            }
        }

        public int MsiMinLength
        {
            get { return _setting.CasioDecoderSettings.MSI.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.MSI.MinLength = value;
                OnPropertyChanged("MsiMinLength");
            }
        }

        public bool MsiSendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.MSI.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.MSI.SendCheckCharacter = value;
                OnPropertyChanged("MsiSendCheckCharacter");
            }
        }

        /// <summary>
        /// The Pdf prefix maps to the model object PDF417.
        /// </summary>
        public int PdfMaxLength
        {
            get { return _setting.CasioDecoderSettings.PDF417.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.PDF417.MaxLength = value;
                OnPropertyChanged("PdfMaxLength");
            }
        }

        public int PdfMinLength
        {
            get { return _setting.CasioDecoderSettings.PDF417.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.PDF417.MinLength = value;
                OnPropertyChanged("PdfMinLength");
            }
        }

        /// <summary>
        /// The Qr prefix maps to the model object QRCode.
        /// </summary>
        public int QrMaxLength
        {
            get { return _setting.CasioDecoderSettings.QRCode.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.QRCode.MaxLength = value;
                OnPropertyChanged("QrMaxLength");
            }
        }

        public int QrMinLength
        {
            get { return _setting.CasioDecoderSettings.QRCode.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.QRCode.MinLength = value;
                OnPropertyChanged("QrMinLength");
            }
        }

        /// <summary>
        /// The Rss prefix maps to the model object ReducedSpaced.
        /// </summary>
        public int RssMaxLength
        {
            get { return _setting.CasioDecoderSettings.ReducedSpaced.MaxLength; }
            set
            {
                _setting.CasioDecoderSettings.ReducedSpaced.MaxLength = value;
                OnPropertyChanged("RssMaxLength");
            }
        }

        public int RssMinLength
        {
            get { return _setting.CasioDecoderSettings.ReducedSpaced.MinLength; }
            set
            {
                _setting.CasioDecoderSettings.ReducedSpaced.MinLength = value;
                OnPropertyChanged("RssMinLength");
            }
        }

        /// <summary>
        /// RseEnabled, RslEnabled and RssEnabled are three independent flags on ReducedSpaced. None
        /// of them is tied to EnableReducedSpace.
        /// </summary>
        public bool RseEnabled
        {
            get { return _setting.CasioDecoderSettings.ReducedSpaced.RseEnabled; }
            set
            {
                _setting.CasioDecoderSettings.ReducedSpaced.RseEnabled = value;
                OnPropertyChanged("RseEnabled");
            }
        }

        public bool RslEnabled
        {
            get { return _setting.CasioDecoderSettings.ReducedSpaced.RslEnabled; }
            set
            {
                _setting.CasioDecoderSettings.ReducedSpaced.RslEnabled = value;
                OnPropertyChanged("RslEnabled");
            }
        }

        public bool RssEnabled
        {
            get { return _setting.CasioDecoderSettings.ReducedSpaced.RssEnabled; }
            set
            {
                _setting.CasioDecoderSettings.ReducedSpaced.RssEnabled = value;
                OnPropertyChanged("RssEnabled");
            }
        }

        /// <summary>
        /// The UPCA options write into CasioDecoderSettings.UPCA. The addenda flags are independent
        /// booleans, as with Ean8 and Ean13.
        /// </summary>
        public bool UpcaAddendaRequired
        {
            get { return _setting.CasioDecoderSettings.UPCA.AddendaRequired; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.AddendaRequired = value;
                OnPropertyChanged("UpcaAddendaRequired");
            }
        }

        /// <summary>
        /// A plain flag. It does not change EnableEAN13 or any Ean13 decoder option.
        /// </summary>
        public bool UpcaConvertToEan13
        {
            get { return _setting.CasioDecoderSettings.UPCA.ConvertToEan13; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.ConvertToEan13 = value;
                OnPropertyChanged("UpcaConvertToEan13");
            }
        }

        public bool UpcaFiveDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.UPCA.FiveDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.FiveDigitAddenda = value;
                OnPropertyChanged("UpcaFiveDigitAddenda");
            }
        }

        public bool UpcaIncludeAddendaSeparator
        {
            get { return _setting.CasioDecoderSettings.UPCA.IncludeAddendaSeparator; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.IncludeAddendaSeparator = value;
                OnPropertyChanged("UpcaIncludeAddendaSeparator");
            }
        }

        /// <summary>
        /// The name puts UPCA last, unlike the other Upca properties, but it still writes
        /// UPCA.SendCheckCharacter. The OnPropertyChanged literal follows this property's name.
        /// </summary>
        public bool SendCheckCharacterUPCA
        {
            get { return _setting.CasioDecoderSettings.UPCA.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.SendCheckCharacter = value;
                OnPropertyChanged("SendCheckCharacterUPCA");
            }
        }

        public bool UpcaSendNumSys
        {
            get { return _setting.CasioDecoderSettings.UPCA.SendNumSys; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.SendNumSys = value;
                OnPropertyChanged("UpcaSendNumSys");
            }
        }

        public bool UpcaTwoDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.UPCA.TwoDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.UPCA.TwoDigitAddenda = value;
                OnPropertyChanged("UpcaTwoDigitAddenda");
            }
        }

        /// <summary>
        /// The UPCE options write into CasioDecoderSettings.UPCE, which has its own addenda,
        /// check-character and number-system flags.
        /// </summary>
        public bool UpceAddendaRequired
        {
            get { return _setting.CasioDecoderSettings.UPCE.AddendaRequired; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.AddendaRequired = value;
                OnPropertyChanged("UpceAddendaRequired");
            }
        }

        /// <summary>
        /// A plain flag on the UPCE decoder object, separate from the EnableUPCE1 toggle on
        /// CasioBarcode.
        /// </summary>
        public bool UpceExtended
        {
            get { return _setting.CasioDecoderSettings.UPCE.Extended; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.Extended = value;
                OnPropertyChanged("UpceExtended");
            }
        }

        public bool UpceFiveDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.UPCE.FiveDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.FiveDigitAddenda = value;
                OnPropertyChanged("UpceFiveDigitAddenda");
            }
        }

        public bool UpceIncludeAddendaSeparator
        {
            get { return _setting.CasioDecoderSettings.UPCE.IncludeAddendaSeparator; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.IncludeAddendaSeparator = value;
                OnPropertyChanged("UpceIncludeAddendaSeparator");
            }
        }

        public bool UpceSendCheckCharacter
        {
            get { return _setting.CasioDecoderSettings.UPCE.SendCheckCharacter; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.SendCheckCharacter = value;
                OnPropertyChanged("UpceSendCheckCharacter");
            }
        }

        public bool UpceSendNumSys
        {
            get { return _setting.CasioDecoderSettings.UPCE.SendNumSys; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.SendNumSys = value;
                OnPropertyChanged("UpceSendNumSys");
            }
        }

        public bool UpceTwoDigitAddenda
        {
            get { return _setting.CasioDecoderSettings.UPCE.TwoDigitAddenda; }
            set
            {
                _setting.CasioDecoderSettings.UPCE.TwoDigitAddenda = value;
                OnPropertyChanged("UpceTwoDigitAddenda");
            }
        }

        #endregion

        #region Scanner Action

        /// <summary>
        /// The scanner action properties write to _setting.CasioScanOptions.
        /// </summary>
        public bool EnableCenterWindow
        {
            get { return _setting.CasioScanOptions.EnableCenterWindow; }
            set
            {
                _setting.CasioScanOptions.EnableCenterWindow = value;
                OnPropertyChanged("EnableCenterWindow");
            }
        }

        /// <summary>
        /// Stored with no offset, so a value equals both its position in DetectionAreaSizes and the
        /// number shown there.
        /// </summary>
        public int DetectionAreaSize
        {
            get { return _setting.CasioScanOptions.DetectionAreaSize; }
            set
            {
                _setting.CasioScanOptions.DetectionAreaSize = value;
                OnPropertyChanged("DetectionAreaSize");
            }
        }

        public bool EnablePowerSaveMode
        {
            get { return _setting.CasioScanOptions.EnablePowerSaveMode; }
            set
            {
                _setting.CasioScanOptions.EnablePowerSaveMode = value;
                OnPropertyChanged("EnablePowerSaveMode");
            }
        }

        /// <summary>
        /// Stored as given, whatever EnablePowerSaveMode holds. No setter here links the two.
        /// </summary>
        public int PowerSaveTimeout
        {
            get { return _setting.CasioScanOptions.PowerSaveTimeout; }
            set
            {
                _setting.CasioScanOptions.PowerSaveTimeout = value;
                OnPropertyChanged("PowerSaveTimeout");
            }
        }

        /// <summary>
        /// EnableAimer and EnableIllumination are independent flags that DisableAllBarcode leaves
        /// unchanged.
        /// </summary>
        public bool EnableAimer
        {
            get { return _setting.CasioScanOptions.EnableAimer; }
            set
            {
                _setting.CasioScanOptions.EnableAimer = value;
                OnPropertyChanged("EnableAimer");
            }
        }

        public bool EnableIllumination
        {
            get { return _setting.CasioScanOptions.EnableIllumination; }
            set
            {
                _setting.CasioScanOptions.EnableIllumination = value;
                OnPropertyChanged("EnableIllumination");
            }
        }

        /// <summary>
        /// Exposes the Inverse1DModes enum as its underlying int, with a cast in each direction. C#
        /// accepts any int in that cast, so a number with no enum member is stored unchanged.
        /// </summary>
        public int Inverse1DMode
        {
            get { return (int)_setting.CasioScanOptions.Inverse1DMode; }
            set
            {
                _setting.CasioScanOptions.Inverse1DMode = (Inverse1DModes)value;
                OnPropertyChanged("Inverse1DMode");
            }
        }

        #endregion

        #region Keyboard Wedge

        /// <summary>
        /// Takes text in and stores an enum. The setter finds the value's position in
        /// GroupSeparators and casts it to GroupSeparator, so "ETB" at position 22 becomes enum
        /// value 22. A value that is not in the list, including null, has position -1, and the cast
        /// stores -1. The getter returns the enum member's name from ToString, so a name comes back
        /// unchanged only when the enum member at that position has the same name as the list
        /// entry.
        /// </summary>
        public string GroupSeparator
        {
            get { return _setting.CasioWedge.GroupSeparator.ToString(); }
            set
            {
                _setting.CasioWedge.GroupSeparator = (Symbology_Shared.Casio.GroupSeparator)GroupSeparators.IndexOf(value);
                OnPropertyChanged("GroupSeparator");
            }
        }

        /// <summary>
        /// TransmitBarcodeId and TransmitAimId are separate flags, and neither setter changes the
        /// other.
        /// </summary>
        public bool TransmitBarcodeId
        {
            get { return _setting.CasioWedge.TransmitBarcodeId; }
            set
            {
                _setting.CasioWedge.TransmitBarcodeId = value;
                OnPropertyChanged("TransmitBarcodeId");
            }
        }

        public bool TransmitAimId
        {
            get { return _setting.CasioWedge.TransmitAimId; }
            set
            {
                _setting.CasioWedge.TransmitAimId = value;
                OnPropertyChanged("TransmitAimId");
            }
        }

        /// <summary>
        /// Stored as the raw string, with no lookup in CharacterSets, so any text, including null,
        /// is written to CasioWedge.Charset.
        /// </summary>
        public string Charset
        {
            get { return _setting.CasioWedge.Charset; }
            set
            {
                _setting.CasioWedge.Charset = value;
                OnPropertyChanged("Charset");
            }
        }

        /// <summary>
        /// Prefix and Suffix are written to CasioWedge exactly as given, including empty or null
        /// strings.
        /// </summary>
        public string Prefix
        {
            get { return _setting.CasioWedge.Prefix; }
            set
            {
                _setting.CasioWedge.Prefix = value;
                OnPropertyChanged("Prefix");
            }
        }

        public string Suffix
        {
            get { return _setting.CasioWedge.Suffix; }
            set
            {
                _setting.CasioWedge.Suffix = value;
                OnPropertyChanged("Suffix");
            }
        }

        #endregion

        #region Basic Option Tab

        /// <summary>
        /// Works as a zero-based position. A stored 1 reads as 0, and writing position 9 stores 10,
        /// in step with TriggerTimeouts, where position i is i + 1 seconds. A stored 0 would read
        /// as -1.
        /// </summary>
        public int TriggerTimeout
        {
            get { return _setting.CasioBasic.TriggerTimeout - 1; }
            set
            {
                // This is to exclude 0 out of the index number
                _setting.CasioBasic.TriggerTimeout = value + 1;
                OnPropertyChanged("TriggerTimeout");
            }
        }

        /// <summary>
        /// The int is cast to and from TriggerModes with no range check, so the stored mode is
        /// whatever number arrives.
        /// </summary>
        public int TriggerMode
        {
            get { return (int)_setting.CasioBasic.TriggerMode; }
            set
            {
                _setting.CasioBasic.TriggerMode = (TriggerModes)value;
                OnPropertyChanged("TriggerMode");
                // MultiStepOrPackage and IsPackageScan have no setters and are computed from
                // TriggerMode, so this setter is the only place their names are passed to
                // OnPropertyChanged. Any new property derived from TriggerMode needs its name
                // added here as well.
                OnPropertyChanged("MultiStepOrPackage");
                OnPropertyChanged("IsPackageScan");
            }
        }

        /// <summary>
        /// Uses an offset of two. Writing position 0 stores 2 barcodes, and a stored 5 reads back
        /// as position 3. A stored value below 2 would read as a negative position.
        /// </summary>
        public int BarcodesToScan
        {
            get { return _setting.CasioBasic.BarcodesToScan - 2; } // This is to exclude 0 and 1 out of the index number
            set
            {
                _setting.CasioBasic.BarcodesToScan = value + 2; // This is to exclude 0 and 1 out of the index number
                OnPropertyChanged("BarcodesToScan");
            }
        }

        /// <summary>
        /// True for the MultiStep and Package modes only.
        /// </summary>
        public bool MultiStepOrPackage
        {
            // Reads the TriggerMode property rather than the model field, so the value passes
            // through the same int cast, and compares it with the int of each enum member.
            get { return TriggerMode == (int)TriggerModes.MultiStep || TriggerMode == (int)TriggerModes.Package; }
        }

        /// <summary>
        /// True only for the Package mode.
        /// </summary>
        public bool IsPackageScan
        {
            // Reads TriggerMode each time it is read and caches nothing, so it is always current
            // after TriggerMode's setter runs.
            get { return TriggerMode == (int)TriggerModes.Package; }
        }

        /// <summary>
        /// Stored with no offset. Position 0 in Delimiters is "None", so a stored 0 lines up with
        /// that entry. The misspelt name matches the model field.
        /// </summary>
        public int PackageScanDelimeter
        {
            get { return _setting.CasioBasic.PackageScanDelimeter; }
            set
            {
                _setting.CasioBasic.PackageScanDelimeter = value;
                OnPropertyChanged("PackageScanDelimeter");
            }
        }

        /// <summary>
        /// The int is cast to and from ResultTypes with no range check, like TriggerMode.
        /// </summary>
        public int ResultType
        {
            get { return (int)_setting.CasioBasic.ResultType; }
            set
            {
                _setting.CasioBasic.ResultType = (ResultTypes)value;
                OnPropertyChanged("ResultType");
            }
        }

        #endregion

        #region Notification Tab

        /// <summary>
        /// The notification properties write to _setting.CasioNotifications.
        /// </summary>
        public bool EnableLed
        {
            get { return _setting.CasioNotifications.EnableLed; }
            set
            {
                _setting.CasioNotifications.EnableLed = value;
                OnPropertyChanged("EnableLed");
            }
        }

        /// <summary>
        /// The success and failure vibrator flags are independent, and each has its own interval
        /// string below.
        /// </summary>
        public bool EnableVibratorSuccess
        {
            get { return _setting.CasioNotifications.EnableVibratorSuccess; }
            set
            {
                _setting.CasioNotifications.EnableVibratorSuccess = value;
                OnPropertyChanged("EnableVibratorSuccess");
            }
        }

        public bool EnableVibratorFail
        {
            get { return _setting.CasioNotifications.EnableVibratorFail; }
            set
            {
                _setting.CasioNotifications.EnableVibratorFail = value;
                OnPropertyChanged("EnableVibratorFail");
            }
        }

        /// <summary>
        /// Stored as raw text, not as a position or a number. A value such as "1.5 seconds" reaches
        /// the settings as that exact string.
        /// </summary>
        public string VibratorFailInterval
        {
            get { return _setting.CasioNotifications.VibratorFailInterval; }
            set
            {
                _setting.CasioNotifications.VibratorFailInterval = value;
                OnPropertyChanged("VibratorFailInterval");
            }
        }

        /// <summary>
        /// Like VibratorFailInterval, this stores text unchanged. It is written separately, so the
        /// two intervals can differ.
        /// </summary>
        public string VibratorSuccessInterval
        {
            get { return _setting.CasioNotifications.VibratorSuccessInterval; }
            set
            {
                _setting.CasioNotifications.VibratorSuccessInterval = value;
                OnPropertyChanged("VibratorSuccessInterval");
            }
        }

        #endregion
    }
}
