using System.IO;
using System.Xml.Serialization;

namespace Symbology_Shared
{
    /// <summary>
    /// One vendor's scanner settings in a host profile. Each settings class sets Vendor in its
    /// constructor, to one of the ScannerConstants names, because the app picks the editor by it.
    /// A settings class saved with a profile must be named in an XmlInclude on this class.
    /// One XmlSerializer reads the settings types of all vendors, so an enum whose name another
    /// vendor's namespace uses too carries an XmlType with its vendor in front.
    /// </summary>
    [XmlInclude(typeof(Bluebird.BluebirdScannerSetting))]
    [XmlInclude(typeof(Camera.CameraScannerSettings))]
    [XmlInclude(typeof(Casio.CasioScannerSettings))]
    [XmlInclude(typeof(CipherLab.CipherLabScannerSetting))]
    [XmlInclude(typeof(DataLogic.DataLogicScannerSetting))]
    [XmlInclude(typeof(EMDK.SymbologySettings))]
    [XmlInclude(typeof(Honeywell.HoneywellScannerSetting))]
    [XmlInclude(typeof(InfinitePeripheral.IPCScannerSettings))]
    [XmlInclude(typeof(Koamtac.KoamtacScannerSettings))]
    [XmlInclude(typeof(M3Mobile.M3MobileScannerSettings))]
    [XmlInclude(typeof(Panasonic.PanasonicScannerSettings))]
    [XmlInclude(typeof(PointMobile.PointMobileScannerSettingsAll))]
    [XmlInclude(typeof(RFID.RfidScannerSettings))]
    [XmlInclude(typeof(Seuic.SeuicScannerSettings))]
    public abstract class ScannerSetting
    {
        public string Vendor { get; set; }

        /// <summary>
        /// A copy that shares nothing with this one, so editing it leaves this setting as it was.
        /// </summary>
        public abstract ScannerSetting DeepClone();

        /// <summary>
        /// The deep copy that every settings class returns from DeepClone: this setting written
        /// with XmlSerializer and read back, so it copies what a saved profile keeps.
        /// </summary>
        protected ScannerSetting CopyThroughXml()
        {
            var serializer = new XmlSerializer(GetType());
            using (var buffer = new MemoryStream())
            {
                serializer.Serialize(buffer, this);
                buffer.Position = 0;
                return (ScannerSetting)serializer.Deserialize(buffer);
            }
        }
    }
}
