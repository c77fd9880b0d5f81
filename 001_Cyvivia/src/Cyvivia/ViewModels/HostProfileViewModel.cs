using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Input;
using Cyvivia.Classes;
using HostProfiles_Shared;
using Renci.SshNet.Common;

namespace Cyvivia.ViewModels
{
    using Resources = AppResources.Properties.Resources;

    /// <summary>
    /// Edits the open project's host profile and the passwords of the global preferences. Edits
    /// go straight into the profile and mark the project changed; ProjectViewModel checks the
    /// values before a save.
    /// </summary>
    public class HostProfileViewModel : ViewModelBase
    {
        private HostProfile _profile;
        private ICommand _readProfileCommand;
        private string _storedConfigPasswordHash;
        private bool _configPasswordsMatch = true;
        private bool _exitPasswordsMatch = true;

        /// <summary>
        /// Raised with the new profile as sender each time ReadProfileCommand reads one.
        /// </summary>
        public event EventHandler ProfileChanged;

        /// <summary>
        /// Raised when turning SSHUsePrivateKey off has removed the stored private key.
        /// </summary>
        public event Action ShowDeletedPrivateKeyToast;

        /// <summary>
        /// Raised with the message to show when GetHostKey could not reach the SSH server.
        /// </summary>
        public event Action<string> ShowHostKeyDownloadTimeOut;

        /// <summary>
        /// Takes the profile of the current project, so it must run before the other members
        /// are read.
        /// </summary>
        public ICommand ReadProfileCommand
        {
            get { return _readProfileCommand ?? (_readProfileCommand = new RelayCommand(p => ReadProfile())); }
        }

        public HostProfile Profile
        {
            get { return _profile; }
        }

        /// <summary>
        /// Edits the profile's own scanner settings list.
        /// </summary>
        public ScannerViewModel Scanner { get; private set; }

        /// <summary>
        /// The profile's accepted host keys, as the items of the key list.
        /// </summary>
        public ObservableCollection<HostProfile.SshPublicKeyDetail> SshPublicKeys { get; } = new ObservableCollection<HostProfile.SshPublicKeyDetail>();

        /// <summary>
        /// The profile's trusted certificates, as the items of the certificate list.
        /// </summary>
        public ObservableCollection<X509Certificate2> Certificates { get; } = new ObservableCollection<X509Certificate2>();

        /// <summary>
        /// The global preferences that a Global project's page edits.
        /// </summary>
        public GlobalPreferences Preferences
        {
            get { return ProjectManager.Instance.HostProfileManager.GlobalPreferences; }
        }

        private void ReadProfile()
        {
            _profile = ProjectManager.Instance.CurrentProject.Profile;
            Scanner = new ScannerViewModel(_profile.ScannerSettinglist);
            SshPublicKeys.Clear();
            _profile.SSHPublicKeys.ForEach(SshPublicKeys.Add);
            Certificates.Clear();
            _profile.Certificates.ForEach(c => Certificates.Add(new X509Certificate2(Convert.FromBase64String(c))));
            _storedConfigPasswordHash = Preferences.ConfigPassword.Hash;
            ProfileChanged?.Invoke(_profile, EventArgs.Empty);
            // An empty name tells bindings that every property changed.
            OnPropertyChanged(string.Empty);
        }

        private void Edited([CallerMemberName] string propertyName = "")
        {
            ProjectManager.Instance.ProjectChanged = true;
            OnPropertyChanged(propertyName);
        }

        public int Port
        {
            get { return _profile.Port; }
            set
            {
                if (_profile.Port != value)
                {
                    _profile.Port = value;
                    Edited();
                }
            }
        }

        /// <summary>
        /// Taken to be an Oracle SIM project, the type whose port without SSL the view expects to
        /// be 1000.
        /// </summary>
        public bool IsStudioProject
        {
            get { return ProjectManager.Instance.CurrentProject.Manifest.Type == "Oracle SIM"; }
        }

        public bool IsVTEmulation
        {
            get { return EmulationTypes.VT_Modes.Contains(_profile.EmulationType); }
        }

        public int KeyboardTransparency
        {
            get { return _profile.KeyboardTransparency; }
            set
            {
                _profile.KeyboardTransparency = value;
                Edited();
                OnPropertyChanged(nameof(KeyboardTransparent));
            }
        }

        /// <summary>
        /// The keyboard transparency switch: on while KeyboardTransparency is above 0. Turning it
        /// off makes the keyboard opaque, and turning it on starts it at 50 percent.
        /// </summary>
        public bool KeyboardTransparent
        {
            get { return _profile.KeyboardTransparency > 0; }
            set { KeyboardTransparency = value ? 50 : 0; }
        }

        #region Global preferences passwords

        public bool ConfigPasswordsMatch
        {
            get { return _configPasswordsMatch; }
            set
            {
                _configPasswordsMatch = value;
                OnPropertyChanged();
            }
        }

