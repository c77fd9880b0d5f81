namespace HostProfiles_Shared
{
    /// <summary>
    /// Speech settings, used when HostProfile.VoiceProvider is not 0. Languages are three-letter
    /// speech codes; "ENU" (US English) at first, which needs no voice package of its own.
    /// </summary>
    public class VoiceSettings
    {
        public VoiceSettings()
        {
            Language = "ENU";
            VoiceRecognitionLanguage = "ENU";
        }

        /// <summary>
        /// Language the client speaks in.
        /// </summary>
        public string Language { get; set; }
        public string VoiceName { get; set; }

        /// <summary>
        /// Language the client listens for; it picks the voice package made at deployment.
        /// </summary>
        public string VoiceRecognitionLanguage { get; set; }
    }

    /// <summary>
    /// The serial line of a printer; 9600 baud, 8 data bits, no parity and 1 stop bit at first.
    /// </summary>
    public class PrintingSettings
    {
        public PrintingSettings()
        {
            BaudRate = 9600;
            DataBits = 8;
            Parity = "none";
            StopBits = 1;
        }

        /// <summary>
        /// For example "COM1".
        /// </summary>
        public string Port { get; set; }
        public long BaudRate { get; set; }
        public int DataBits { get; set; }

        /// <summary>
        /// One of "none", "even", "odd", "mark" and "space".
        /// </summary>
        public string Parity { get; set; }
        public double StopBits { get; set; }
    }

    /// <summary>
    /// Browser settings of a Web project.
    /// </summary>
    public class WebEmulationParameters
    {
        public WebEmulationParameters()
        {
            TextSize = 100;
            ConnectTimeout = 30;
        }

        /// <summary>
        /// Zoom of the page text in percent; see HostProfileUtils.IsValidZoomLevel.
        /// </summary>
        public int TextSize { get; set; }

        /// <summary>
        /// In seconds; see HostProfileUtils.IsValidConnectTimeout.
        /// </summary>
        public int ConnectTimeout { get; set; }
        public bool ClearCache { get; set; }
        public bool ClearCookies { get; set; }
    }
}
