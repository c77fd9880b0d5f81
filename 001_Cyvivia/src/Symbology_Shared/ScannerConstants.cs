/*
 * String constants for scanner vendor names and barcode type names, grouped in a static class with
 * a nested BarcodeType class. Being const, each value is copied into every assembly that
 * references it at compile time, so a change reaches them only when they are rebuilt. The texts
 * mix case, spaces and slashes, such as "Code11", "Han Xin" and the USPS entry.
 */
using System;

namespace Symbology_Shared
{
    public static class ScannerConstants
    {
        //VENDORS
        public const string VENDOR_DATALOGIC = "Datalogic";
        public const string VENDOR_ZEBRA = "Zebra";
        /// <summary>
        /// A separate vendor string from VENDOR_ZEBRA, so an equality test against one never
        /// matches the other.
        /// </summary>
        public const string VENDOR_ZEBRA_EMDK63 = "ZebraEMDK63";
        public const string VENDOR_HONEYWELL = "Honeywell";
        public const string VENDOR_BLUEBIRD = "Bluebird";
        public const string VENDOR_CIPHERLAB = "CipherLab";
        public const string VENDOR_KOAMTAC = "Koamtac";
        public const string VENDOR_PANASONIC = "Panasonic";
        public const string VENDOR_POINTMOBILE = "Point Mobile";
        public const string VENDOR_CASIO = "Casio";
        public const string VENDOR_SEUIC = "Seuic";
        /// <summary>
        /// Named without the VENDOR_ prefix but listed with the vendors; its value starts with
        /// "Zebra", so a StartsWith("Zebra") test would match it, VENDOR_ZEBRA and
        /// VENDOR_ZEBRA_EMDK63 alike.
        /// </summary>
        public const string RFID = "Zebra RFID";
        public const string VENDOR_M3MOBILE = "M3 Mobile";
        public const string VENDOR_CAMERA = "Camera";
        /// <summary>
        /// String is the same type as string; the value contains a space.
        /// </summary>
        public const String VENDOR_IPC = "Infinite Peripherals";

        //BARCODES
        public static class BarcodeType
        {
            public const string AZTEC = "AZTEC";
            public const string AU_POSTNET = "Australian Postal";
            public const string CA_POSTNET = "Canadian Postal";
            public const string CN2O5 = "Chinese 2of5";
            public const string CODABAR = "CODABAR";
            public const string CODE11 = "Code11";
            public const string CODE128 = "CODE128";
            /// <summary>
            /// Member name Code32 is mixed case and its value keeps that case, unlike the
            /// upper-case "CODE39" and "CODE128".
            /// </summary>
            public const string Code32 = "Code32";
            public const string MAILMARK = "MailMark";
            public const string CODE39 = "CODE39";
            public const string CODE93 = "CODE93";
            public const string COMPOSITE_AB = "Composite AB";
            public const string COMPOSITE_C = "Composite C";
            public const string DATAMATRIX = "DATAMATRIX";
            public const string DISCRETE2OF5 = "Discrete 2of5";
            public const string DU_POSTNET = "Dutch Postal";
            public const string EAN13 = "EAN13";
            public const string EAN8 = "EAN8";
            public const string Gs1128 = "Gs1128";
            public const string PostalRoyalmail = "PostalRoyalmail";
            public const string GS1_DATABAR = "GS1 DATABAR";
            public const string GS1_DATABAR_EXPANDED = "GS1 Databar Expanded";
            public const string GS1_DATABAR_LIMITED = "GS1 Databar Limited";
            public const string I2O5 = "Interleaved 2of5";
            public const string ITF = "ITF";
            public const string JP_POSTNET = "Japanese Postal";
            public const string KR3O5 = "Korean 3of5";
            public const string MATRIX2OF5 = "Matrix 2of5";
            public const string MAXICODE = "Maxicode";
            public const string MICROPDF = "MicroPDF";
            public const string MICRO_QR = "MicroQR";
            public const string MSI = "MSI";
            public const string PDF417 = "PDF417";
            public const string QRCODE = "QRCODE";
            /// <summary>
            /// The value is "RSS_14" with an underscore, the same text as the camera RSS_14 member,
            /// while GS1_DATABAR holds "GS1 DATABAR".
            /// </summary>
            public const string RSS14 = "RSS_14";
            public const string RSS_EXPANDED = "RSS_EXPANDED";
            public const string SIGNATURE = "Signature";
            public const string TLC39 = "TLC39";
            public const string TRIOPTIC39 = "Trioptic39";
            public const string UK_POSTNET = "UK Postal";
            public const string UPCA = "UPCA";
            public const string UPCE = "UPCE";
            /// <summary>
            /// "UPCE" is a prefix of "UPCE0" and "UPCE1", so only exact comparison keeps the three
            /// apart.
            /// </summary>
            public const string UPCE0 = "UPCE0";
            public const string UPCE1 = "UPCE1";
            public const string UPC_EAN_EXTENSION = "UPC_EAN_EXTENSION";
            public const string US4STATE = "US4State";
            public const string US4STATE_FICS = "US4State FICS";
            public const string US_PLANET = "US Planet";
            public const string US_POSTNET = "US Postnet";
            public const string WEBCODE = "Webcode";
            public const string CODABLOCK = "Codablock";
            public const string TELEPEN = "Telepen";
            public const string HANXIN = "Han Xin";
            public const string OCR = "OCR";
            public const string UNKNOWN = "Unknown";
            public const string BOOKLAND = "Bookland";
            public const string COUPON = "Coupon";
            public const string EAN128 = "EAN128";
            public const string FRENCHPHARMA = "FrenchPharma";
            public const string IATA2OF5 = "IATA 2OF5";
            public const string ISBT128 = "ISBT128";
            public const string ISSN = "ISSN";
            public const string ITALIANPHARMA = "ItalianPharma";
            public const string PLESSEY = "Plessey";
            /// <summary>
            /// The only value with slashes; it equals the text the camera IMB member serializes to.
            /// </summary>
            public const string USPS4CBONECODEINTELLIGENTMAIL = "USPS 4cb/One Code/Intelligent Mail";
        }
    }
}
