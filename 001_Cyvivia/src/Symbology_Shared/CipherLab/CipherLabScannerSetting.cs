namespace Symbology_Shared.CipherLab
{
    /// <summary>
    /// CipherLab scanner settings of a host profile: the two levels that its page's sliders set.
    /// </summary>
    public class CipherLabScannerSetting : ScannerSetting
    {
        public CipherLabScannerSetting()
        {
            Vendor = ScannerConstants.VENDOR_CIPHERLAB;
        }

        public int AddonRedundancy { get; set; }
        public int IlluminationPowerLevel { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
