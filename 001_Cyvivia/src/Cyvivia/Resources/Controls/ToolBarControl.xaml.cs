/*
 * Code-behind for a toolbar that turns its button and radio-button clicks into public events, so
 * the hosting view decides what each action does. Navigation buttons that leave the scripting view
 * first ask ScriptTracker whether scripting may be left. If it refuses, the selection moves back
 * to the scripts button and no event is raised. The Select methods let the host switch sections
 * from code by checking the button and raising the matching event themselves. The Enable
 * properties only keep flags in private fields for the host or the markup to read.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Dorvoza.ScriptFramework;
using System.Windows.Controls.Primitives;
using AppResources.Properties;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ToolBarControl.xaml
    /// </summary>
    public partial class ToolBarControl : UserControl
    {
        public ToolBarControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting IsChecked from code does not raise the Click event, so these methods raise the
        /// show event directly. They also skip the CanLeaveScriptScreen check that the click
        /// handlers apply.
        /// </summary>
        public void SelectSettings()
        {
            rbSettings.IsChecked = true;
            ShowSettingsHandler(this, EventArgs.Empty);
        }

        public void SelectHostProfiles()
        {
            rbHostProfiles.IsChecked = true;
            ShowHostProfilesHandler(this, EventArgs.Empty);
        }

        public void SelectScripts()
        {
            rbScripts.IsChecked = true;
            ShowScriptsHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unchecks the screens, keyboards, settings and host profiles buttons, so that after a
        /// refused navigation only the scripts button shows as selected.
        /// </summary>
        private void Reset()
        {
            rbScreens.IsChecked = false;
            rbKeyboards.IsChecked = false;
            rbSettings.IsChecked = false;
            rbHostProfiles.IsChecked = false;
        }

        /// <summary>
        /// Returns whether the user may leave the scripting view. On refusal it restores the radio
        /// selection to scripts, because the clicked radio button is already checked by the time
        /// its Click handler runs.
        /// </summary>
        private bool CanLeaveScriptScreen()
        {
            bool bCanLeaveScriptScreen = ScriptTracker.Instance.TryLeaveScripting();

            if (!bCanLeaveScriptScreen)
            {
                Reset();
                rbScripts.IsChecked = true;
            }

            return bCanLeaveScriptScreen;
        }

        /// <summary>
        /// Plain flag with no change notification; setting it stores the value and does nothing
        /// else in this code.
        /// </summary>
        public bool EnableExport
        {
            get
            {
                return _enableExportButton;
            }
            set
            {
                _enableExportButton = value;
            }
        }

        public bool EnableImport
        {
            get
            {
                return _enableImportButton;
            }
            set
            {
                _enableImportButton = value;
            }
        }

        public bool EnableKeyboards
        {
            get
            {
                return _enableKeyboardsButton;
            }
            set
            {
                _enableKeyboardsButton = value;
            }
        }

        public bool EnableSettings
        {
            get
            {
                return _enableSettingsButton;
            }
            set
            {
                _enableSettingsButton = value;
            }
        }

        public bool EnableHostProfiles
        {
            get
            {
                return _enableHostProfiles;
            }
            set
            {
                _enableHostProfiles = value;
            }
        }

        public bool EnableHistory
        {
            get
            {
                return _enableHistoryButton;
            }
            set
            {
                _enableHistoryButton = value;
            }
        }

        public bool EnableDeploy
        {
            get
            {
                return _enableDeployButton;
            }
            set
            {
                _enableDeployButton = value;
            }
        }

        /// <summary>
        /// Each event is raised with this control as sender and EventArgs.Empty; the host
        /// subscribes to these to carry out the toolbar actions.
        /// </summary>
        public event EventHandler DoImportHandler;
        public event EventHandler DoExportHandler;
        public event EventHandler DoDeployHandler;
        public event EventHandler DoDeployToAvalancheHandler;
        public event EventHandler DoDeployLocallyHandler;
        public event EventHandler DoSaveHandler;
        public event EventHandler ShowScreensHandler;
        public event EventHandler ShowKeyboardsHandler;
        public event EventHandler ShowScriptsHandler;
        public event EventHandler ShowSettingsHandler;
        public event EventHandler ShowHostProfilesHandler;
        public event EventHandler ShowHistoryHandler;

        #region Privates
        private bool _enableExportButton;
        private bool _enableImportButton;
        private bool _enableKeyboardsButton;
        private bool _enableSettingsButton;
        private bool _enableHostProfiles;
        private bool _enableHistoryButton;
        private bool _enableDeployButton;
        
        #endregion

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            DoExportHandler(this, EventArgs.Empty);
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            DoImportHandler(this, EventArgs.Empty);
        }

        private void DeployButton_Click(object sender, RoutedEventArgs e)
        {
            DoDeployHandler(this, EventArgs.Empty);
        }

        private void DeployLocally_Click(object sender, RoutedEventArgs e)
        {
            DoDeployLocallyHandler(this, EventArgs.Empty);
        }

        private void DeployToAvalanche_Click(object sender, RoutedEventArgs e)
        {
            DoDeployToAvalancheHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// If the tracker refuses, the handler returns before ShowScreensHandler, so the current
        /// view stays and the radio selection has already been moved back to scripts.
        /// </summary>
        private void rbScreens_Click(object sender, RoutedEventArgs e)
        {
            if (!CanLeaveScriptScreen())
            {
                return;
            }

            ShowScreensHandler(this, EventArgs.Empty);
        }

        private void rbKeyboards_Click(object sender, RoutedEventArgs e)
        {
            if (!CanLeaveScriptScreen())
            {
                return;
            }

            ShowKeyboardsHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Selecting scripts raises its event straight away; no tracker check is made here.
        /// </summary>
        private void rbScripts_Click(object sender, RoutedEventArgs e)
        {
            ShowScriptsHandler(this, EventArgs.Empty);
        }

        private void rbSettings_Click(object sender, RoutedEventArgs e)
        {
            if (!CanLeaveScriptScreen())
            {
                return;
            }

            ShowSettingsHandler(this, EventArgs.Empty);
        }

        private void rbHostProfiles_Click(object sender, RoutedEventArgs e)
        {
            if (!CanLeaveScriptScreen())
            {
                return;
            }

            ShowHostProfilesHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// History is shown without asking the tracker, unlike the screens, keyboards, settings and
        /// host profiles buttons.
        /// </summary>
        private void rbHistory_Click(object sender, RoutedEventArgs e)
        {
            ShowHistoryHandler(this, EventArgs.Empty);
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            DoSaveHandler(this, EventArgs.Empty);
        }
    }
}
