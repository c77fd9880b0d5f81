using System.Collections.Generic;
using System.Xml.Serialization;
using Symbology_Shared;

namespace HostProfiles_Shared
{
    /// <summary>
    /// How a client reaches and signs on to its host. Saved by XmlSerializer in its own file of
    /// the project, so its members are public and settable. Ports, sizes and percentages start
    /// at values that pass the checks of HostProfileUtils and Cyvivia.Util.Utils.
    /// </summary>
    public class HostProfile
    {
        /// <summary>
        /// The version this code writes. ProjectManager sets Version to it on every save.
        /// </summary>
        public const int CurrentVersion = 11;

        /// <summary>
        /// Leaves Version at 0 and Guid unset, so a file saved before they existed reads as an
        /// old profile that UpdateHostProfile brings up. Lists start empty, since XmlSerializer
        /// adds the saved items to them. HostProfileManager.CreateHostProfile makes new profiles.
        /// </summary>
        public HostProfile()
        {
            ConnectProlist = new List<ConnectProSetting>();
            SSHPublicKeys = new List<SshPublicKeyDetail>();
            Certificates = new List<string>();
            ScannerSettinglist = new List<ScannerSetting>();
            Voice = new VoiceSettings();
            Printing = new PrintingSettings();
            WebEmulationParameters = new WebEmulationParameters();
            Port = 23;
            LicenseServerPort = 443;
            ProxyServerPort = 8080;
            SSHTunnelPort = 22;
            KeyboardHeight = 35;
            LogFileMaxSize = 1024;
            VTRows = 24;
            VTColumns = 80;
        }

