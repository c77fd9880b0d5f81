namespace Symbology_Shared.Honeywell
{
    /// <summary>
    /// Honeywell scanner settings of a host profile. The app only creates them and hands them to
    /// HoneywellScannerProfileViewModel, so they hold no option yet.
    /// </summary>
    public class HoneywellScannerSetting : ScannerSetting
    {
        public HoneywellScannerSetting()
        {
            Vendor = ScannerConstants.VENDOR_HONEYWELL;
        }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
