using System.Collections.Generic;

namespace Symbology_Shared.InfinitePeripheral
{
    /// <summary>
    /// Infinite Peripherals scanner settings of a host profile: the symbologies it reads, edited
    /// by IPCScannerProfileViewModel.
    /// </summary>
    public class IPCScannerSettings : ScannerSetting
    {
        public IPCScannerSettings()
        {
            Vendor = ScannerConstants.VENDOR_IPC;
            SymbologySettings = new List<IPCScannerSymbologies>();
        }

        /// <summary>
        /// A List, not an IList, because XmlSerializer cannot write a member of an interface type.
        /// </summary>
        public List<IPCScannerSymbologies> SymbologySettings { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
