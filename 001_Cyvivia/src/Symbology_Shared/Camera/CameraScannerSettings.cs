using System.Collections.Generic;

namespace Symbology_Shared.Camera
{
    /// <summary>
    /// Settings of the camera as a scanner in a host profile: the symbologies it reads, edited by
    /// CameraScannerProfileViewModel.
    /// </summary>
    public class CameraScannerSettings : ScannerSetting
    {
        public CameraScannerSettings()
        {
            Vendor = ScannerConstants.VENDOR_CAMERA;
            SymbologySettings = new List<CameraScannerSymbologies>();
        }

        /// <summary>
        /// A List, not an IList, because XmlSerializer cannot write a member of an interface type.
        /// </summary>
        public List<CameraScannerSymbologies> SymbologySettings { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }
}
