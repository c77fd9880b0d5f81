namespace Symbology_Shared.CipherLab
{
    /// <summary>
    /// CipherLab scanner settings of a host profile. The app only creates them and hands them to
    /// CipherLabScannerProfileViewModel, so they hold no option yet.
    /// </summary>
    public class CipherLabScannerSetting : ScannerSetting
    {
        public CipherLabScannerSetting()
        {
            Vendor = ScannerConstants.VENDOR_CIPHERLAB;
        }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