        public bool ExitPasswordsMatch
        {
            get { return _exitPasswordsMatch; }
            set
            {
                _exitPasswordsMatch = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// False while both config password boxes are empty, which keeps the stored password.
        /// </summary>
        public bool ConfigPasswordChanged { get; set; }
        public bool ExitPasswordChanged { get; set; }

        /// <summary>
        /// The text of the first config password box.
        /// </summary>
        public string ConfigPassword { get; set; }

        /// <summary>
        /// The text of the first exit password box; an empty one means no exit password.
        /// </summary>
        public string ExitPassword { get; set; }

        /// <summary>
        /// Called once both boxes hold the same text.
        /// </summary>
        public void UpdateConfigPassword(string password)
        {
            UpdatePassword(Preferences.ConfigPassword, ConfigPasswordChanged, password);
        }

        public void UpdateExitPassword(string password)
        {
            UpdatePassword(Preferences.ExitPassword, ExitPasswordChanged, password);
        }

        /// <summary>
        /// Boxes that were not typed in keep the stored password.
        /// </summary>
        private static void UpdatePassword(PreferencePassword stored, bool changed, string password)
        {
            if (changed)
            {
                stored.Set(password);
                ProjectManager.Instance.ProjectChanged = true;
            }
            stored.IsValid = true;
        }

        /// <summary>
        /// Puts back the config password that was stored when the profile was read.
        /// </summary>
        public void RestoreConfigPassword()
        {
            Preferences.ConfigPassword.Hash = _storedConfigPasswordHash;
            Preferences.ConfigPassword.IsValid = true;
            ConfigPassword = null;
            ConfigPasswordsMatch = true;
        }

        #endregion

        #region SSH keys and certificates

        /// <summary>
        /// Turning this off removes the stored private key and its passphrase.
        /// </summary>
        public bool SSHUsePrivateKey
        {
            get { return _profile.SSHUsePrivateKey; }
            set
            {
                _profile.SSHUsePrivateKey = value;
                Edited();
                if (!value && !string.IsNullOrEmpty(SSHPrivateKey))
                {
                    SSHPrivateKey = string.Empty;
                    SSHPrivateKeyPassphrase = string.Empty;
                    ShowDeletedPrivateKeyToast?.Invoke();
                }
            }
        }

        /// <summary>
        /// The key file's text, checked by HostProfileUtils.IsValidPrivateKey before it is set.
        /// </summary>
        public string SSHPrivateKey
        {
            get { return _profile.SSHPrivateKeyObfuscated; }
            set
            {
                _profile.SSHPrivateKeyObfuscated = value;
                Edited();
            }
        }

        /// <summary>
        /// The passphrase of an encrypted SSHPrivateKey, kept beside it in the profile.
        /// </summary>
        public string SSHPrivateKeyPassphrase
        {
            get { return _profile.SSHPrivateKeyPassphraseObfuscated; }
            set
            {
                _profile.SSHPrivateKeyPassphraseObfuscated = value;
                Edited();
            }
        }

        /// <summary>
        /// Asks the SSH server for its host key, through the tunnel's server when SSH tunneling
        /// is on. Gives "keytype base64", or an empty string after ShowHostKeyDownloadTimeOut
        /// when the server could not be reached.
        /// </summary>
        public string GetHostKey()
        {
            bool tunnel = _profile.SSHTunneling;
            try
            {
                return HostKeyRetriever.GetHostKey(tunnel ? _profile.SSHTunnelAddress : _profile.Address, tunnel ? _profile.SSHTunnelPort : _profile.Port);
            }
            catch (Exception e)
            {
                ShowHostKeyDownloadTimeOut?.Invoke(e is SshOperationTimeoutException ? Resources.TimeoutWasReached : e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Accepts a key written "keytype base64 [comment]" and stores it without the comment.
        /// </summary>
        public SshPublicKeyErrors AddSshPublicKey(string name, string key)
        {
            string[] parts = (key ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return SshPublicKeyErrors.BadFormat;
            }
            if (!IsKeyBlob(parts[1]))
            {
                return SshPublicKeyErrors.Invalid;
            }
            string storedKey = parts[0] + " " + parts[1];
            if (_profile.SSHPublicKeys.Any(k => k.Key == storedKey))
            {
                return SshPublicKeyErrors.Duplicate;
            }
            var detail = new HostProfile.SshPublicKeyDetail { Name = name.Trim(), Key = storedKey };
            _profile.SSHPublicKeys.Add(detail);
            SshPublicKeys.Add(detail);
            ProjectManager.Instance.ProjectChanged = true;
            return SshPublicKeyErrors.None;
        }

        /// <summary>
        /// A key blob starts with the key type as a string with a 4-byte big-endian length
        /// (RFC 4253, 6.6), and the key data follows it.
        /// </summary>
        private static bool IsKeyBlob(string base64)
        {
            byte[] blob;
            try
            {
                blob = Convert.FromBase64String(base64);
            }
            catch (FormatException)
            {
                return false;
            }
            if (blob.Length < 4)
            {
                return false;
            }
            int typeLength = (blob[0] << 24) | (blob[1] << 16) | (blob[2] << 8) | blob[3];
            return typeLength > 0 && typeLength < blob.Length - 4;
        }

        public void RemoveSshPublicKey(object key)
        {
            if (key is HostProfile.SshPublicKeyDetail detail && _profile.SSHPublicKeys.Remove(detail))
            {
                SshPublicKeys.Remove(detail);
                ProjectManager.Instance.ProjectChanged = true;
            }
        }

        /// <summary>
        /// False, and nothing added, when a certificate with the same thumbprint is there.
        /// </summary>
        public bool AddCertificate(X509Certificate2 certificate)
        {
            if (Certificates.Any(c => c.Thumbprint == certificate.Thumbprint))
            {
                return false;
            }
            Certificates.Add(certificate);
            _profile.Certificates.Add(Convert.ToBase64String(certificate.RawData));
            ProjectManager.Instance.ProjectChanged = true;
            return true;
        }

        public void RemoveCertificate(object certificate)
        {
            if (certificate is X509Certificate2 cert && Certificates.Remove(cert))
            {
                _profile.Certificates.Remove(Convert.ToBase64String(cert.RawData));
                ProjectManager.Instance.ProjectChanged = true;
            }
        }

        #endregion
    }
}