        /// <summary>
        /// A copy whose lists and settings objects are copies too, so changing it leaves the
        /// original as it was.
        /// </summary>
        public HostProfile(HostProfile other)
        {
            SettingsTree.CopyMembers(other, this);
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// One of EmulationTypes.TETypeList, "WEB" or "ORACLE SIM".
        /// </summary>
        public string EmulationType { get; set; }
        public bool NativeMode { get; set; }
        public string WorkstationId { get; set; }

        /// <summary>
        /// When the host refuses WorkstationId, the client signs on again with
        /// AlternateWorkstationId.
        /// </summary>
        public bool RetryWorkstationId { get; set; }
        public string AlternateWorkstationId { get; set; }
        public string VTAnswerBack { get; set; }
        public bool CarriageReturn { get; set; }
        public bool HideCloseSession { get; set; }
        public bool DetectNetworkOutOfRange { get; set; }

        /// <summary>
        /// The terminal's size in characters; 24 by 80 at first.
        /// </summary>
        public int VTRows { get; set; }
        public int VTColumns { get; set; }
        public string AutoLoginUser { get; set; }
        public string AutoLoginUserPrompt { get; set; }
        public string AutoLoginProgram { get; set; }
        public string AutoLoginMenu { get; set; }
        public string AutoLoginLibrary { get; set; }
        public string AutoLoginCommandPrompt { get; set; }
        public string AutoLoginCommand { get; set; }
        public string AutoLoginPasswordPrompt { get; set; }
        public string AutoLoginPasswordObfuscated { get; set; }
        public string SSHAutoLoginUser { get; set; }
        public string SSHAutoLoginPasswordObfuscated { get; set; }

        /// <summary>
        /// The stored SSHAutoLoginPasswordObfuscated under the name ProjectViewModel clears it
        /// by; saved only once, under that member.
        /// </summary>
        [XmlIgnore]
        public string SSHAutoLoginPassword
        {
            get { return SSHAutoLoginPasswordObfuscated; }
            set { SSHAutoLoginPasswordObfuscated = value; }
        }

        /// <summary>
        /// The relay servers, in the order they are tried.
        /// </summary>
        public List<ConnectProSetting> ConnectProlist { get; set; }

        /// <summary>
        /// Telemetry's id of the profile. A new profile gets one; UpdateHostProfile gives one to
        /// an older profile without it. Equals leaves it out.
        /// </summary>
        public string Guid { get; set; }
        public int Version { get; set; }

        /// <summary>
        /// 0 is no voice and 1 is Speakeasy (Dorvoza.Voice.VoiceProviderType).
        /// </summary>
        public int VoiceProvider { get; set; }
        public VoiceSettings Voice { get; set; }
        public bool CopyPasteEnabled { get; set; }
        public bool ShowWifiIcon { get; set; }
        public bool ShowBatteryIcon { get; set; }
        public bool EnableScreenCapture { get; set; }
        public bool IsLaunchOnStartup { get; set; }
        public PrinterTypes PrinterType { get; set; }
        public PrintingSettings Printing { get; set; }
        public List<ScannerSetting> ScannerSettinglist { get; set; }
        public WebEmulationParameters WebEmulationParameters { get; set; }

        /// <summary>
        /// Each of these ports starts at a value that passes the port check: the license server
        /// at 443, the proxy at 8080 and the SSH tunnel at 22.
        /// </summary>
        public int LicenseServerPort { get; set; }
        public string LicenseServerAddress { get; set; }
        public int LicenseServerSiteId { get; set; }
        public bool UseProxyServer { get; set; }
        public int ProxyServerPort { get; set; }

        /// <summary>
        /// Percent of the screen; 35 at first.
        /// </summary>
        public int KeyboardHeight { get; set; }

        /// <summary>
        /// Percent; 0 is an opaque keyboard.
        /// </summary>
        public int KeyboardTransparency { get; set; }
        public bool UseLongPressWithNumberKeys { get; set; }
        public bool EnableLogging { get; set; }

        /// <summary>
        /// In kilobytes; 1024 at first.
        /// </summary>
        public int LogFileMaxSize { get; set; }

        /// <summary>
        /// Sent after each scan in VT emulation, written as escapes such as "\0d" (see
        /// Cyvivia.Util.Utils.IsValidScanTerminator).
        /// </summary>
        public string VTScanTerminator { get; set; }
        public bool AllowSwitchingModes { get; set; }
        public bool AutomaticNativeMode { get; set; }
        public bool Predictive { get; set; }
        public ScreenRotation ScreenRotation { get; set; }

        /// <summary>
        /// Keeps the screen on while the client runs.
        /// </summary>
        public bool WakeLock { get; set; }
        public string FieldForwardKey { get; set; }
        public string FieldBackKey { get; set; }
        public string HardwareBackButtonKey { get; set; }
        public string MenuUpKey { get; set; }
        public string MenuDownKey { get; set; }
        public bool PinchZoom { get; set; }
        public bool ScrollingAndPanning { get; set; }
        public bool LockScreenToTopLeft { get; set; }
        public bool HideToolbar { get; set; }

        /// <summary>
        /// Key codes in hex that show or hide the keyboard, the menu and the shortcut menu.
        /// </summary>
        public string ToggleKeyboardVisibilityKey { get; set; }
        public string ToggleMenuVisibilityKey { get; set; }
        public string ToggleShortcutMenuVisibilityKey { get; set; }
        public bool SSL { get; set; }

        /// <summary>
        /// The trusted certificates, each as the Base64 of its DER bytes, the bytes the script
        /// engine's MqttClientInstance.Init takes.
        /// </summary>
        public List<string> Certificates { get; set; }
        public bool SSH { get; set; }
        public bool SSHTunneling { get; set; }
        public string SSHTunnelAddress { get; set; }
        public int SSHTunnelPort { get; set; }
        public bool SSHUsePrivateKey { get; set; }
        public string SSHPrivateKeyObfuscated { get; set; }

        /// <summary>
        /// Opens SSHPrivateKeyObfuscated when the key is encrypted.
        /// </summary>
        public string SSHPrivateKeyPassphraseObfuscated { get; set; }

        /// <summary>
        /// The host keys the client accepts.
        /// </summary>
        public List<SshPublicKeyDetail> SSHPublicKeys { get; set; }

        /// <summary>
        /// When set, the client reaches the host only through the relay servers in ConnectProlist.
        /// </summary>
        public bool OnlyUseConnectPro { get; set; }

        /// <summary>
        /// Brings a profile read from an older file up to CurrentVersion: one saved before the
        /// Guid existed gets one. Members an older file lacks keep the constructor's values.
        /// Every profile gets the three relay slots that HostProfileObject reads; the added
        /// ones are unused (type None).
        /// </summary>
        public void UpdateHostProfile()
        {
            while (ConnectProlist.Count < 3)
            {
                ConnectProlist.Add(new ConnectProSetting());
            }
            if (Version >= CurrentVersion)
            {
                return;
            }
            if (string.IsNullOrEmpty(Guid))
            {
                Guid = System.Guid.NewGuid().ToString();
            }
            Version = CurrentVersion;
        }

        /// <summary>
        /// Equal when all settings are equal, lists item by item; the Guid is left out, so a
        /// profile still equals the default one of its project type (ProjectManager then skips
        /// saving it).
        /// </summary>
        public override bool Equals(object obj)
        {
            return SettingsTree.AreEqual(this, obj as HostProfile, nameof(Guid));
        }

        /// <summary>
        /// Built only from a setting that Equals compares, and is not to be used while the
        /// profile is edited.
        /// </summary>
        public override int GetHashCode()
        {
            return EmulationType?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// One accepted host key.
        /// </summary>
        public class SshPublicKeyDetail
        {
            public string Name { get; set; }
            public string Key { get; set; }
        }
    }

    /// <summary>
    /// One relay server; a Type of None leaves its slot unused. When the host uses SSH or SSL,
    /// a used slot needs one of the two encryptions.
    /// </summary>
    public class ConnectProSetting
    {
        public string Address { get; set; }
        public int Port { get; set; }
        public ConnectProType Type { get; set; }
        public bool UseCustomEncryption { get; set; }
        public bool UseSslTlsEncryption { get; set; }
    }
}
