namespace Symbology_Shared.EMDK
{
    /// <summary>
    /// Zebra (EMDK) scanner settings of a host profile. The app only creates them and hands them to
    /// ZebraEMDK63ScannerProfileViewModel, so they hold no option yet.
    /// </summary>
    public class SymbologySettings : ScannerSetting
    {
        public SymbologySettings()
        {
            Vendor = ScannerConstants.VENDOR_ZEBRA;
        }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
