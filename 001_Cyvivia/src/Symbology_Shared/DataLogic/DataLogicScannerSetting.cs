namespace Symbology_Shared.DataLogic
{
    /// <summary>
    /// Datalogic scanner settings of a host profile. The app only creates them and hands them to
    /// DatalogicScannerProfileViewModel, so they hold no option yet.
    /// </summary>
    public class DataLogicScannerSetting : ScannerSetting
    {
        public DataLogicScannerSetting()
        {
            Vendor = ScannerConstants.VENDOR_DATALOGIC;
        }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
