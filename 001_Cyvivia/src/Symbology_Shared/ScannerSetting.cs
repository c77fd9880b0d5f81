namespace Symbology_Shared
{
    /// <summary>
    /// One vendor's scanner settings in a host profile. Each settings class sets Vendor in its
    /// constructor, to one of the ScannerConstants names, because the app picks the editor by it.
    /// A settings class saved with a profile must be named in an XmlInclude on this class.
    /// </summary>
    public abstract class ScannerSetting
    {
        public string Vendor { get; set; }

        /// <summary>
        /// A copy that shares nothing with this one, so editing it leaves this setting as it was.
        /// </summary>
        public abstract ScannerSetting DeepClone();
    }
}
