namespace Symbology_Shared.RFID
{
    /// <summary>
    /// Zebra RFID reader settings of a host profile, edited by RfidScannerProfileViewModel.
    /// </summary>
    public class RfidScannerSettings : ScannerSetting
    {
        public RfidScannerSettings()
        {
            Vendor = ScannerConstants.RFID;
            RfidGeneralSettings = new RfidGeneralSettings();
        }

        public RfidGeneralSettings RfidGeneralSettings { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// How the RFID reader reports a tag: its data format and, for SGTIN-96, the include filter.
    /// </summary>
    public class RfidGeneralSettings
    {
        public DataFormats DataFormat { get; set; }
        public bool SgtinIncludeFilter { get; set; }
    }

    /// <summary>
    /// How a tag's data is reported. The view model names Sgtin96; Hex and Ascii are plain
    /// additions.
    /// </summary>
    public enum DataFormats
    {
        Sgtin96,
        Hex,
        Ascii
    }
}
