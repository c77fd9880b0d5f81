/*
 * Hosts the editing workspace for the loaded project: toolbar events swap the view shown in
 * _projectPanel and run import, export, save and deploy. A deploy always saves first, then runs a
 * chooser that writes the shared deployName and deployLocation fields, and only then calls
 * Deploy(), which reads them. Rapid screen capture deploys a temporary host profile to the
 * client's external storage before asking _clientComm to start capturing. Each view switch appends
 * a telemetry flow item unless it repeats the last one. Leaving the view runs the scripting check
 * and the save prompt, then disposes the client connection and unloads the project.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AppResources.Properties;
using ConsoleClientComm_Shared;
using Cyvivia.Classes;
using Cyvivia.Resources.Controls;
using Cyvivia.Telemetry;
using Cyvivia.Util;
using Cyvivia.ViewModels;
using Microsoft.Win32;
using Dorvoza.ScriptFramework;
using HostProfile = HostProfiles_Shared.HostProfile;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ProjectView.xaml V2
    /// </summary>
    public partial class ProjectView
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("velocity.console.ProjectView");

        private ProjectManager _projectManager;
        /// <summary>
        /// Used to start rapid screen capture and launch client sessions, and disposed when
        /// navigating back.
        /// </summary>
        private readonly ClientCommWrapper _clientComm = new ClientCommWrapper();
        /// <summary>
        /// Kept in a field so the Avalanche deploy handler can read IsValid and report progress or
        /// errors on the same dialog.
        /// </summary>
        private DeployControl _deployControl;
        /// <summary>
        /// Written by the chooser methods and by the Avalanche handler, and read by Deploy() and
        /// OnDeployLocally, so a chooser must succeed before Deploy() runs.
        /// </summary>
        private string deployName = string.Empty;
        private string deployLocation = string.Empty;

        public event EventHandler OnBackNavigation;

        public ProjectView()
        {
            InitializeComponent();
            // DataContext is set before the subscription below because the ViewModel property
            // reads it.
            DataContext = new ProjectViewModel();

            ViewModel.RefreshControl += (s, e) =>
            {
                InvalidateVisual();
            };

            _projectManager = ProjectManager.Instance;

            // Runs after InitializeComponent so _toolbar exists, and only once, so each handler is
            // attached a single time.
            InitializeToolBar();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Manifest type decides which toolbar entries show: Web and Oracle SIM hide only
            // Screens, while Global hides the eight entries listed below and leaves the rest.
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Web")
            {
                _toolbar.screensRadioButton.Visibility = Visibility.Collapsed;
            }
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Oracle SIM")
            {
                _toolbar.screensRadioButton.Visibility = Visibility.Collapsed;
            }

            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
            {
                _toolbar.screensRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.keyboardsRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.scriptsRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.themeRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.hostRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.exportRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.importRadioButton.Visibility = Visibility.Collapsed;
                _toolbar.deployScreensBorder.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Yields null if DataContext holds anything other than a ProjectViewModel.
        /// </summary>
        private ProjectViewModel ViewModel => DataContext as ProjectViewModel;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _toolbar.SelectHostProfiles();
            // Paired with the removals in OnUnloaded so the ProjectManager singleton stops calling
            // this view once it leaves the visual tree.
            _projectManager.OnShowCurrentProjectSetting += OnShowCurrentProjectSetting;
            _projectManager.OnShowHostProfilesSetting += OnShowHostProfilesSetting;
            _projectManager.OnShowScripts += OnShowScripts;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _projectManager.OnShowCurrentProjectSetting -= OnShowCurrentProjectSetting;
            _projectManager.OnShowHostProfilesSetting -= OnShowHostProfilesSetting;
            _projectManager.OnShowScripts -= OnShowScripts;
        }

        private void InitializeToolBar()
        {
            _toolbar.DoImportHandler += OnImport;
            _toolbar.DoExportHandler += OnExport;
            _toolbar.DoDeployHandler += OnDeploy;
            _toolbar.DoDeployToAvalancheHandler += OnDeployToAvalanche;
            _toolbar.DoDeployLocallyHandler += OnDeployLocally;
            _toolbar.DoSaveHandler += OnSave;
            _toolbar.ShowScreensHandler += OnShowScreens;
            _toolbar.ShowKeyboardsHandler += OnShowKeyboardEditor;
            _toolbar.ShowScriptsHandler += OnShowProjectScripts;
            _toolbar.ShowSettingsHandler += OnShowProjectSettings;
            _toolbar.ShowHostProfilesHandler += OnShowHostProfiles;
            _toolbar.ShowHistoryHandler += OnShowHistory;
        }

        private void OnClickedBackNavigationButton(object sender, RoutedEventArgs e)
        {
            // The scripting check runs first, so a refusal there skips the save prompt entirely.
            if (!ScriptTracker.Instance.TryLeaveScripting())
            {
                return;
            }

            // Cleanup and the OnBackNavigation event happen only when the prompt returns true.
            if (SavePrompt())
            {
                _clientComm.Dispose();
                _projectManager.UnloadProject();
                _projectPanel.Content = null;

                OnBackNavigation.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns false only when the user cancels or a Yes save fails; in every other path
        /// project tracking details are saved and true is returned.
        /// </summary>
        public bool SavePrompt()
        {
            if (_projectManager.ProjectChanged)
            {
                var result =
                    MessageBox.Show(
                        AppResources.Properties.Resources.DoYouWantToSaveChangesToProject,
                        AppResources.Properties.Resources.ConfirmMessage, System.Windows.MessageBoxButton.YesNoCancel);

                if (result == System.Windows.MessageBoxResult.Cancel)
                {
                    return false;
                }

                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    return ViewModel.Save(false);
                }

                if (result == System.Windows.MessageBoxResult.No)
                {
                    // Choosing No copies the temporary project back over the current project name
                    // when that copy exists, which drops the unsaved edits.
                    if (_projectManager.ExistProject(ProjectManager.tempProjectName))
                    {
                        _projectManager.CopyProject(ProjectManager.tempProjectName, _projectManager.CurrentProject.Name);
                    }
                    _projectManager.SaveProjectTrackingDetails();
                }
            }
            else
            {
                _projectManager.SaveProjectTrackingDetails();
            }

            return true;
        }

        private void OnImport(object sender, EventArgs e)
        {
            SaveProjectWindow savewindow = new SaveProjectWindow();
            savewindow.ShowDialog();

            // A flow item is appended only when it differs from the last one: with [Screens,
            // Import], Import is not added again, while with [Import, Screens] it is.
            var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
            if (flow != null && flow.LastOrDefault() != FlowItems.Import.ToString())
                Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(FlowItems.Import.ToString());

            var window = new ImportHeader();
            window.ShowDialog();
            // After an accepted import the view on display is rebuilt so it shows the imported
            // data.
            if (window.DialogResult == true)
                {
                // A ScrollViewer in the panel means the keyboard editor, since
                // OnShowKeyboardEditor wraps it in one.
                if (_projectPanel.Content is ScrollViewer)
                {
                    OnShowKeyboardEditor(sender, e);
                }

                if (_projectPanel.Content is HostProfileView)
                {
                    OnShowHostProfiles(sender, e);
                }

                if (_projectPanel.Content is ScreenEditorView)
                {
                    OnShowScreens(sender, e);
                }

                if (_projectPanel.Content is ProjectSettingsView)
                {
                    OnShowProjectSettings(sender, e);
                }

                if (_projectPanel.Content is ScriptMainView)
                {
                    OnShowProjectScripts(sender, e);
                }
            }
        }

        private void OnExport(object sender, EventArgs e)
        {
            try
            {
                // The export window opens only after a successful save, while the telemetry step
                // below runs either way, and any exception is swallowed.
                if (ViewModel.Save(false))
                {
                    ExportWindow exportWindow = new ExportWindow();
                    exportWindow.ShowDialog();
                }

                var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
                if (flow != null && flow.LastOrDefault() != FlowItems.Export.ToString())
                    Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(FlowItems.Export.ToString());
            }
            catch
            {
            }
        }

        private void OnSave(object sender, EventArgs e)
        {
            ViewModel.Save(false);
        }

        private void OnShowScreens(object sender, EventArgs e)
        {
            _projectManager.CurrentView = ViewType.Screens;

            var screenEditorView = new ScreenEditorView();
            // Capture requests from the screen list come back to ScreensListOnRapidCaptureStarted,
            // and changes in the client's capture availability are pushed to the list.
            screenEditorView.ScreensList.RapidCaptureStarted += ScreensListOnRapidCaptureStarted;
            _clientComm.CanStartRapidScreenCaptureChanged += screenEditorView.ScreensList.OnCanStartRapidScreenCaptureChanged;
            _projectPanel.Content = screenEditorView;

            var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
            if (flow != null && flow.LastOrDefault() != Cyvivia.Telemetry.FlowItems.Screens.ToString())
                Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(Cyvivia.Telemetry.FlowItems.Screens.ToString());
        }

        private void ScreensListOnRapidCaptureStarted()
        {
            var deployed = false;

            // A native mode profile, and screen capture enabled should be optimal. Save and set these values, and deploy a temp profile.
            var hostProfile = ProjectManager.Instance.CurrentProject.Profile;
            // The temporary deploy needs screen capture and native mode on; when both are already
            // on, the profile is deployed as it is.
            if (!hostProfile.EnableScreenCapture || !hostProfile.NativeMode)
            {
                // Save the current settings
                var oldScreenCaptureSetting = hostProfile.EnableScreenCapture;
                var oldNativeMode = hostProfile.NativeMode;
                var oldLaunchOnStartup = hostProfile.IsLaunchOnStartup;

                //Set new values
                hostProfile.EnableScreenCapture = true;
                hostProfile.NativeMode = true;
                hostProfile.IsLaunchOnStartup = false;

                // Deploy(...) saves with these temporary values before deploying, so the
                // Save(true) below is what writes the restored values back.
                deployed = OnDeployLocallyTemp();

                // Revert values
                hostProfile.EnableScreenCapture = oldScreenCaptureSetting;
                hostProfile.NativeMode = oldNativeMode;
                hostProfile.IsLaunchOnStartup = oldLaunchOnStartup;

                ViewModel.Save(true);
            }
            else
            {
                deployed = OnDeployLocallyTemp();
            }

            // Capture starts only if the deploy toast reported success.
            if (deployed)
            {
                _clientComm.StartRapidScreenCapture();
            }
        }

        private void OnShowKeyboardEditor(object sender, EventArgs e)
        {
            _projectManager.CurrentView = ViewType.KeyboardEditor;

            ScrollViewer scrollViewer = new ScrollViewer();
            // OnImport recognizes this view by the ScrollViewer wrapper, so changing the wrapper
            // changes how a refresh after import is chosen.
            scrollViewer.Content = new KeyboardEditorView();

            _projectPanel.Content = scrollViewer;

            var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
            if (flow != null && flow.LastOrDefault() != Cyvivia.Telemetry.FlowItems.Keyboards.ToString())
                Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(Cyvivia.Telemetry.FlowItems.Keyboards.ToString());
        }

        private void OnShowProjectSettings(object sender, EventArgs e)
        {
            _projectPanel.Content = new ProjectSettingsView();

            var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
            if (flow != null && flow.LastOrDefault() != Cyvivia.Telemetry.FlowItems.Settings.ToString())
                Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(Cyvivia.Telemetry.FlowItems.Settings.ToString());
        }

        private void OnShowProjectScripts(object sender, EventArgs e)
        {
            _projectManager.CurrentView = ViewType.Scripts;
            _projectPanel.Content = new ScriptMainView();

            var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
            if (flow != null && flow.LastOrDefault() != Cyvivia.Telemetry.FlowItems.Scripts.ToString())
                Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(Cyvivia.Telemetry.FlowItems.Scripts.ToString());
        }

        private void OnShowHostProfiles(object sender, EventArgs e)
        {
            _projectPanel.Content = new HostProfileView();

            var flow = Cyvivia.Classes.ProjectManager.Instance?.TelemetryData?.Flow;
            if (flow != null && flow.LastOrDefault() != Cyvivia.Telemetry.FlowItems.Host.ToString())
                Cyvivia.Classes.ProjectManager.Instance.TelemetryData.Flow.Add(Cyvivia.Telemetry.FlowItems.Host.ToString());
        }

        private void OnShowHistory(object sender, EventArgs e)
        {
            // History leaves the panel empty.
            _projectPanel.Content = null;
        }

        /// <summary>
        /// Short-circuit order matters: the chooser appears only after Save(true) succeeds, and
        /// Deploy() runs only when the chooser has set deployName and deployLocation. Any exception
        /// yields false and is logged.
        /// </summary>
        private bool Deploy(Func<bool> chooseFile)
        {
            bool finished = false;
            try
            {
                if (ViewModel.Save(true) && chooseFile())
                {
                    finished = Deploy();
                }
            }
            catch
            {
                finished = false;
                log.Error("deployment error");
            }
            return finished;
        }

        private void OnDeploy(object sender, EventArgs e)
        {
            Deploy(ChooseFile);
        }

        private void OnDeployLocally(object sender, EventArgs e)
        {
            Cyvivia.Telemetry.ConsoleTelemetry.TelemetryClient?.TrackEvent("ConsoleRapidDeployment");
            // The session is launched with the deployName that ChooseLocalFile just set, and is
            // skipped for Global projects or when the client is not installed.
            if (Deploy(ChooseLocalFile))
            {
                if (ProjectManager.Instance.CurrentProject.Manifest.Type != "Global" && VelocityClientHelpers.IsVelocityClientInstalled())
                {
                    _clientComm.LaunchSession(deployName);
                }
            }
        }

        private void OnDeployToAvalanche(object sender, EventArgs e)
        {
            string validationResultMessage = string.Empty;

            var validationResult = true;

            // Global projects are validated by matching global preference passwords, and the
            // others by the host profile; either failure shows a toast with the reason and stops
            // before the deploy dialog opens.
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
            {
                // Validate global preference passwords match.
                if (!ViewModel.ValidateGlobalPreferencePasswordsMatch(out validationResultMessage))
                {
                    validationResult = false;
                }
            }
            else
            {
                if (!ViewModel.ValidateHostProfile(true, out validationResultMessage))
                {
                    validationResult = false;
                }
            }

            if (!validationResult)
            {
                var toastNotification = new ToastNotification()
                {
                    NotificationTextBlock = {Text = AppResources.Properties.Resources.DeploymentFailed  + " - " + validationResultMessage}
                };
                toastNotification.Show();

                return;
            }

            _deployControl = new DeployControl();
            _deployControl.DeployForAvalancheHandler += DeployToTempLocationForAvalanche;
            // The dialog raises DeployForAvalancheHandler, which runs the deploy below.
            _deployControl.ShowDialog();
        }

        private void DeployToTempLocationForAvalanche(object sender, EventArgs e)
        {
            // IsValid is tested before and after the save, so the deploy and the progress update
            // run only if the dialog is still valid after saving.
            if (_deployControl.IsValid)
            {
                try
                {
                    if (ViewModel.Save(true))
                    {
                        if (_deployControl.IsValid)
                        {

                            _deployControl.UpdateProgress(20);

                            //Build location and create TEMP directory if it doesn't already exist
                            string projectName =
                                ProjectManager.Instance.CurrentProject.Manifest.Type == "Global"
                                    ? "global"
                                    : ProjectManager.Instance.CurrentProject.Profile.Name ?? "";
                            string location =
                                System.IO.Path.Combine(VelocityClientHelpers.GetVelocityClientExternalStoragePath(),
                                    "TEMP");
                            if (!Directory.Exists(location))
                            {
                                Directory.CreateDirectory(location);
                            }

                            string path = System.IO.Path.Combine(location,
                                projectName + (ProjectManager.Instance.CurrentProject.Manifest.Type == "Global" ? ".wlxgp" : ".wldep"));

                            // While the file is locked, the user is asked to retry: OK loops
                            // again, and Cancel leaves without deploying. The string returned by
                            // DeployProject is not shown here.
                            bool validate = true;
                            do
                            {
                                if (!BundleService.IsFileLocked(path))
                                {
                                    validate = false;
                                    deployName = projectName;
                                    deployLocation = location;
                                    _projectManager.DeployProject(deployName, deployLocation);
                                }
                            } while (validate && UnlockAndRetry(path));
                        }
                    }
                }
                catch
                {
                    // Any exception during save or deploy adds a host-profiles error line to the
                    // dialog.
                    _deployControl.AddErrorMessage($"● {AppResources.Properties.Resources.HostProfiles}.");
                    log.Error("deployment error");

                }
            }
        }

        private bool OnDeployLocallyTemp()
        {
                return Deploy(ChooseLocalTempFileForRapidCapture);
        }


        /// <summary>
        /// Returns true only after the user confirms a target, with deployName and deployLocation
        /// set from the chosen path.
        /// </summary>
        public bool ChooseFile()
        {
            var saveFileDialog = new SaveFileDialog();
            string value;
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
            {
                MessageBoxResult warningResult;
                // For Global, choosing a name other than "global.wlxgp" shows a warning, and
                // Cancel on that warning reopens the save dialog; closing the save dialog returns
                // false.
                do
                {
                    value = "global.wlxgp";
                    saveFileDialog.Filter = AppResources.Properties.Resources.DeployFiles + " (*.wlxgp)|*.wlxgp";
                    saveFileDialog.FileName = value;

                    var dialogResult = saveFileDialog.ShowDialog();
                    if (dialogResult == true)
                    {
                        warningResult = MessageBoxResult.OK;
                        if (saveFileDialog.SafeFileName != value)
                        {
                            var message = AppResources.Properties.Resources.GlobalPreferencesRenameWarning;
                            var caption = AppResources.Properties.Resources.Warning;
                            warningResult = MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        return false;
                    }

                } while (warningResult != MessageBoxResult.OK);

                // After ShowDialog, FileName holds the full path, so Path.Combine returns it
                // unchanged: "C:\out\global.wlxgp" gives deployName "global" and deployLocation
                // "C:\out".
                var wlxgpFileName = Path.Combine(saveFileDialog.InitialDirectory, saveFileDialog.FileName);
                deployName = Path.GetFileNameWithoutExtension(wlxgpFileName);
                deployLocation = Path.GetDirectoryName(wlxgpFileName);

                return true;

            }
            else
            {
                value = _projectManager.CurrentProject.Name;
                saveFileDialog.Filter = AppResources.Properties.Resources.DeployFiles + " (*.wldep)|*.wldep";
                saveFileDialog.FileName = value;
            }

            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                var deployFileName = Path.Combine(saveFileDialog.InitialDirectory, saveFileDialog.FileName);
                deployName = Path.GetFileNameWithoutExtension(deployFileName);
                deployLocation = Path.GetDirectoryName(deployFileName);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Deploys to a fixed file in the client's external storage, named after the project or
        /// "global". An existing file is used only after the user agrees to overwrite it.
        /// </summary>
        public bool ChooseLocalFile()
        {
            string value;
            string exten;

            if (ProjectManager.Instance.CurrentProject.Manifest.Type != "Global")
            {
                value = _projectManager.CurrentProject.Name;
                exten = ".wldep";
            }
            else
            {
                value = "global";
                exten = ".wlxgp";
            }

            string localLocation = VelocityClientHelpers.GetVelocityClientExternalStoragePath();

            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(localLocation);

            var localPath = Path.Combine(localLocation, value + exten);
            if (!FileHelper.FileExists(localPath) || OverWriteFile(localPath))
            {
                // The lock test repeats for as long as the user chooses OK in UnlockAndRetry, and
                // Cancel returns false.
                do
                {
                    if (!BundleService.IsFileLocked(localPath))
                    {
                        deployName = value;
                        deployLocation = localLocation;
                        return true;
                    }
                } while (UnlockAndRetry(localPath));
            }

            return false;
        }

        /// <summary>
        /// Chooses the deploy location in VelocityClient External Storage for the temporary Rapid Screen Capture host profile.
        /// </summary>
        private bool ChooseLocalTempFileForRapidCapture()
        {
            // Unlike ChooseLocalFile, there is no overwrite prompt, and existence is checked once
            // before the loop, so a missing file returns true on the first pass without a lock
            // check.
            var hostProfileName = VelocityClientHelpers.GetRapidScreenCaptureTempHostProfileName();

            string localLocation = VelocityClientHelpers.GetVelocityClientExternalStoragePath();

            Directory.CreateDirectory(localLocation);

            var localPath = Path.Combine(localLocation, hostProfileName + ".wldep");

            bool fileExists = FileHelper.FileExists(localPath);

            do
            {
                if (!fileExists || !BundleService.IsFileLocked(localPath))
                {
                    deployName = hostProfileName;
                    deployLocation = localLocation;
                    return true;
                }
            } while (UnlockAndRetry(localPath));

            return false;
        }

        /// <summary>
        /// True only for OK, and Cancel or closing the box gives false.
        /// </summary>
        private bool OverWriteFile(string file)
        {
            var caption = AppResources.Properties.Resources.Warning;
            var result = MessageBox.Show(string.Format(AppResources.Properties.Resources.AlreadyExistsDoYouWantToReplaceIt, file), caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (result == MessageBoxResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for OK, which callers treat as a request to test the lock again.
        /// </summary>
        private bool UnlockAndRetry(string file)
        {
            var caption = AppResources.Properties.Resources.Error;
            var result = MessageBox.Show($"'{file}'\n" + AppResources.Properties.Resources.FileUsedByVelocityRetry, caption, MessageBoxButton.OKCancel, MessageBoxImage.Error);
            if (result == MessageBoxResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deploys to the deployName and deployLocation set by the last chooser and shows the
        /// returned text as a toast. Success means that text equals the DeploymentSuccessful
        /// resource exactly, and any other message counts as failure.
        /// </summary>
        public bool Deploy()
        {
            var result = _projectManager.DeployProject(deployName, deployLocation);
            var toastNotification = new ToastNotification()
            {
                NotificationTextBlock = { Text = result }
            };

            toastNotification.Show();

            return result == AppResources.Properties.Resources.DeploymentSuccessful;
        }

        /// <summary>
        /// The index argument is ignored, and each of these three handlers only moves the toolbar
        /// selection when ProjectManager asks for a page.
        /// </summary>
        private void OnShowCurrentProjectSetting(int index)
        {
            _toolbar.SelectSettings();
        }

        private void OnShowHostProfilesSetting()
        {
            _toolbar.SelectHostProfiles();
        }

        private void OnShowScripts()
        {
            _toolbar.SelectScripts();
        }
    }
}
