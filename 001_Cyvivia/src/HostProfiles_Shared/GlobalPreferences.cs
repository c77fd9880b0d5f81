using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace HostProfiles_Shared
{
    /// <summary>
    /// Settings of the client app itself rather than of one host, kept as XML in a Global
    /// project's global.wlxgp. A new one holds the defaults of RestoreDefaults.
    /// </summary>
    public class GlobalPreferences
    {
        public GlobalPreferences()
        {
            RestoreDefaults();
        }

        /// <summary>
        /// Unlocks the client's settings; "system" at first.
        /// </summary>
        public PreferencePassword ConfigPassword { get; set; }

        /// <summary>
        /// Needed to leave the client; empty, so not asked for, at first.
        /// </summary>
        public PreferencePassword ExitPassword { get; set; }

        /// <summary>
        /// Host sessions the client keeps open at once; 4 at first.
        /// </summary>
        public int MaximumSessions { get; set; }
        public bool RemoveDemoProfile { get; set; }
        public bool HamburgerHideExit { get; set; }
        public string KeyToSwitchToNextSession { get; set; }
        public string KeyToSwitchToPreviousSession { get; set; }
        public bool ReportLowSignalStrength { get; set; }

        /// <summary>
        /// The signal strength (RSSI) below which a low signal is reported.
        /// </summary>
        public int LowRssi { get; set; }

        /// <summary>
        /// Pins the client on the device, so the user cannot switch to another app.
        /// </summary>
        public bool LockTaskMode { get; set; }

        public void RestoreDefaults()
        {
            ConfigPassword = new PreferencePassword();
            ConfigPassword.Set("system");
            ExitPassword = new PreferencePassword();
            MaximumSessions = 4;
            RemoveDemoProfile = false;
            HamburgerHideExit = false;
            LockTaskMode = false;
            KeyToSwitchToNextSession = null;
            KeyToSwitchToPreviousSession = null;
            ReportLowSignalStrength = false;
            LowRssi = 0;
        }

        /// <summary>
        /// Writes the XML that HostProfileManager.ReadGlobalPreferences reads; the stream is left
        /// open.
        /// </summary>
        public void WriteToStream(Stream stream)
        {
            new XmlSerializer(typeof(GlobalPreferences)).Serialize(stream, this);
        }
    }

    /// <summary>
    /// A password kept only as the SHA-256 of its UTF-8 text, in upper-case hex, so the deployed
    /// file does not show it. A new one is the empty password.
    /// </summary>
    public class PreferencePassword
    {
        public PreferencePassword()
        {
            Set(string.Empty);
        }

        public string Hash { get; set; }

        /// <summary>
        /// False while the two boxes the user typed a new password in differ. Not saved; Set makes
        /// it true again.
        /// </summary>
        [XmlIgnore]
        public bool IsValid { get; set; }

        public void Set(string password)
        {
            Hash = HashOf(password);
            IsValid = true;
        }

        public bool Matches(string password)
        {
            return Hash == HashOf(password);
        }

        private static string HashOf(string password)
        {
            using (var sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty))).Replace("-", string.Empty);
            }
        }
    }
}
