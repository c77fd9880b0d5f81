/*
 * Code-behind for the host profile page, which also serves as the global preferences page. The
 * constructor loads the profile through a new HostProfileViewModel, fills the combo box lists and
 * the password boxes that bindings cannot reach, and hooks bubbling edit events so that user
 * changes mark the current project as changed. OnInitialized, called from InitializeComponent,
 * shows or hides controls by the project manifest type, and TabItemSelectedChange reports the
 * selected tab to ProjectManager as the current view. The remaining handlers filter keyboard
 * input, keep the SSH, SSH tunnel and SSL toggles mutually exclusive, and add or remove
 * certificates, SSH keys and the configuration and exit passwords through the view model.
 */
using AppResources;
using HostProfiles_Shared;
using Cyvivia.Classes;
using Cyvivia.Resources;
using Cyvivia.Resources.Controls;
using Cyvivia.Util;
using Cyvivia.ViewModels;
using Cyvivia.Views.Dialogs;
using log4net;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cyvivia.Views
{
    using Properties = AppResources.Properties;

    /// <summary>
    /// Interaction logic for HostProfileView.xaml
    /// </summary>
    public partial class HostProfileView : UserControl
    {

        public HostProfileView()
        {
            // InitializeComponent builds the XAML tree and, through OnInitialized below, sets the
            // visibility of controls for the manifest type before any data is bound.
            InitializeComponent();
            // The profile must be read before anything below touches model.Profile, since
            // PrinterProfileView.SetProfile and FillPassword read from it right after the
            // DataContext is set.
            HostProfileViewModel model = new HostProfileViewModel();
            // get the user profile
            model.ReadProfileCommand.Execute(null);
            // The combo boxes get their items before the DataContext, so each bound selection
            // finds its item instead of being left empty.
            EmTypeCombo.ItemsSource = EmulationTypes.TETypeList;
            ScreenRotationComboBox.ItemsSource = Enum.GetValues(typeof(ScreenRotation));
            // GlobalPreferences.MaximumSessions starts at 4, the most sessions offered.
            maxSessions.ItemsSource = Enumerable.Range(1, 4);
            // The items are in the order of the values HostProfile.VoiceProvider stores.
            SpeechProvidersComboBox.ItemsSource = Enum.GetValues(typeof(SpeechProviderItem));
            // The recognition languages the deployment knows: ENU and SPM need no voice package
            // (ProjectManager.DeployProject), VoiceResourceFilter picks the model files of the others.
            VoiceRecognitionLanguageComboBox.ItemsSource = new[] { "ENU", "SPM", "PTP", "IDI", "JPJ", "CAH", "MNC" };
            this.DataContext = model;

            // The printer sub-view receives the same profile object; later profile changes reach
            // it through the ProfileChanged subscription below.
            PrinterProfileView.SetProfile(model.Profile);
            // The boxes are filled before the edit handlers are added below, and while none has
            // keyboard focus, so filling them does not mark the project changed.
            FillPassword(AutoLoginWebPassword, model.Profile.AutoLoginPasswordObfuscated);
            FillPassword(AutoLoginPasswordResponse, model.Profile.AutoLoginPasswordObfuscated);
            FillPassword(AutoLoginPassword, model.Profile.AutoLoginPasswordObfuscated);
            FillPassword(SSHPassword, model.Profile.SSHAutoLoginPasswordObfuscated);

            // Controls bound straight to the profile pass no view model setter, so the page marks
            // the project changed on each value the user changes in it.
            AddHandler(TextBoxBase.TextChangedEvent, new RoutedEventHandler(ValueEdited));
            AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ValueEdited));
            AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(ValueEdited));
            AddHandler(Selector.SelectionChangedEvent, new RoutedEventHandler(ValueEdited));
            AddHandler(PasswordBox.PasswordChangedEvent, new RoutedEventHandler(ValueEdited));

            // ProfileChanged forwards each change to the printer sub-view, so it follows the
            // profile this page shows.
            model.ProfileChanged += PrinterProfileView.OnProfileChanged;
            // The view model can report a deleted private key on its own; it gets the same toast
            // that RemovePrivateKey_Click shows.
            model.ShowDeletedPrivateKeyToast += DisplayPrivateKeyRemovedToast;
            // A host key download that times out reports its message in a modal error box on this
            // page.
            model.ShowHostKeyDownloadTimeOut += (str) =>
            {
                MessageBox.Show(str, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            };
            // The starting view matches the tab control OnInitialized shows: global preferences
            // for a "Global" manifest, the host profile page for any other type.
            ProjectManager.Instance.CurrentView = (ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
                ? ViewType.GlobalPreferences
                : ViewType.HostProfile;
        }

        /// <summary>
        /// Returns null if the DataContext is ever something other than a HostProfileViewModel; the
        /// handlers below use it without a null check.
        /// </summary>
        public HostProfileViewModel ViewModel => DataContext as HostProfileViewModel;

        /// <summary>
        /// Bindings fill the controls while they have no keyboard focus; the user changes a value
        /// in the control that has it. Of the selections only a combo box's is a value, not a tab
        /// or a scanner row; typing in the SSH key dialog, which adds its key itself, is none.
        /// </summary>
        private void ValueEdited(object sender, RoutedEventArgs e)
        {
            // Example: switching tabs raises SelectionChanged with a TabControl as source, so
            // nothing is marked; checking a toggle by mouse raises Checked from the focused toggle
            // and marks the project changed, while toggles unchecked in code by the SSH handlers
            // lack focus and are not counted.
            if (e.OriginalSource is Control control && control.IsKeyboardFocusWithin
                && (e.RoutedEvent != Selector.SelectionChangedEvent || control is ComboBox)
                && !AddSshDialog.IsAncestorOf(control))
            {
                ProjectManager.Instance.ProjectChanged = true;
            }
        }

        /// <summary>
        /// A PasswordBox has no bindable password. Setting one raises PasswordChanged, so an
        /// unset password is left unset rather than stored as an empty one.
        /// </summary>
        private static void FillPassword(PasswordBox box, string password)
        {
            if (!string.IsNullOrEmpty(password))
            {
                box.Password = password;
            }
        }

        /// <summary>
        /// The web, prompt and 5250 password boxes all hold the one auto-login password.
        /// </summary>
        private void AutoLoginPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The value comes from whichever of the three boxes raised the event, so the box
            // edited last sets the shared password.
            ViewModel.Profile.AutoLoginPasswordObfuscated = (sender as PasswordBox).Password;
        }

        private void SSHPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The SSH password goes to its own profile field and is read from the named box rather
            // than from sender.
            ViewModel.Profile.SSHAutoLoginPasswordObfuscated = SSHPassword.Password;
        }

        /// <summary>
        /// Runs inside InitializeComponent, before the constructor sets the DataContext, so only
        /// the manifest type decides what shows here; a type not checked below keeps the visibility
        /// set in the XAML.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // A web project hides the terminal controls (connection security, emulation type,
            // languages, code pages, answerback, the native and input toggles, port, logging and
            // menu keys), swaps the terminal scan terminator for the web one, and shows the cache,
            // cookie and zoom settings.
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Web")
            {
                SSL.Visibility = Visibility.Collapsed;
                SSH.Visibility = Visibility.Collapsed;
                ConnectPro.Visibility = Visibility.Collapsed;
                EmulationTypeLabel.Visibility = Visibility.Collapsed;
                EmTypeCombo.Visibility = Visibility.Collapsed;
                ServerLanguageLabel.Visibility = Visibility.Collapsed;
                DisplayLanguageComboBox.Visibility = Visibility.Collapsed;
                DisplayLanguageLabel.Visibility = Visibility.Collapsed;
                CodePagesComboBox.Visibility = Visibility.Collapsed;
                VTAnswerBackLabel.Visibility = Visibility.Collapsed;
                VTAnswerBackTextBox.Visibility = Visibility.Collapsed;
                NativeToggleLabel.Visibility = Visibility.Collapsed;
                NativeToggle.Visibility = Visibility.Collapsed;
                AllowSwitchToggleLabel.Visibility = Visibility.Collapsed;
                AllowSwitchToggle.Visibility = Visibility.Collapsed;
                AutoNativeToggleLabel.Visibility = Visibility.Collapsed;
                AutoNativeToggle.Visibility = Visibility.Collapsed;
                PredictiveToggleLabel.Visibility = Visibility.Collapsed;
                PredictiveToggle.Visibility = Visibility.Collapsed;
                CarriageToggleLabel.Visibility = Visibility.Collapsed;
                CarriageToggle.Visibility = Visibility.Collapsed;
                PortLabel.Visibility = Visibility.Collapsed;
                Port.Visibility = Visibility.Collapsed;
                LoggingToggleLabel.Visibility = Visibility.Collapsed;
                LoggingToggle.Visibility = Visibility.Collapsed;
                LogMaxSizeLabel.Visibility = Visibility.Collapsed;
                LogMaxSize.Visibility = Visibility.Collapsed;
                ScanTerminatorTextTE.Visibility = Visibility.Collapsed;
                ScanTerminatorLabelTE.Visibility = Visibility.Collapsed;
                ScanTerminatorTextWeb.Visibility = Visibility.Visible;
                ScanTerminatorLabelWEB.Visibility = Visibility.Visible;
                MenuUpLabel.Visibility = Visibility.Collapsed;
                MenuUpKey.Visibility = Visibility.Collapsed;
                MenuDownLabel.Visibility = Visibility.Collapsed;
                MenuDownKey.Visibility = Visibility.Collapsed;
                ClearCacheLabel.Visibility = Visibility.Visible;
                ClearCacheToggle.Visibility = Visibility.Visible;
                ClearCookiesLabel.Visibility = Visibility.Visible;
                ClearCookiesToggle.Visibility = Visibility.Visible;
                DefaultZoomLevelLabel.Visibility = Visibility.Visible;
                DefaultZoomLevelStackPanel.Visibility = Visibility.Visible;
            }
			
			// The three checks compare against different strings, so at most one branch runs; a
			// global project shows the global tab control in place of the host profile tabs.
			if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
            {
                HostProfileDetails.Visibility = Visibility.Collapsed;
                GlobalPrefTabControl.Visibility = Visibility.Visible;
				GlobalAnalyticsTabItem.Visibility = Visibility.Collapsed; // Hiding the Analytics functionality.
            }
            // This type hides the auto-login and voice tabs and most terminal controls, hides both
            // scan terminator fields, yet shows the port.
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Oracle SIM")
            {
                AutoLoginTabItem.Visibility = Visibility.Collapsed;
                SSH.Visibility = Visibility.Collapsed;
                ConnectPro.Visibility = Visibility.Collapsed;
                HardwareBackButtonLabel.Visibility = Visibility.Collapsed;
                HardwareBackButtonKey.Visibility = Visibility.Collapsed;
                EmulationTypeLabel.Visibility = Visibility.Collapsed;
                EmTypeCombo.Visibility = Visibility.Collapsed;
                ServerLanguageLabel.Visibility = Visibility.Collapsed;
                DisplayLanguageComboBox.Visibility = Visibility.Collapsed;
                DisplayLanguageLabel.Visibility = Visibility.Collapsed;
                CodePagesComboBox.Visibility = Visibility.Collapsed;
                VTAnswerBackLabel.Visibility = Visibility.Collapsed;
                VTAnswerBackTextBox.Visibility = Visibility.Collapsed;
                AutoNativeToggleLabel.Visibility = Visibility.Collapsed;
                AutoNativeToggle.Visibility = Visibility.Collapsed;
                PredictiveToggleLabel.Visibility = Visibility.Collapsed;
                PredictiveToggle.Visibility = Visibility.Collapsed;
                CarriageToggleLabel.Visibility = Visibility.Collapsed;
                CarriageToggle.Visibility = Visibility.Collapsed;
                NativeToggleLabel.Visibility = Visibility.Collapsed;
                NativeToggle.Visibility = Visibility.Collapsed;
                PortLabel.Visibility = Visibility.Visible;
                Port.Visibility = Visibility.Visible;
                ScanTerminatorTextTE.Visibility = Visibility.Collapsed;
                ScanTerminatorLabelTE.Visibility = Visibility.Collapsed;
                ScanTerminatorTextWeb.Visibility = Visibility.Collapsed;
                ScanTerminatorLabelWEB.Visibility = Visibility.Collapsed;
                MenuUpLabel.Visibility = Visibility.Collapsed;
                MenuUpKey.Visibility = Visibility.Collapsed;
                MenuDownLabel.Visibility = Visibility.Collapsed;
                MenuDownKey.Visibility = Visibility.Collapsed;
                ClearCacheLabel.Visibility = Visibility.Collapsed;
                ClearCacheToggle.Visibility = Visibility.Collapsed;
                ClearCookiesLabel.Visibility = Visibility.Collapsed;
                ClearCookiesToggle.Visibility = Visibility.Collapsed;
                DefaultZoomLevelLabel.Visibility = Visibility.Collapsed;
                DefaultZoomLevelStackPanel.Visibility = Visibility.Collapsed;
                VoiceTabItem.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Checking SSH unchecks the SSH tunnel and SSL toggles so that only one connection mode
        /// stays on; setting IsChecked in code raises Checked and Unchecked but not Click, so the
        /// other toggles' click handlers do not run.
        /// </summary>
        private void SShToggle_OnClick(object sender, RoutedEventArgs e)
        {
            // Toast needs to show when the port number is changed
            bool enabled = (sender as ToggleButton).IsChecked.Value;
            // A port toast appears only when the view model's port equals the compared value after
            // the click: SSH turned on with Port 22 shows the SSH message, turned off with Port 23
            // shows the default one, any other port shows nothing.
            if (enabled)
            {
                if (ViewModel.Port == 22)
                {
                    ShowToast(Properties.Resources.TheHostPortHasBeenChangedSSH);
                }
                SShTunnelToggle.IsChecked = false;
                SSLToggle.IsChecked = false;
            }
            else
            {
                if (ViewModel.Port == 23)
                {
                    ShowToast(Properties.Resources.TheHostPortHasBeenChangedDefault);
                }
            }
        }

        /// <summary>
        /// Enabling the tunnel turns the other two modes off and shows the default port toast when
        /// the port is 23; disabling it shows nothing and touches no other toggle.
        /// </summary>
        private void SShTunnelToggle_OnClick(object sender, RoutedEventArgs e)
        {
            // Toast needs to show when the port number is changed
            bool enabled = (sender as ToggleButton).IsChecked.Value;
            if (enabled)
            {
                if (ViewModel.Port == 23)
                {
                    ShowToast(Properties.Resources.TheHostPortHasBeenChangedDefault);
                }
                SShToggle.IsChecked = false;
                SSLToggle.IsChecked = false;
            }
        }

        /// <summary>
        /// Enabling SSL with Port 992 shows the SSL toast; disabling it compares against 1000 for a
        /// studio project and 23 for any other, each with the default port toast.
        /// </summary>
        private void SSLToggle_Click(object sender, RoutedEventArgs e)
        {
            // Toast needs to show when the port number is changed
            bool enabled = (sender as ToggleButton).IsChecked.Value;
            if (enabled)
            {
                if (ViewModel.Port == 992)
                {
                    ShowToast(Properties.Resources.TheHostPortHasBeenChangedSSL);
                }
                SShToggle.IsChecked = false;
                SShTunnelToggle.IsChecked = false;
            }
            else
            {
                if (ViewModel.IsStudioProject)
                {
                    if (ViewModel.Port == 1000)
                    {
                        ShowToast(Properties.Resources.TheHostPortHasBeenChangedDefault);
                    }
                }
                else
                {
                    if (ViewModel.Port == 23)
                    {
                        ShowToast(Properties.Resources.TheHostPortHasBeenChangedDefault);
                    }
                }
            }
        }

        /// <summary>
        /// Swallows every Space key press before the text box handles it, so spaces cannot be
        /// typed, whatever the text input filters below accept.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = e.Key == Key.Space;
        }

        /// <summary>
        /// The typed text is dropped unless Utils.IsValidHexString accepts it; text already in the
        /// box is not rechecked.
        /// </summary>
        private void TextBoxValidateHex_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Utils.IsValidHexString(e.Text);
        }

        /// <summary>
        /// Validates the number input only and provides the overflow checking in case the event is handled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValidateNumbersWithOverflowChecking(object sender, TextCompositionEventArgs e)
        {
            // The digit filter runs first; if it rejects the text, CheckForOverflow cannot parse
            // e.Text and returns, leaving the rejection in place.
            TextBoxValidateNumbersOnly(sender, e);
            CheckForOverflow(sender, e);
        }

        private void TextBoxValidateNumbersOnly(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any character other than an ASCII digit, so "5" passes while
            // "5a" or "-" is rejected; empty text passes.
            Regex r = new Regex("[^0-9]+"); // datatype is decimal
            e.Handled = r.IsMatch(e.Text);
        }

        /// <summary>
        /// Checks for potential overflow inputs and overwrites the value in case of overflow.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckForOverflow(object sender, TextCompositionEventArgs e)
        {
            // Only text boxes are checked; an empty or non-numeric box returns at the first
            // TryParse, and a lone digit cannot overflow an int anyway.
            if (!(sender is TextBox tb))
                return;

            int parsedValue = 0;
            int incomingValue = 0;

            if (!int.TryParse(tb.Text, out parsedValue))
            {
                return;
            }

            if (!int.TryParse(e.Text, out incomingValue))
            {
                return;
            }

            try
            {
                checked
                {
                    // Treats the typed digit as appended to the current text. Example: "214748364"
                    // followed by "8" gives 2147483640 + 8, which exceeds int.MaxValue
                    // (2147483647) and throws inside the checked block; the sum itself is never
                    // used.
                    int currentValue = parsedValue * 10 + incomingValue;
                }
            }
            catch (OverflowException)
            {
                // The keystroke is dropped and the box is reset by its name: LogMaxSize to 1024,
                // Port to 23, any other to 1. Setting Text raises TextChanged, which ValueEdited
                // counts as a user edit while the box has focus.
                e.Handled = true;

                // Overwrite the value.
                if (tb.Name == "LogMaxSize")
                {
                    tb.Text = "1024";
                }
                else if (tb.Name == "Port")
                {
                    tb.Text = "23";
                }
                else
                {
                    // Reset the value to a default of 1.
                    tb.Text = "1";
                }
            }
        }

        /// <summary>
        /// Selecting all content on focus lets typed input replace the old value; e.Source is
        /// tested so one handler serves text and password boxes alike.
        /// </summary>
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.Source is TextBox)
            {
                (e.Source as TextBox).SelectAll();
            }
            else if (e.Source is PasswordBox)
            {
                (e.Source as PasswordBox).SelectAll();
            }
        }

        private void VtScanTerminator_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only VT emulation restricts input: the unanchored pattern accepts text containing 0,
            // d, D, 9 or a backslash anywhere, so a single keystroke must be one of those; other
            // emulations accept any text.
            if (ViewModel.IsVTEmulation)
            {
                Regex r = new Regex(@"[0dD9\\]");
                e.Handled = !r.IsMatch(e.Text);
            }
        }

        private void MenuElementVisibility_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern is anchored, so the whole input must be hex digits: "A" passes, "G" and
            // empty text are rejected.
            Regex r = new Regex(@"^[0-9A-Fa-f]+$"); // datatype is hex
            e.Handled = !r.IsMatch(e.Text);
        }

        private void VTAnswerBack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        private void WorkstationID_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        private void CodePagesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            // When the selection is cleared, for example after the item list changes, the first
            // code page is selected again; the SelectionChanged this raises sees index 0 and
            // changes nothing more.
            if (cb.SelectedIndex == -1)
            {
                cb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Only .cer, .crt and .pem files are offered. A file that fails to import, or any
        /// exception from AddCertificate, ends in the invalid certificate error box; AddCertificate
        /// returning false means a duplicate and gives a toast instead.
        /// </summary>
        private void AddCertificate_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "*.cer *.crt *.pem|*.cer;*.crt;*.pem";
            if (fd.ShowDialog() == true)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                try
                {
                    certificate.Import(fd.FileName);
                    if (!(DataContext as HostProfileViewModel).AddCertificate(certificate))
                    {
                        ShowToast(Properties.Resources.DuplicateCertificate);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.InvalidCertificateErrorMessage, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        private void AddSshPublicKey_Click(object sender, RoutedEventArgs e)
        {
            // Shows the inline SSH key dialog; BackgroundRectangle_MouseUp hides it again, and
            // typing inside it does not mark the project changed.
            AddSshDialog.Visibility = Visibility.Visible;
        }

        private void RemoveCertificate_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as HostProfileViewModel;
            // Get the cert from the binding
            var cert = (sender as System.Windows.Controls.Button).DataContext;
            // The button's DataContext is the certificate it was bound with, and the view model
            // receives it untyped.
            vm.RemoveCertificate(cert);
        }

        private void RemoveSshPublicKey_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as HostProfileViewModel;
            // As with certificates, the key to remove is the button's own DataContext.
            var key = (sender as System.Windows.Controls.Button).DataContext;
            vm.RemoveSshPublicKey(key);
        }

        private void AddPrivateKey_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as HostProfileViewModel;
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "All files (*.*)|*.*";
            if (fd.ShowDialog() == true)
            {
                try
                {
                    // The whole file is read as text; read errors and exceptions from validation
                    // fall to the catch below and show the exception message.
                    string keyContents = System.IO.File.ReadAllText(fd.FileName);

                    // IsValidPrivateKey takes the text by ref, so the OK branch stores the text as
                    // that call left it, which need not match the file byte for byte.
                    switch (HostProfileUtils.IsValidPrivateKey(ref keyContents, null))
                    {

                        case SshPrivateKey.PrivateKeyStates.PrivateKeyNotSupported:
                            MessageBox.Show($"{Properties.Resources.SSHPrivateKeyTypeNotSupported}.", Properties.Resources.Error);
                            break;

                        case SshPrivateKey.PrivateKeyStates.MissingPassphrase:
                            // A key that needs a passphrase goes through SshPassphraseDialog;
                            // cancelling stores nothing, while acceptance stores the key and
                            // passphrase as the SshPrivateKey object holds them after the dialog.
                            SshPrivateKey passphraseCheckKey = new SshPrivateKey(keyContents);
                            SshPassphraseDialog dlg = new SshPassphraseDialog(passphraseCheckKey);
                            bool? accepted = dlg.ShowDialog();
                            if (accepted != true)
                            {
                                break;
                            }
                            vm.SSHPrivateKey = passphraseCheckKey.PrivateKey;
                            vm.SSHPrivateKeyPassphrase = passphraseCheckKey.Passphrase;
                            ShowToast(Properties.Resources.SSHPrivateKeyAdded);
                            break;

                        case SshPrivateKey.PrivateKeyStates.OK:
                            vm.SSHPrivateKey = keyContents;
                            ShowToast(Properties.Resources.SSHPrivateKeyAdded);
                            break;

                        // Any state not listed is treated as an invalid key.
                        default:
                        case SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid:
                            MessageBox.Show($"{Properties.Resources.SSHPrivateKeyInvalid}!", Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.Error);
                }
            }
        }

        /// <summary>
        /// Clears the key and its passphrase together, so no passphrase is left without a key, then
        /// shows the removal toast.
        /// </summary>
        private void RemovePrivateKey_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as HostProfileViewModel;
            vm.SSHPrivateKey = string.Empty;
            vm.SSHPrivateKeyPassphrase = string.Empty;
            DisplayPrivateKeyRemovedToast();
        }

        /// <summary>
        /// Equal boxes, including both empty, count as a match and hand the password to
        /// UpdateConfigPassword; a mismatch flags the view model and marks the stored global config
        /// password invalid directly.
        /// </summary>
        private void ConfigPasswordCompare(object sender, RoutedEventArgs e)
        {
            if (passwordBox.Password == confirmPasswordBox.Password)
            {
                ViewModel.ConfigPasswordsMatch = true;
                ViewModel.UpdateConfigPassword(passwordBox.Password);
            }
            else
            {
                ViewModel.ConfigPasswordsMatch = false;
                ProjectManager.Instance.HostProfileManager.GlobalPreferences.ConfigPassword.IsValid = false;
            }
        }

        /// <summary>
        /// Same steps as ConfigPasswordCompare, for the exit password boxes and
        /// GlobalPreferences.ExitPassword.
        /// </summary>
        private void ExitPasswordCompare(object sender, RoutedEventArgs e)
        {
            if (exitPasswordBox.Password == confirmExitPasswordBox.Password)
            {
                ViewModel.ExitPasswordsMatch = true;
                ViewModel.UpdateExitPassword(exitPasswordBox.Password);
            }
            else
            {
                ViewModel.ExitPasswordsMatch = false;
                ProjectManager.Instance.HostProfileManager.GlobalPreferences.ExitPassword.IsValid = false;
            }
        }

        /// <summary>
        /// Runs on each key release. Only the first box's text becomes ConfigPassword; whether the
        /// confirm box agrees is decided by ConfigPasswordCompare.
        /// </summary>
        private void ConfigPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // If both password boxes are empty, restore the stored password
            if ((passwordBox.Password == string.Empty) &&
                (confirmPasswordBox.Password == String.Empty))
            {
                ViewModel.ConfigPasswordChanged = false;
                ViewModel.RestoreConfigPassword();
            }
            else
            {
                // Set ConfigPasswordChanged to true
                ViewModel.ConfigPasswordChanged = true;
                // Set the viewmodel proertty of the updated string
                ViewModel.ConfigPassword = passwordBox.Password;
            }
        }

        /// <summary>
        /// Unlike the config password, clearing both exit boxes does not restore the stored value;
        /// every key release marks the exit password changed.
        /// </summary>
        private void ExitPassword_KeyUp(object sender, KeyEventArgs e)
        {
            ViewModel.ExitPasswordChanged = true;
            ViewModel.ExitPassword = exitPasswordBox.Password;
        }

		/// <summary>
		/// Keeps the first voice provider column as wide as the first column of the other grid, so
		/// the two grids stay aligned as that grid resizes.
		/// </summary>
		private void SpeakeasyGrid_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			VoiceProviderColumn0.Width = new GridLength(SpeakEasyColumn0.ActualWidth);
		}

		/// <summary>
		/// Each call creates and shows a new ToastNotification with the given text.
		/// </summary>
		private void ShowToast(string text)
        {
            var toastNotification = new ToastNotification
            {
                NotificationTextBlock = { Text = text }
            };
            toastNotification.Show();
        }
        /// <summary>
        /// Displays pop up text to show SSH private key has been remvoed from host profile.
        /// </summary>
        private void DisplayPrivateKeyRemovedToast()
        {
            ShowToast(Properties.Resources.SSHPrivateKeyRemoved);
        }

        private void TabItemSelectedChange(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged from a combo box inside a tab bubbles up with that combo box as
            // e.Source, so only the tab control's own changes pass; events before initialisation
            // ends are ignored, and the constructor sets the first view itself.
            if (!(e.Source is TabControl) || !IsInitialized)
                return;

            // Maps the selected host profile tab to its ViewType; if none of the listed tabs is
            // selected, the current view stays as it was.
            if (sender as TabControl == HostProfileDetails)
            {
                if (HostProfileTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.HostProfile;
                }
                else if (ProxyServerTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.ProxyServer;
                }
                else if (AutoLoginTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.AutoLogin;
                }
                else if (AuthorizationTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Authorization;
                }
                else if (KeyboardTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Keyboard;
                }
                else if (LoggingTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Logging;
                }
                else if (ModeTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Mode;
                }
                else if (NavigationTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Navigation;
                }
                else if (SecurityTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Security;
                }
                else if (ScannerTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Scanner;
                }
                else if (PrinterTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Printing;
                }
                else if (VoiceTabItem.IsSelected)
                {
                    ProjectManager.Instance.CurrentView = ViewType.Voice;
                }
            }
            // In the global tab control only the global preferences tab sets a view; selecting
            // another tab there leaves the current view unchanged.
            if (sender as TabControl == GlobalPrefTabControl && GlobalPreferencesTabItem.IsSelected)
            {
                ProjectManager.Instance.CurrentView = ViewType.GlobalPreferences;
            }
        }

        /// <summary>
        /// A mouse release on the background rectangle hides the SSH key dialog that
        /// AddSshPublicKey_Click opened.
        /// </summary>
        private void BackgroundRectangle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            AddSshDialog.Visibility = Visibility.Collapsed;
        }
    }
}
