namespace Symbology_Shared.Honeywell
{
    /// <summary>
    /// Honeywell scanner settings of a host profile: the timeout that its page sets.
    /// </summary>
    public class HoneywellScannerSetting : ScannerSetting
    {
        public HoneywellScannerSetting()
        {
            Vendor = ScannerConstants.VENDOR_HONEYWELL;
        }

        public int Timeout { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
