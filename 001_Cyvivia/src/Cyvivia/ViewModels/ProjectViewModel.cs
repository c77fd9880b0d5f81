/*
 * Checks the current project's settings and, when they pass, opens the save dialog. Save is the
 * entry point and is bound through SaveCommand. It raises RefreshControl, runs the validators that
 * apply to the project's manifest type, and collects every failure message, then shows either
 * SaveProjectWindow or one error box listing them all. Each Validate method reads from
 * ProjectManager.Instance.CurrentProject and returns false with a message. ValidateHostProfile
 * also writes to the profile, clearing SSH fields whose toggles are off, before any of its checks
 * run.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Models;
using Cyvivia.Util;

using Dorvoza.ScriptFramework;
using Dorvoza.ComponentModel;
using Dorvoza.Template;
using AppResources.Properties;

using System.Linq;

using System;
using System.IO;
using System.Windows;

using HostProfiles_Shared;
using Cyvivia.Views;

namespace Cyvivia.ViewModels
{
    using Resources = AppResources.Properties.Resources;
    class ProjectViewModel : ViewModelBase
    {
        #region events

        /// <summary>
        /// Raised at the start of Save, before any validation reads project data.
        /// </summary>
        public event EventHandler RefreshControl;
        #endregion
        #region Constructor

        /// <summary>
        /// Both messages are built once when the instance is created, from the resource strings as
        /// they are at that time.
        /// </summary>
        private string MODERN_THEME_SFONT_SIZE_ERROR_MESSAGE = $"{Resources.ModernTheme}: {Resources.FontSizeMustBeBetween2And400}";
        private string Screen_SFONT_SIZE_ERROR_MESSAGE = $"{Resources.Screens}: {Resources.FontSizeMustBeBetween2And400}";

		/// <summary>
		/// Prefix for every message that ValidateHostProfile returns.
		/// </summary>
		string hostProfileHeader = $"{Resources.HostProfile}: ";
        /// <summary>
        /// Name, company and type are copied from the current project once, and ProjectType later
        /// drives the switch in ValidateHostProfile. SaveCommand is always enabled and saves
        /// without forcing host profile validation.
        /// </summary>
        public ProjectViewModel()
        {
            this.ProjectName = ProjectManager.Instance.CurrentProject.Name;
            this.Company = ProjectManager.Instance.CurrentProject.Company;
            this.ProjectType = ProjectManager.Instance.CurrentProject.Manifest.Type;
            this.SaveCommand = new RelayCommand((p) => this.Save(false), (p) => true);
        }

        #endregion

        #region Public Properties

        private string _projectName;
        public string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                _projectName = value;
                this.OnPropertyChanged("ProjectName");
            }
        }

        private string _company;
        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;
                this.OnPropertyChanged("Company");
            }
        }

        private string _projectType;
        public string ProjectType
        {
            get
            {
                return _projectType;
            }
            set
            {
                _projectType = value;
                this.OnPropertyChanged("ProjectType");
            }
        }

        public ICommand SaveCommand { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs checks in a fixed order and stops at the first failure, putting a header-prefixed
        /// message in messageOut; on success messageOut is empty. Checks shared by all types come
        /// first, then the switch on ProjectType adds checks for that type; a type that matches no
        /// case passes once the shared checks pass. canValidateTunnelAddress only gates the SSH
        /// tunnel address check.
        /// </summary>
        public bool ValidateHostProfile(bool canValidateTunnelAddress, out string messageOut)
        {
            HostProfile profile = ProjectManager.Instance.CurrentProject.Profile;

            // Runs before the checks so that fields of disabled SSH options are already reset, and
            // the tunnel port is 22, when the tunnel checks below read them. The profile is
            // changed even when validation then fails.
            UpdateSSHBasedOnToggle(profile);

            // Host Name
            if (String.IsNullOrWhiteSpace(profile.Name))
            {
                messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidHostName}.";
                return false;
            }

            // Host Port -- if even used
            if (!Utils.IsValidPort(profile.LicenseServerPort))
            {
                messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidPortNumber}.";
                return false;
            }

            // Keyboard Height
            if (!Utils.IsValidKeyboardHeight(profile.KeyboardHeight, profile.KeyboardTransparency))
            {
                messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidKeyboardHeight}.";
                return false;
            }

            // Keyboard Transparency
            if (!Utils.IsValidKeyboardTransparency(profile.KeyboardTransparency))
            {
                messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidKeyboardTransparency}";
                return false;
            }

            switch (ProjectType)
            {
                case "TE":
                    // Emulation Host Address
                    if (String.IsNullOrWhiteSpace(profile.Address))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidHostAddress}.";
                        return false;
                    }
                    // Emulation Host Port
                    if (!Utils.IsValidPort(profile.Port))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidPortNumber}.";
                        return false;
                    }
                    // Emulation Log File Size
                    if (!Utils.IsValidLogSize(profile.LogFileMaxSize))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidMaximumLogFileSize}.";
                        return false;
                    }

                    // Check Scan Terminator
                    if (profile.VTScanTerminator != null)
                    {
                        if (EmulationTypes.VT_Modes.Contains(profile.EmulationType))
                        {
                            if (!Utils.IsValidScanTerminator(profile.VTScanTerminator))
                            {
                                messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidScanTerminator}.";
                                return false;
                            }
                        }
                    }

                    // SSH Tunneling Address
                    var sshTunnelAddress = profile.SSHTunnelAddress;
                    // The tunnel address is required only when tunneling is on, plain SSH is off
                    // and the caller asked for this check; Save passes true.
                    if (!profile.SSH && profile.SSHTunneling && canValidateTunnelAddress)
                    {
                        if (String.IsNullOrEmpty(sshTunnelAddress))
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidSSHTunnelAddress}.";
                            return false;
                        }
                    }

                    // SSH Tunneling Port
                    int sshTunnelPort = profile.SSHTunnelPort;

                    // The tunnel port is checked whenever tunneling is on, whatever the SSH flag
                    // is; with tunneling off, UpdateSSHBasedOnToggle has already set it to 22.
                    if (profile.SSHTunneling)
                    {
                        if (!Utils.IsValidPort(sshTunnelPort))
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidSSHTunnelPortNumber}.";
                            return false;
                        }
                    }

                    // Choosing private key authentication requires a stored key value.
                    if (profile.SSHUsePrivateKey && String.IsNullOrEmpty(profile.SSHPrivateKeyObfuscated))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.SSHPrivateKeyMissing}.";
                        return false;
                    }

                    // ConnectPro Validations
                    var connectProInstances = profile.ConnectProlist.Count;
                    bool hasConnectProEnabled = false;
                    bool allConnectProAddressesValid = true;
                    bool allConnectProPortsValid = true;
                    bool hasValidConnectProEncryption = true;

                    // When SSH or SSL is on for the profile, the loop below requires each enabled
                    // ConnectPro entry to use custom or SSL/TLS encryption.
                    bool atLeastOneConfigured = profile.SSH || profile.SSL;

                    // With OnlyUseConnectPro set, at least one entry must have a type other than
                    // None, so an empty list fails here.
                    if (profile.OnlyUseConnectPro)
                    {
                        // If OnlyUseConnectPro is true at least one needs to have the type specified.
                        for (int i = 0; i < connectProInstances; i++)
                        {
                            if (profile.ConnectProlist[i].Type != ConnectProType.None)
                            {
                                hasConnectProEnabled = true;
                                break;
                            }
                        }

                        // Show error if there is no type specified and OnlyUseConnectPro is true.
                        if (!hasConnectProEnabled)
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidTypeWhenOnlyUsingConnectPro}.";
                            return false;
                        }
                    }

                    // Entries whose type is None are skipped. The loop records failures across all
                    // enabled entries, and the errors are then reported in the order address,
                    // port, encryption, so only the first kind found is returned. For example,
                    // with two entries where the first is None and the second has an empty address
                    // and a bad port, the address message is returned.
                    if (connectProInstances > 0)
                    {
                        // Check all the enabled ConnectPro instances for Address, Port and Encryption values.
                        for (int i = 0; i < connectProInstances; i++)
                        {
                            if (profile.ConnectProlist[i].Type != ConnectProType.None)
                            {
                                if (string.IsNullOrWhiteSpace(profile.ConnectProlist[i].Address))
                                {
                                    allConnectProAddressesValid = false;
                                }

                                if (!Utils.IsValidPort(profile.ConnectProlist[i].Port))
                                {
                                    allConnectProPortsValid = false;
                                }

                                if (atLeastOneConfigured && !profile.ConnectProlist[i].UseCustomEncryption && !profile.ConnectProlist[i].UseSslTlsEncryption)
                                {
                                    hasValidConnectProEncryption = false;
                                }
                            }
                        }

                        // Verify all enabled ConnectPro instances have a valid address value
                        if (!allConnectProAddressesValid)
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidAddressForEachConnectProInstance}.";
                            return false;
                        }

                        // Verify all enabled ConnectPro instances have a valid port value
                        if (!allConnectProPortsValid)
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidConnectProPortBetween}.";
                            return false;
                        }

                        // Verify all enabled ConnectPro instances have valid encryption value selected
                        if (!hasValidConnectProEncryption)
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseSelectConnectProEncryption}.";
                            return false;
                        }
                    }
                    break;
                case "Oracle SIM":
                    // Oracle Host Address
                    if (String.IsNullOrWhiteSpace(profile.Address))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidHostAddress}.";
                        return false;
                    }
                    // Oracle Host Port
                    if (!Utils.IsValidPort(profile.Port))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidPortNumber}.";
                        return false;
                    }
                    // Oracle Log File Size
                    if (!Utils.IsValidLogSize(profile.LogFileMaxSize))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidMaximumLogFileSize}.";
                        return false;
                    }

                    break;
                // For Web projects the address must be a valid URL, and the proxy port is checked
                // only when a proxy server is in use.
                case "Web":
                    // Web URL
                    if (!HostProfileUtils.IsValidURL(profile.Address, false))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidHostAddress}.";
                        return false;
                    }
                    // Web Zoom Level
                    if (!HostProfileUtils.IsValidZoomLevel(profile.WebEmulationParameters.TextSize))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidZoomLevel}.";
                        return false;
                    }
                    // Web Connect Timeout
                    if (!HostProfileUtils.IsValidConnectTimeout(profile.WebEmulationParameters.ConnectTimeout))
                    {
                        messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidConnectTimeoutValue}.";
                        return false;
                    }
                    // Web Proxy Port
                    if (profile.UseProxyServer)
                    {
                        if (!Utils.IsValidPort(profile.ProxyServerPort))
                        {
                            messageOut = hostProfileHeader + $"{AppResources.Properties.Resources.PleaseEnterValidProxyPort}.";
                            return false;
                        }
                    }

                    break;
                default:
                    break;
            }

            messageOut = "";
            return true;
        }

        /// <summary>
        /// A project without a native theme passes. Blank font size text fails. Text that is not a
        /// number parses to 0, and IsValidFontSize then judges 0.
        /// </summary>
        public bool ValidateNativeThemeSettings(out string messageOut)
        {
            var nativeThemeSettings = ProjectManager.Instance.CurrentProject.NativeTheme;
            if (nativeThemeSettings != null)
            {
                int size;
                int.TryParse(nativeThemeSettings.NativeFontSize, out size);
                if (!Utils.IsValidFontSize(size) || string.IsNullOrWhiteSpace(nativeThemeSettings.NativeFontSize))
                {
                    messageOut = Resources.NativeTheme + ": " + Resources.FontSizeMustBeBetween2And400;
                    return false;
                }
            }

            messageOut = "";
            return true;
        }
        /// <summary>
        /// Fails when either the configuration password or the exit password reports IsValid as
        /// false; both cases give the same message.
        /// </summary>
        public bool ValidateGlobalPreferencePasswordsMatch(out string messageOut)
        {
            if (!(ProjectManager.Instance.HostProfileManager.GlobalPreferences.ConfigPassword.IsValid && ProjectManager.Instance.HostProfileManager.GlobalPreferences.ExitPassword.IsValid))
            {
                messageOut = Resources.PasswordsDoNotMatch;
                return false;
            }

            messageOut = "";
            return true;
        }

        /// <summary>
        /// Unlike the other validators, this one does not stop at the first problem. The theme
        /// template and all rule templates are scanned, and their messages are joined with
        /// newlines. The Themes template adds at most one message.
        /// </summary>
        public bool ValidateModernThemeSettings(out string messageOut)
        {
            bool valid = true;
            messageOut = String.Empty;
            ScreenTemplate themeScreenTemplate = ProjectManager.Instance.CurrentProject.Themes;
            if (!isFontSizeValid(themeScreenTemplate))
            {
                messageOut = MODERN_THEME_SFONT_SIZE_ERROR_MESSAGE;
                valid = false;
            }
            Templates templates = ProjectManager.Instance.CurrentProject.Rules;
            if (templates != null)
            {
                int groups = templates.CountGroup;
                int instances = templates.CountTemplates;
                // Every group is scanned over the same number of template indexes, taken from
                // CountTemplates.
                for (int g = 0; g < groups; ++g)
                {
                    for (int i = 0; i < instances; ++i)
                    {
                        ScreenTemplate template = templates.FindScreenTemplateByIndex(g, i);
                        if (!isFontSizeValid(template))
                        {
                            if (String.IsNullOrEmpty(messageOut))
                            {
                                messageOut = Screen_SFONT_SIZE_ERROR_MESSAGE;
                            }
                            else
                            {
                                messageOut += "\n" + Screen_SFONT_SIZE_ERROR_MESSAGE;
                            }
                            valid = false;
                            // Break leaves only the inner loop, so each group adds at most one
                            // screen message. With three groups that each hold a bad template,
                            // messageOut gets three screen lines after any theme line.
                            break;
                        }
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// File names are compared case-insensitively across the project's web resources and every
        /// script's resources, and any name seen more than once fails.
        /// </summary>
        public bool ValidateResources(out string messageOut)
        {
            var resourceFiles = ProjectManager.Instance.CurrentProject.WebResourceListInfo;
            var rules = ProjectManager.Instance.CurrentProject.Scripts;

            // Project resource names can carry a path, so only the file name part is kept; script
            // resource file names are used as they are.
            var projectResourceFiles = resourceFiles.Select(r => System.IO.Path.GetFileName(r.Name).ToLowerInvariant());
            var scriptResourceFiles = rules.SelectMany(s => s.Resources).Select(r => r.FileName.ToLowerInvariant());

            // Grouping by the lowered name finds repeats within one source as well as across both.
            // For example, Logo.PNG in the project and logo.png in a script both become logo.png,
            // which is listed once.
            List<string> duplicates =
                        projectResourceFiles.Concat(scriptResourceFiles)
                           .GroupBy(x => x)
                           .Where(g => g.Count() > 1)
                           .Select(g => g.Key)
                           .ToList();

            if (duplicates.Count > 0)
            {
                messageOut = string.Format(Resources.DuplicateResourceFilesFound, string.Join(", ", duplicates));
                return false;
            }

            messageOut = string.Empty;
            return true;
        }

        /// <summary>
        /// Returns false at the first HTML component whose font size fails IsValidFontSize. A null
        /// template, or one with no HTML components, passes.
        /// </summary>
        private bool isFontSizeValid(ScreenTemplate settings)
        {
            if (settings != null)
            {
                int count = settings.Count;
                IComponent component;
                for (int i = 0; i < count; i++)
                {
                    component = settings.GetComponent(i);
                    if (component is IHtmlTag)
                    {
                        IHtmlTag tag = component as IHtmlTag;
                        // A custom font size takes precedence over the size from the component's
                        // style.
                        var fontSize = tag.CustomFontSize == null ? ComponentStyle.GetStyleFontSizeString(tag) : tag.CustomFontSize;
                        int size;
                        // A null size skips the check below; a non-numeric size parses to 0 and is
                        // checked as 0.
                        int.TryParse(fontSize, out size);
                        if (fontSize != null && !Utils.IsValidFontSize(size))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Resets values of SSH options that are switched off. With neither SSH nor tunneling on,
        /// the auto-login credentials and public keys are cleared. Without tunneling, the tunnel
        /// port goes back to 22 and the address is emptied. A null profile is left alone.
        /// </summary>
        private void UpdateSSHBasedOnToggle(HostProfile profile)
        {
            if (profile != null)
            {
                if (!profile.SSH && !profile.SSHTunneling)
                {
                    profile.SSHAutoLoginUser = String.Empty;
                    profile.SSHAutoLoginPassword = String.Empty;
                    profile.SSHPublicKeys = new List<HostProfile.SshPublicKeyDetail>();
                }

                if (!profile.SSHTunneling)
                {
                    profile.SSHTunnelPort = 22;
                    profile.SSHTunnelAddress = String.Empty;
                }
            }
        }

        /// <summary>
        /// 
        /// Performs project settings validations, when everything seems to be ok save the project.
        /// 
        /// </summary>       
        public bool Save(bool forceValidate)
        {
            // Subscribers run before anything is validated.
            RefreshControl?.Invoke(this, new EventArgs());

            List<string> errors = new List<string>();
            string messageOut = "";
            String errorSource = Resources.Input;
            // Global projects only check the global preference passwords. All other projects run
            // the host profile, native theme, modern theme and resource checks, and each failing
            // check adds its message.
            if (ProjectManager.Instance.CurrentProject.Manifest.Type != "Global")
            {
                // With forceValidate false, as from SaveCommand, the host profile is checked only
                // when ProjectManager says this project requires one.
                if (forceValidate || ProjectManager.Instance.RequireHostProfile(ProjectManager.Instance.CurrentProject))
                {
                    if (!ValidateHostProfile(true, out messageOut))
                    {
                        errors.Add(messageOut);
                    }
                }

                // This compares the profile's emulation type, not the manifest type, so the native
                // theme is checked for every emulation type other than WEB and ORACLE SIM.
                if (ProjectManager.Instance.CurrentProject.Profile.EmulationType != "WEB" &&
                    ProjectManager.Instance.CurrentProject.Profile.EmulationType != "ORACLE SIM" &&
                    !ValidateNativeThemeSettings(out messageOut))
                {
                    errors.Add(messageOut);
                }

                if (!ValidateModernThemeSettings(out messageOut))
                {
                    errors.Add(messageOut);
                }

                if (!ValidateResources(out messageOut))
                {
                    errors.Add(messageOut);
                }
            }
            else
            {
                if (!ValidateGlobalPreferencePasswordsMatch(out messageOut))
                {
                    errors.Add(messageOut);
                }
            }

            // Returns true once the modal save dialog closes, whatever the user did in it.
            if (errors.Count == 0)
            {
                SaveProjectWindow saveProjectWindow = new SaveProjectWindow();
                saveProjectWindow.ShowDialog();
                return true;
            }

            // All collected messages go into one error box, one per line, with a title built from
            // the input source.
            string displayMessage = string.Join("\n", errors);
            ShowErrorMB(errorSource, displayMessage);
            return false;
        }

        private void ShowErrorMB(string errorSource, string errorMessage)
        {
            MessageBox.Show(errorMessage, errorSource + " " + Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion
    }
}
