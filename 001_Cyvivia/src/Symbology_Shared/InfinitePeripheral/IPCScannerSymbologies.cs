using System.Runtime.Serialization;
using static Symbology_Shared.ScannerConstants;

namespace Symbology_Shared.InfinitePeripheral
{
    /// <summary>
    /// The symbologies an Infinite Peripherals scanner can be set to read. The code names no
    /// member, so this is a plain list of common symbologies; each EnumMember text is the
    /// symbology's name in ScannerConstants.BarcodeType, which the screen shows and sorts by.
    /// </summary>
    public enum IPCScannerSymbologies
    {
        [EnumMember(Value = BarcodeType.AZTEC)] AZTEC,
        [EnumMember(Value = BarcodeType.CODABAR)] CODABAR,
        [EnumMember(Value = BarcodeType.CODE11)] CODE11,
        [EnumMember(Value = BarcodeType.CODE128)] CODE128,
        [EnumMember(Value = BarcodeType.CODE39)] CODE39,
        [EnumMember(Value = BarcodeType.CODE93)] CODE93,
        [EnumMember(Value = BarcodeType.DATAMATRIX)] DATAMATRIX,
        [EnumMember(Value = BarcodeType.EAN13)] EAN13,
        [EnumMember(Value = BarcodeType.EAN8)] EAN8,
        [EnumMember(Value = BarcodeType.GS1_DATABAR)] GS1_DATABAR,
        [EnumMember(Value = BarcodeType.GS1_DATABAR_EXPANDED)] GS1_DATABAR_EXPANDED,
        [EnumMember(Value = BarcodeType.GS1_DATABAR_LIMITED)] GS1_DATABAR_LIMITED,
        [EnumMember(Value = BarcodeType.I2O5)] I2O5,
        [EnumMember(Value = BarcodeType.MAXICODE)] MAXICODE,
        [EnumMember(Value = BarcodeType.MICROPDF)] MICROPDF,
        [EnumMember(Value = BarcodeType.MSI)] MSI,
        [EnumMember(Value = BarcodeType.PDF417)] PDF417,
        [EnumMember(Value = BarcodeType.QRCODE)] QRCODE,
        [EnumMember(Value = BarcodeType.UPCA)] UPCA,
        [EnumMember(Value = BarcodeType.UPCE)] UPCE
    }
}
