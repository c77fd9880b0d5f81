namespace Symbology_Shared.PointMobile
{
    /// <summary>
    /// Point Mobile scanner settings of a host profile. A Point Mobile device has a Zebra or a
    /// Honeywell scan engine, so the settings of both are kept and edited side by side in
    /// PointMobileTabbedScannerProfileViewModel.
    /// </summary>
    public class PointMobileScannerSettingsAll : ScannerSetting
    {
        public PointMobileScannerSettingsAll()
        {
            Vendor = ScannerConstants.VENDOR_POINTMOBILE;
            PointMobileScannerSettings_Zebra = new PointMobileScannerSettings_Zebra();
            PointMobileScannerSettings_Honeywell = new PointMobileScannerSettings_Honeywell();
        }

        public PointMobileScannerSettings_Zebra PointMobileScannerSettings_Zebra { get; set; }
        public PointMobileScannerSettings_Honeywell PointMobileScannerSettings_Honeywell { get; set; }

        public override ScannerSetting DeepClone()
        {
            return CopyThroughXml();
        }
    }

    /// <summary>
    /// The barcode types both scan engines of a Point Mobile device read, one switch each.
    /// </summary>
    public class PointMobileBarcode
    {
        public bool EnableAustraliaPostal { get; set; }
        public bool EnableAztec { get; set; }
        public bool EnableCodabar { get; set; }
        public bool EnableCode11 { get; set; }
        public bool EnableCode128 { get; set; }
        public bool EnableCode39 { get; set; }
        public bool EnableCode93 { get; set; }
        public bool EnableCompositeAB { get; set; }
        public bool EnableDataMatrix { get; set; }
        public bool EnableEAN13 { get; set; }
        public bool EnableEAN8 { get; set; }
        public bool EnableGS1128EAN128 { get; set; }
        public bool EnableHANXIN { get; set; }
        public bool EnableInterleaved2of5 { get; set; }
        public bool EnableISBT128 { get; set; }
        public bool EnableJapanesePostal { get; set; }
        public bool EnableKorean3of5 { get; set; }
        public bool EnableMatrix2of5 { get; set; }
        public bool EnableMaxicode { get; set; }
        public bool EnableMicroPDF { get; set; }
        public bool EnableMSI { get; set; }
        public bool EnableNetherlandsKixCode { get; set; }
        public bool EnableOCR { get; set; }
        public bool EnablePDF { get; set; }
        public bool EnableQRCode { get; set; }
        public bool EnableTrioptic39 { get; set; }
        public bool EnableUCCCoupon { get; set; }
        public bool EnableUPCA { get; set; }
        public bool EnableUPCE { get; set; }
        public bool EnableUPCE1 { get; set; }
        public bool EnableUSPlanet { get; set; }
        public bool EnableUSPS4CB { get; set; }
        public bool EnableUSPostnet { get; set; }
    }

    /// <summary>
    /// How both scan engines of a Point Mobile device read: center window, aimer, light and inverse
    /// 1D codes.
    /// </summary>
    public class PointMobileScanOptions
    {
        public bool EnableCenterWindow { get; set; }
        public bool EnableAimer { get; set; }
        public bool EnableIllumination { get; set; }
        public Inverse1DModes Inverse1DMode { get; set; }
    }

    /// <summary>
    /// How a Point Mobile scanner formats its data, the same for both engines: group separator,
    /// barcode and AIM IDs, character set.
    /// </summary>
    public class PointMobileDataFormatting
    {
        public bool Enable { get; set; }
        public GroupSeparator GroupSeparator { get; set; }
        public bool TransmitBarcodeId { get; set; }
        public bool TransmitAimId { get; set; }
        public string Charset { get; set; }
    }

    /// <summary>
    /// Point Mobile trigger and terminator, the same for both engines.
    /// </summary>
    public class PointMobileBasic
    {
        /// <summary>
        /// TriggerTimeout starts at 1 second, the first of the view models' TriggerTimeouts.
        /// </summary>
        public PointMobileBasic()
        {
            TriggerTimeout = 1;
        }

        public int TriggerTimeout { get; set; }
        public TriggerModes TriggerMode { get; set; }
        public string AutoScanInterval { get; set; }
        public Terminators Terminator { get; set; }
    }

    /// <summary>
    /// Point Mobile LED and vibrator on a read, the same for both engines.
    /// </summary>
    public class PointMobileNotifications
    {
        public bool EnableLed { get; set; }
        public bool EnableVibrator { get; set; }
        public string VibratorFailInterval { get; set; }
        public string VibratorSuccessInterval { get; set; }
    }
}
