/*
 * Camera scanner symbologies, each given its own bit from 0x01 up to 0x80000, so several fit in
 * one integer mask; EnumMember sets the text each value takes under data contract serialization,
 * and every such text equals one of the ScannerConstants.BarcodeType strings.
 */
using System.Runtime.Serialization;

namespace Symbology_Shared.Camera
{
    public enum CameraScannerSymbologies
    {
        /// <summary>
        /// No Flags attribute is present, so AZTEC | QR_CODE, value 0x801, prints from ToString as
        /// 2049.
        /// </summary>
        [EnumMember(Value = "AZTEC")] AZTEC = 0x01,
        [EnumMember(Value = "CODABAR")] CODABAR = 0x02,
        [EnumMember(Value = "CODE39")] CODE_39 = 0x04,
        [EnumMember(Value = "CODE93")] CODE_93 = 0x08,
        [EnumMember(Value = "CODE128")] CODE_128 = 0x10,
        [EnumMember(Value = "DATAMATRIX")] DATA_MATRIX = 0x20,
        [EnumMember(Value = "EAN8")] EAN_8 = 0x40,
        [EnumMember(Value = "EAN13")] EAN_13 = 0x80,
        [EnumMember(Value = "ITF")] ITF = 0x100,
        [EnumMember(Value = "Maxicode")] MAXICODE = 0x200,
        [EnumMember(Value = "PDF417")] PDF_417 = 0x400,
        [EnumMember(Value = "QRCODE")] QR_CODE = 0x800,
        [EnumMember(Value = "RSS_14")] RSS_14 = 0x1000,
        [EnumMember(Value = "RSS_EXPANDED")] RSS_EXPANDED = 0x2000,
        [EnumMember(Value = "UPCA")] UPC_A = 0x4000,
        [EnumMember(Value = "UPCE")] UPC_E = 0x8000,
        [EnumMember(Value = "UPC_EAN_EXTENSION")] UPC_EAN_EXTENSION = 0x10000,
        [EnumMember(Value = "MSI")] MSI = 0x20000,
        [EnumMember(Value = "Plessey")] PLESSEY = 0x40000,
        [EnumMember(Value = "USPS 4cb/One Code/Intelligent Mail")] IMB = 0x80000,
    }
}
