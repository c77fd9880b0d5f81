/*
 * Keeps one open project in memory and moves projects between that state and a Projects folder on
 * disk. A normal project is a <name>.pro XML file next to a <name> folder that holds its profile,
 * manifest, scripts, rules, themes, styles, keyboards, screen data and resources; a Global project
 * stores its settings in global.wlxgp instead. All callers share one singleton that holds
 * CurrentProject, the keyboard manager and the list of active capture files, and create, load,
 * rename, clone, save, deploy and delete all go through it. Loading reads the .pro file first and
 * then the sub-files, with the manifest first because its Type picks the path. Saving writes each
 * sub-file first and the .pro file last. Views are notified through events that the small raising
 * methods near the end fire.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using Cyvivia.Models;
using Cyvivia.Util;
using Cyvivia.ViewModels;
using Dorvoza.Template.IO;
using Dorvoza.ScriptFramework;

using log4net;

using AppResources.Properties;
using Dorvoza.Template;
using HostProfiles_Shared;
using Cyvivia.Telemetry;
using ClientLibrary;
using System.Reflection;
using Dorvoza.ComponentModel;
using System.Threading.Tasks;
using CaptureReader_Shared;
using System.Windows;
using Symbology_Shared;
using System.ComponentModel;
using Microsoft.ApplicationInsights;
using Dorvoza.Voice;
using System.Security.Cryptography;

namespace Cyvivia.Classes
{
    using Resources = AppResources.Properties.Resources;
    /// <summary>
    /// Singleton: the private constructor and the static _instance field mean every caller shares
    /// one CurrentProject, one keyboard manager and one ActiveWLTSCFiles list, so loading or
    /// unloading a project from any view changes what all views see.
    /// </summary>
    public class ProjectManager
    {
        #region Static Declarations

        static readonly ILog log = LogManager.GetLogger("velocity.console.ProjectManager");
        /// <summary>
        /// Created when the type is initialized, so the constructor's log setup and its removal of
        /// the scratch project run before Instance returns anything.
        /// </summary>
        static readonly ProjectManager _instance = new ProjectManager();
        /// <summary>
        /// A normal project on disk is &lt;Projects&gt;\&lt;name&gt;.pro plus a folder
        /// &lt;Projects&gt;\&lt;name&gt;; the sub-file names below are written relative to that
        /// folder.
        /// </summary>
        public static readonly string projectExtension = ".pro";
        public static readonly string projectsFolder = "Projects";
        public static readonly string profileFileName = "hostprofile.xml";
        public static readonly string manifestFileName = "manifest.xml";
        public static readonly string scriptFileName = "scripts.xml";
        public static readonly string rulesFileName = "rules.xml";
        public static readonly string themesFileName = "themes.xml";
        public static readonly string stylesFileName = "styles.xml";
        public static readonly string nativeThemeFileName = "nativetheme.xml";
        public static readonly string keyMappingsName = "KeyMappings.xml";
        public static readonly string screensFolder = "screen-captures";
        public static readonly string keyboardFolder = "keyboards";
        public static readonly string imagesFolder = "images";
        /// <summary>
        /// Name of a scratch project: the constructor and UnloadProject delete its folder, and
        /// SaveScreenData looks for a capture file with this name inside a project's
        /// screen-captures folder.
        /// </summary>
        public static readonly string tempProjectName = "f1bfb457-e0b2-48b6-a102-8efa4fb37e49";
        public static readonly string symbologyFileName = "symbologysettings.xml";
        public static readonly string logFileName = "velocity-console.log";

        public static ProjectManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Same folder as the default of GetProductPath; the constructor points the log4net
        /// LogFileName property here, so logs stay in this folder even if SetProductPath later
        /// moves the projects.
        /// </summary>
        private string LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dorvoza", "Velocity Console");

        #endregion

        #region Public Properties

        /// <summary>
        /// Created by CreateProject; UnloadProject reports its Flow entries and sets it back to
        /// null, so a project opened through LoadProjectFromFile has none unless another caller
        /// sets it.
        /// </summary>
        public TelemetryData TelemetryData { get; set; }

        /// <summary>
        /// Null when no project is open. SaveProject, DeployProject, LoadThemes, CopyFile,
        /// GetFileStream and LoadFile read it without a null check, so they need an open project.
        /// </summary>
        public Project CurrentProject { get; private set; }
        /// <summary>
        /// Replaced by CreateProject, LoadProjectResources and SetProjectKeyboardsCount, and set to
        /// null by UnloadProject. Listing projects through GetAllProjects therefore also replaces
        /// it, and GetKeyboardManager returns whichever instance was set last.
        /// </summary>
        private KeyboardManager keyboardManager;
        /// <summary>
        /// Full paths of the capture files in use. After a successful write, SaveScreenData resets
        /// the list to the one screenData.wltsc it wrote, and unloading or reloading empties it.
        /// </summary>
        public List<string> ActiveWLTSCFiles = new List<string>();
        public HostProfileManager HostProfileManager { get; }
        /// <summary>
        /// Changed flag: set by CreateProject and ResetThemeTemplate, and cleared by MarkSavedState
        /// after a successful save and by UnloadProject.
        /// </summary>
        private bool _projectChanged;
        public bool ProjectChanged { get { return _projectChanged; } set { _projectChanged = value; } }

        public enum CurrentSortMode
        {
            Name,
            Date,
            Customer,
            ProjectType
        }

        public CurrentSortMode ProjectSortingMode { get; set; }
        public ViewType CurrentView { get; set; }
        /// <summary>
        /// Set from App.AllowOracleMode in the constructor; when it is false, GetNewProjectTypes
        /// leaves the gated project type out of the list it returns.
        /// </summary>
        public bool AllowOracleProjectType { get; set; }

        #endregion

        #region delegates
        /// <summary>
        /// Each event below is raised by a public method further down that checks for subscribers
        /// first; nothing in this class subscribes, so the events only pass notices between views.
        /// </summary>
        public delegate void SelectProject(string projectName);
        public event SelectProject OnSelectProject;

        public delegate void ShowCurrentProjectSetting(int index);
        public event ShowCurrentProjectSetting OnShowCurrentProjectSetting;

        public delegate void ShowHostProfilesSetting();
        public event ShowHostProfilesSetting OnShowHostProfilesSetting;

        public delegate void ShowScripts();
        public event ShowScripts OnShowScripts;

        public delegate void UpdateScriptsGrid();
        public event UpdateScriptsGrid OnUpdateScriptsGrid;

        public delegate void UpdateMatchKeyValue();
        public event UpdateMatchKeyValue OnUpdateMatchKeyValue;

        

        public delegate void UpdateSearchText(string text);
        public event UpdateSearchText OnUpdateSearchText;

        public delegate void LoadProjectHandler();
        /// <summary>
        /// Raised after CreateProject builds a project, after LoadProjectFromFile loads one, and
        /// after ReloadProjectResources, each time with CurrentProject already set.
        /// </summary>
        public event LoadProjectHandler OnLoadProject;

        public delegate void UnloadProjectHandler();
        public event UnloadProjectHandler OnUnloadProject;

        /// <summary>
        /// Raised by UnloadProject while CurrentProject still holds the project being closed;
        /// OnUnloadProject follows once it has been set to null.
        /// </summary>
        public delegate void ProjectUnloadingHandler();
        public event ProjectUnloadingHandler OnUnloadingProject;

        /// <summary>
        /// Raised by SaveProject after screen data is written and before rules.xml is written, and
        /// skipped when deleteOrphanTemplates is false.
        /// </summary>
        public delegate void RemoveOrphanHandler();
        public event RemoveOrphanHandler OnRemoveOrphan;

        public delegate void AreMultipleScreensSelectedHandler(bool areMultipleScreensSelected);
        public event AreMultipleScreensSelectedHandler OnAreMultipleScreensSelected;

        public delegate void UpdateSelectedScreensHandler(ICollection<ScreensListViewModel.ScreenListInfo> selectedScreens);
        public event UpdateSelectedScreensHandler OnUpdateSelectedScreens;

        public delegate void RefreshScreens();

        public event RefreshScreens OnRefreshScreens;

        #endregion

        private ProjectManager()
        {
            // Set before log4net is configured, so a configuration that refers to this property
            // sees the path when its appenders open.
            GlobalContext.Properties["LogFileName"] = Path.Combine(LogPath, "velocity-console");
            // At this point GetProductPath still gives the default folder, because SetProductPath
            // can only be called on the instance this constructor is building.
            var fi = new FileInfo(Path.Combine(GetProductPath(), "log4net.xml"));
            if (fi.Exists)
            {
                log4net.Config.XmlConfigurator.Configure(fi);
            }
            else
            {
                Assembly _assembly = Assembly.GetExecutingAssembly();
                var resourceName = "Cyvivia.Resources.log4net.xml";
                using (Stream stream = _assembly.GetManifestResourceStream(resourceName))
                {
                    log4net.Config.XmlConfigurator.Configure(stream);
                }
            }

            // Removes a scratch project left over from an earlier run; DeleteProject ignores any
            // error, so a locked or missing folder does not stop start-up.
            DeleteProject(tempProjectName);
            AllowOracleProjectType = App.AllowOracleMode();
            ProjectSortingMode = CurrentSortMode.Name;
            // The host profile manager is created last; the earlier steps in the constructor do
            // not use it.
            HostProfileManager = new HostProfileManager();
        }

        /// <summary>
        /// Checks only for the .pro file; a leftover folder without a .pro file does not count as
        /// an existing project.
        /// </summary>
        public bool ExistProject(string name)
        {
            return File.Exists(Path.Combine(GetProjectsPath(), name + projectExtension));
        }

        /// <summary>
        /// Builds a new project in memory for the given type and raises OnLoadProject; nothing is
        /// written to disk until SaveProject runs.
        /// </summary>
        public void CreateProject(string name, string company, string type)
        {
            log.Info("Creating Project [" + name + ", " + type + "]");
            // Unloading first reports telemetry for the previous project and clears the capture
            // list, the keyboard manager and the changed flag, so the new project starts with none
            // of them.
            UnloadProject();
            
            CurrentProject = new Project(name, company);
            CurrentProject.BasePath = Path.Combine(GetProjectsPath(), name);
            // Starts from the default profile for the type; on save, SaveHostProfile writes
            // hostprofile.xml only when the profile no longer equals this default.
            CurrentProject.Profile = HostProfileManager.CreateHostProfile(type);
            CurrentProject.Manifest = new Manifest { Type = type };
            // Marked as changed so the new project counts as unsaved until its first SaveProject.
            ProjectChanged = true;

            // Exact, case-sensitive match on the gated type string; every other type takes the
            // else branch. For this type the key-mappings file from the application keyboard
            // library is added as a web resource, and SaveResources copies it into the project
            // folder on save.
            if (type.Equals("Oracle SIM"))
            {
                CurrentProject.Themes = ThemeScreenTemplate.CreateOracleSimDefaultTheme();
                LocalizeOracleTheme(CurrentProject.Themes);
                var oracleKeyboardResourcePath = Path.Combine(KeyboardManager.AppKeyboardLibraryPath, keyMappingsName);
                FileDescription keyboardResource = new FileDescription();
                keyboardResource.Name = keyMappingsName;
                keyboardResource.Path = oracleKeyboardResourcePath;
                CurrentProject.WebResourceListInfo.Add(keyboardResource);
            }
            else
            {
                CurrentProject.Themes = ThemeScreenTemplate.CreateDefaultTheme();
                LocalizeModernTheme(CurrentProject.Themes);
            }

            // Only the "TE" type starts with native theme settings here; when a project is opened,
            // LoadProjectResources loads or creates them for any profile whose emulation type is
            // not WEB and not the gated type.
            if (type.Equals("TE"))
            {
                CurrentProject.NativeTheme = new NativeThemeSettings();
            }

            keyboardManager = new KeyboardManager();
            //We create a new set now, since there is no need to make the user save it--this way they're
            //guaranteed the default keyboard mappings.
            keyboardManager.LoadedKeyboardSet = new Dorvoza.Keyboard.KeyboardSet(1);
            // The styles from the application keyboard library file are added to a fresh set, so
            // the new project has default keyboard styles before anything is saved.
            keyboardManager.LoadedKeyboardSet.Styles.AddRange(Dorvoza.Keyboard.KeyboardSet.Load(Path.Combine(KeyboardManager.AppKeyboardLibraryPath, KeyboardManager.KEYBOARD_LIBRARY_XML)).Styles);

            // A fresh TelemetryData, so UnloadProject can later report this project's creation
            // flow.
            TelemetryData = new TelemetryData();

            OnLoadProject?.Invoke();
        }

        /// <summary>
        /// Progress for CloneProject: it raises 20, 30, 50 and then 80, and nothing after 80.
        /// </summary>
        public event CloneProgressUpdate onCloneProgressUpdate;
        public delegate void CloneProgressUpdate(int value);

        /// <summary>
        /// Copies the folder of oldName to name and writes a new .pro file based on the old one,
        /// with new name, company and both dates. The clone is not loaded, and CurrentProject stays
        /// as it was.
        /// </summary>
        public void CloneProject(string oldName, string name, string company)
        {
            onCloneProgressUpdate?.Invoke(20);

            string rootPath = GetProjectsPath();

            string oldProPath = Path.Combine(rootPath, oldName);
            string proPath = Path.Combine(rootPath, name);

            string oldJsonFilePath = Path.Combine(rootPath, oldName + projectExtension);
            string jsonFilePath = Path.Combine(rootPath, name + projectExtension);

            // A source project without a folder still gets a cloned .pro file; only the folder
            // copy is skipped.
            if (Directory.Exists(oldProPath))
            {
                Helpers.CopyDirectory(oldProPath, proPath, false);
            }

            onCloneProgressUpdate?.Invoke(30);

            // Update values that need to change within the project file
            XmlDocument xmlFile = new XmlDocument();
            // The XML is edited directly instead of being turned into a Project object, so fields
            // this method does not touch are copied as they are. If Name, Company, CreationDate or
            // LastSaveDate is missing, the chained InnerText access throws, and nothing here
            // catches it.
            xmlFile.Load(oldJsonFilePath);
            xmlFile.DocumentElement.SelectSingleNode("Name").InnerText = name;
            xmlFile.DocumentElement.SelectSingleNode("Company").InnerText = company;
            // Format "o" is the ISO 8601 round-trip pattern, with fractional seconds and the time
            // zone offset.
            xmlFile.DocumentElement.SelectSingleNode("CreationDate").InnerText = DateTime.Now.ToString("o");
            xmlFile.DocumentElement.SelectSingleNode("LastSaveDate").InnerText = DateTime.Now.ToString("o");

            // Update Custom CSS path so it points to the correct custom.css file
            XmlNode customCSSWithOldProjectPath = xmlFile.DocumentElement.SelectSingleNode("CustomCssInfo")?.Attributes.GetNamedItem("path");
            // A missing CustomCssInfo element, or an empty path attribute, leaves the XML
            // unchanged; only a non-empty path is replaced.
            if (customCSSWithOldProjectPath != null && !String.IsNullOrEmpty(customCSSWithOldProjectPath.Value))
            {
                customCSSWithOldProjectPath.Value = BundleService.CustomCssFile;
            }

            onCloneProgressUpdate?.Invoke(50);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.CloseOutput = true;
            // XmlWriter.Create with a file path creates or overwrites that file, so cloning onto a
            // name that already exists replaces its .pro file.
            using (XmlWriter writer = XmlWriter.Create(jsonFilePath, settings))
            {
                xmlFile.Save(writer);
            }

            onCloneProgressUpdate?.Invoke(80);
        }

        /// <summary>
        /// Replaces the sample texts of a theme with localized resource strings: the first header,
        /// text, menu item and button found, then the first three message components in order, as
        /// error, warning and info. The template needs at least three message components, or the
        /// indexing throws.
        /// </summary>
        private void LocalizeModernTheme(ScreenTemplate themeTemplate)
    {
        themeTemplate.FindFirst<HeaderComponent>(true).Value = Resources.ModernTheme_Header;
        themeTemplate.FindFirst<TextComponent>(true).Value = Resources.ModernTheme_DataLabel;
        themeTemplate.FindFirst<MenuItemComponent>(true).Label = Resources.ModernTheme_MenuItem;
        themeTemplate.FindFirst<ButtonComponent>(true).Value = Resources.ModernTheme_Button;

        var messageComponents = themeTemplate.FindComponents<MessageComponent>(true);

        var errorMessageComponent = messageComponents[0];
        errorMessageComponent.Title = Resources.ModernTheme_ErrorMessageTitle;
        errorMessageComponent.Value = Resources.ModernTheme_ErrorMessageDescription;

        var warnMessageComponent = messageComponents[1];
        warnMessageComponent.Title = Resources.ModernTheme_WarnMessageTitle;
        warnMessageComponent.Value = Resources.ModernTheme_WarnMessageDescription;

        var infoMessageComponent = messageComponents[2];
        infoMessageComponent.Title = Resources.ModernTheme_InfoMessageTitle;
        infoMessageComponent.Value = Resources.ModernTheme_InfoMessageDescription;
    }

    /// <summary>
    /// Assigns the same resource strings as LocalizeModernTheme, with the same need for three
    /// message components, to templates built for the gated type.
    /// </summary>
    private void LocalizeOracleTheme(ScreenTemplate themeTemplate)
    {
        themeTemplate.FindFirst<HeaderComponent>(true).Value = Resources.ModernTheme_Header;
        themeTemplate.FindFirst<TextComponent>(true).Value = Resources.ModernTheme_DataLabel;
        themeTemplate.FindFirst<MenuItemComponent>(true).Label = Resources.ModernTheme_MenuItem;
        themeTemplate.FindFirst<ButtonComponent>(true).Value = Resources.ModernTheme_Button;

        var messageComponents = themeTemplate.FindComponents<MessageComponent>(true);

        var errorMessageComponent = messageComponents[0];
        errorMessageComponent.Title = Resources.ModernTheme_ErrorMessageTitle;
        errorMessageComponent.Value = Resources.ModernTheme_ErrorMessageDescription;

        var warnMessageComponent = messageComponents[1];
        warnMessageComponent.Title = Resources.ModernTheme_WarnMessageTitle;
        warnMessageComponent.Value = Resources.ModernTheme_WarnMessageDescription;

        var infoMessageComponent = messageComponents[2];
        infoMessageComponent.Title = Resources.ModernTheme_InfoMessageTitle;
        infoMessageComponent.Value = Resources.ModernTheme_InfoMessageDescription;
    }

    /// <summary>
    /// Deletes the project folder with all its contents, then the .pro file. The .pro file is
    /// removed only when the folder existed, and every exception is caught, so a failed or partial
    /// delete shows up only in the log line above.
    /// </summary>
    public void DeleteProject(string name) 
        {
            log.Info("Deleting Project [" + name + "]");

            try
            {
                string path = Path.Combine(GetProjectsPath(), name);
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                    string filename = Path.Combine(GetProjectsPath(), name + projectExtension);
                    if (File.Exists(filename))
                        File.Delete(filename);
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads every .pro file in the Projects folder into a Project with its manifest and
        /// summary counts, for the project list. A file that yields null is skipped, and a project
        /// whose detail tasks fail is logged and left out, so one bad project does not fail the
        /// whole list.
        /// </summary>
        public async Task<List<Project>> GetAllProjects()
        {
            List<Project> projectList = new List<Project>();

            List<string> fileNames = FileHelper.GetFilePathList(GetProjectsPath(), projectExtension);

            foreach (string filename in fileNames)
            {
                Project project = XmlSerialize.DeserializeFromFile<Project>(filename);
                if (project != null)
                {
                    // The project folder has the project file's name without its extension
                    string proPath = Path.Combine(GetProjectsPath(), Path.GetFileNameWithoutExtension(filename));
                    // The manifest is loaded before SetProjectDetails because LoadHostProfile
                    // falls back on project.Manifest.Type when hostprofile.xml is missing.
                    project.Manifest = LoadManifest(Path.Combine(proPath, project.ManifestInfo.Path));
                    // BasePath must be set before SetProjectDetails, because the profile, script
                    // and rules loaders build their paths from it.
                    project.BasePath = proPath;

                    try
                    {
                        // Awaited inside the loop, so one project's detail work finishes before
                        // the next file is read.
                        await SetProjectDetails(project);

                        projectList.Add(project);
                    }
                    catch (Exception e)
                    {
                        log.Error("The following tasks failed: " + e.Message);
                    }
                }
            }

            return projectList;
        }

        /// <summary>
        /// Removes the gated type from the list that HostProfileManager.ProjectTypes returns when
        /// that type is not allowed, and returns that same list.
        /// </summary>
        public List<string> GetNewProjectTypes()
        {

            var types = HostProfileManager.ProjectTypes;
            if (!AllowOracleProjectType)
            {
                types.Remove("Oracle SIM");
            }
            return types;
        }

        /// <summary>
        /// Clears all per-project state in order: sends telemetry, raises OnUnloadingProject, sets
        /// CurrentProject to null, raises OnUnloadProject, then clears the capture list, the
        /// keyboard manager, the scratch project and the changed flag. With no project open it
        /// still runs: the telemetry block is skipped and the log shows an empty name.
        /// </summary>
        public void UnloadProject()
        {
            if(TelemetryData != null && CurrentProject != null)
            {
                TelemetryClient telemetryClient = ConsoleTelemetry.TelemetryClient;
                // Flow entries are joined with commas; for example, entries A and B are sent as
                // "A,B". An empty flow sends no event, but the data is still cleared.
                string telemetryFlow = String.Join(",", TelemetryData.Flow);
                if (!String.IsNullOrWhiteSpace(telemetryFlow))
                {
                    Dictionary<string, string> telemetryData = new Dictionary<string, string>();
                    telemetryData.Add("NewProjectFlow", telemetryFlow);
                    // When the telemetry client is null, nothing is sent and unloading goes on.
                    telemetryClient?.TrackEvent("ConsoleUnloadProject", telemetryData);
                }
                TelemetryData.Flow.Clear();
                TelemetryData = null;
            }
            log.Info("Unloading Project [" + CurrentProject?.Name + "]");
            OnUnloadingProject?.Invoke();
            CurrentProject = null;
            OnUnloadProject?.Invoke();
            ActiveWLTSCFiles.Clear();
            keyboardManager = null;
            // The scratch project is removed on every unload, so it does not outlive the project
            // that was open.
            DeleteProject(tempProjectName);
            ProjectChanged = false;
        }

        /// <summary>
        /// Writes the edited .pro file under the new name, then copies the folder and deletes the
        /// old project. If only the company changes, the same .pro path is read and written back in
        /// place, and the folders are not touched.
        /// </summary>
        public void RenameProject(string oldName, string newName, string company, string newCompany)
        {
            // If the name and company stay the same, no need to do anything
            if (oldName == newName && company == newCompany)
            {
                return;
            }

            // Get the directory where the Project files are stored
            string projectPath = GetProjectsPath();

            // Build the paths of the project directories and project files
            string oldProPath = Path.Combine(projectPath, oldName);
            string newProPath = Path.Combine(projectPath, newName);
            string oldJsonFilePath = Path.Combine(projectPath, oldName + projectExtension);
            string newJsonFilePath = Path.Combine(projectPath, newName + projectExtension);

            // The .pro file is written before the folder copy; if the copy throws, the new .pro
            // file already exists and the old project is still in place.
            RenameValuesInProjectXml(newName, newCompany, oldJsonFilePath, newJsonFilePath);
            CopyProjectContent(oldName, newName, oldProPath, newProPath);
        }

        /// <summary>
        /// Fills in the summary fields that are still null on a project read from its .pro file,
        /// then writes the .pro file back, so later listings read stored values instead of opening
        /// the sub-files again. Voice, keyboard and script work runs as parallel tasks; screens and
        /// templates run afterwards on the calling thread.
        /// </summary>
        private async Task SetProjectDetails(Project project)
        {
            // Tasks are keyed by a label so that a failure can be reported by name.
            Dictionary<string, Task> tasks = new Dictionary<string, Task>();

            bool shouldSaveProject = false;

            if (project.VoiceEnabled == null)
            {
                tasks.Add("SetProjectVoiceEnabledBool", Task.Run(() => SetProjectVoiceEnabledBool(project)));
            }

            if (project.KeyboardsCount == null)
            {
                tasks.Add("SetProjectKeyboardsCount", Task.Run(() => SetProjectKeyboardsCount(project)));
            }

            if (project.ScriptsCount == null)
            {
                tasks.Add("SetProjectScriptsCount", Task.Run(() => SetProjectScriptsCount(project)));
            }

            try
            {
                // Run all tasks until they're all complete
                if (tasks.Any())
                {
                    // WhenAll waits for every task and then rethrows the first failure. The catch
                    // below lists every faulted task; for example, "SetProjectKeyboardsCount,
                    // SetProjectScriptsCount" when both failed.
                    await Task.WhenAll(tasks.Values);
                    // If any task ran, there are new values to store.
                    shouldSaveProject = true;
                }

                // Required for both styles & screen capture folder checks/migration, unable to process asynchronously
                if (project.ScreensCount == null)
                {
                    // Uses the shared ScreenService: it is loaded with this project's screens and
                    // then cleared, so the step works on state that other code also reads.
                    SetProjectScreensCount(project);
                    shouldSaveProject = true;
                }

                if (project.TemplatesCount == null)
                {
                    SetProjectTemplatesCount(project);
                    shouldSaveProject = true;
                }

                // Process for projects after extracting details
                if (shouldSaveProject)
                {
                    // Writes the whole Project back, so the .pro file gets the fields that were
                    // read plus the newly filled counts.
                    XmlSerialize.SerializeToFile(project, GetProjectsPath(), project.Name + projectExtension);
                }
            }
            catch (Exception e)
            {
                log.Error("Failed to load project: " + project.Name + " \r " + e.Message, e);
                IEnumerable<string> tasksFailed = tasks.Where(x => x.Value.IsFaulted).Select(y => y.Key);
                // The new exception's message holds only the names of faulted tasks, so a failure
                // in the screen or template step gives an empty list and the details are only in
                // the log.
                throw new Exception(string.Join(", ", tasksFailed));
            }
        }

        /// <summary>
        /// Loads the host profile into project.Profile before UpdateVoiceEnabledBool runs; if
        /// hostprofile.xml is missing, it gets the default for the project's manifest type.
        /// </summary>
        private void SetProjectVoiceEnabledBool(Project project)
        {
            project.Profile = LoadHostProfile(Path.Combine(project.BasePath, project.HostProfileInfo.Path), project);
            project.UpdateVoiceEnabledBool();
        }

        /// <summary>
        /// Borrows the shared ScreenService for one project: load its screens, update the count,
        /// then clear the service again.
        /// </summary>
        private void SetProjectScreensCount(Project project)
        {
            ScreenService.Service.LoadScreenDataFromProject(project);
            project.UpdateScreensCount();
            ScreenService.Service.ClearService();
        }

        /// <summary>
        /// Opens the project's keyboards with a new KeyboardManager and stores it in the shared
        /// keyboardManager field, which replaces the instance that was there.
        /// </summary>
        private void SetProjectKeyboardsCount(Project project)
        {
            keyboardManager = new KeyboardManager();
            string projDir = Path.Combine(GetProjectsPath(), project.Name);
            keyboardManager.Open(projDir);
            project.UpdateKeyboardsCount(keyboardManager);
        }

        /// <summary>
        /// A missing rules file leaves Rules and TemplatesCount as they were, so TemplatesCount
        /// stays null and this step runs again on the next listing.
        /// </summary>
        private void SetProjectTemplatesCount(Project project)
        {
            Templates rules = LoadFormattingRules(Path.Combine(project.BasePath, project.RulesInfo.Path), project);
            if (rules == null)
            {
                return;
            }

            project.Rules = rules;
            project.UpdateTemplatesCount();
        }

        /// <summary>
        /// LoadScripts gives an empty list when scripts.xml is missing, so the count is then taken
        /// from an empty list.
        /// </summary>
        private void SetProjectScriptsCount(Project project)
        {
            project.Scripts = LoadScripts(Path.Combine(project.BasePath, project.ScriptInfo.Path));
            project.UpdateScriptsCount();
        }

        /// <summary>
        /// Same direct XML edit as CloneProject, but CreationDate is kept and only LastSaveDate is
        /// refreshed. newFilePath may equal oldFilePath, because the document is fully loaded
        /// before the writer opens the file.
        /// </summary>
        private void RenameValuesInProjectXml(string newName, string newCompany, string oldFilePath, string newFilePath)
        {
            XmlDocument xmlFile = new XmlDocument();
            xmlFile.Load(oldFilePath);
            xmlFile.DocumentElement.SelectSingleNode("Name").InnerText = newName;
            xmlFile.DocumentElement.SelectSingleNode("Company").InnerText = newCompany;

            // Update Custom CSS path so it points to the correct custom.css file
            XmlNode customCSSWithOldProjectPath = xmlFile.DocumentElement.SelectSingleNode("CustomCssInfo")?.Attributes.GetNamedItem("path");
            if (customCSSWithOldProjectPath != null && !String.IsNullOrEmpty(customCSSWithOldProjectPath.Value))
            {
                customCSSWithOldProjectPath.Value = BundleService.CustomCssFile;
            }

            xmlFile.DocumentElement.SelectSingleNode("LastSaveDate").InnerText = DateTime.Now.ToString("o");

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.CloseOutput = true;
            using (XmlWriter writer = XmlWriter.Create(newFilePath, settings))
            {
                xmlFile.Save(writer);
            }
        }

        /// <summary>
        /// The new folder is created first so the copy has a target; DeleteProject then removes the
        /// old folder and, because that folder existed, the old .pro file too.
        /// </summary>
        private void CopyProjectContent(string oldName, string newName, string oldPath, string newPath)
        {
            // If the name isn't changing, no need to copy the folder
            if (oldName != newName)
            {
                Directory.CreateDirectory(Path.Combine(GetProjectsPath(), newName));
                Helpers.CopyDirectory(oldPath, newPath, false);
                DeleteProject(oldName);
            }
        }

        /// <summary>
        /// Maps a name to &lt;Projects&gt;\&lt;name&gt;.pro; the project folder is then found the
        /// same way by LoadProjectFromFile.
        /// </summary>
        public bool LoadProjectByName(string projectName)
        {
            string filename = Path.Combine(GetProjectsPath(), projectName + projectExtension);
            return LoadProjectFromFile(filename);
        }

        /// <summary>
        /// Reads a .pro file, makes it CurrentProject and loads its sub-files. Returns false when
        /// the file yields null or any step throws. The previous project is not unloaded here, and
        /// a throw in LoadProjectResources leaves CurrentProject set to the partly loaded project.
        /// </summary>
        public bool LoadProjectFromFile(string filePath)
        {
            log.Info("Loading Project [" + filePath + "]");
            bool retValue = true;

            try
            {  
                Project project = XmlSerialize.DeserializeFromFile<Project>(filePath);
                if (project == null)
                    return !retValue;

                CurrentProject = project;
                // The folder name comes from the file name, not from the Name inside the file, and
                // is always under the Projects folder; for example, dir\Demo.pro opened from
                // anywhere gives <Projects>\Demo.
                CurrentProject.BasePath = Path.Combine(GetProjectsPath(), Path.GetFileNameWithoutExtension(filePath));
                LoadProjectResources();
                OnLoadProject?.Invoke();
            }
            catch (Exception e)
            {
                log.Error("Exception: " + e.Message + " \r " + e.InnerException?.Message, e);
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Loads the sub-files of CurrentProject. A Global manifest reads only global.wlxgp; other
        /// types load profile, scripts, keyboards, rules, themes, native theme and styles. The
        /// profile must come before themes, native theme and styles, because each of those checks
        /// Profile.EmulationType.
        /// </summary>
        private void LoadProjectResources()
        {
            CurrentProject.Manifest = LoadManifest(Path.Combine(CurrentProject.BasePath, CurrentProject.ManifestInfo.Path));

            if (CurrentProject.Manifest.Type != "Global")
            {
                // openingProject true lets a loaded profile be updated through UpdateHostProfile;
                // a missing file gives the default profile for the manifest type.
                CurrentProject.Profile = LoadHostProfile(Path.Combine(CurrentProject.BasePath, CurrentProject.HostProfileInfo.Path), null, true);
                CurrentProject.Scripts = LoadScripts(Path.Combine(CurrentProject.BasePath, CurrentProject.ScriptInfo.Path));
                keyboardManager = new KeyboardManager();
                // Keyboards are found by the project's Name under the Projects folder, while the
                // other sub-files use BasePath; the two give the same folder when the file name
                // matches the stored Name.
                string projDir = Path.Combine(GetProjectsPath(), CurrentProject.Name);
                keyboardManager.Open(projDir);
                // A missing rules file returns null and keeps whatever Rules the project already
                // had when it was read.
                Templates rules = LoadFormattingRules(Path.Combine(CurrentProject.BasePath, CurrentProject.RulesInfo.Path));
                if (rules != null)
                {
                    CurrentProject.Rules = rules;
                }

                var themes = LoadThemes(Path.Combine(CurrentProject.BasePath, CurrentProject.ThemeInfo.Path));
                if (themes != null)
                {
                    CurrentProject.Themes = themes;
                }

                // Themes are patched with FixMissingStyles and written back at once, so opening a
                // project also rewrites themes.xml.
                CurrentProject.Themes.FixMissingStyles();
                SaveThemes(CurrentProject);

                // Native theme settings are loaded only for emulation types other than WEB and the
                // gated type; a missing file gives new default settings.
                if (CurrentProject.Profile.EmulationType != "WEB" && CurrentProject.Profile.EmulationType != "ORACLE SIM")
                {
                    NativeThemeSettings nativeTheme = LoadNativeTheme(Path.Combine(CurrentProject.BasePath, CurrentProject.NativeThemeInfo.Path));
                    if (nativeTheme != null)
                    {
                        CurrentProject.NativeTheme = nativeTheme;
                    }
                }

                // Styles are a complicated mess with both Oracle SIM and WEB files in the BaseProject, we need to exclude the
                // Default path for those styles.
                if(CurrentProject.Profile.EmulationType != "WEB")
                {
                    // For WEB profiles, Styles keeps whatever was read from the .pro file.
                    CurrentProject.Styles = LoadStyles(Path.Combine(CurrentProject.BasePath, CurrentProject.StylesInfo.Path));
                }

                return;
            }
            // A missing global.wlxgp leaves the global preferences in HostProfileManager as they
            // were.
            string _projDirGlobal = Path.Combine(CurrentProject.BasePath, "global.wlxgp");
            LoadGlobalPreferences(_projDirGlobal);
        }

        /// <summary>
        /// Null until SetProductPath or the first GetProductPath call; the Projects folder and
        /// log4net.xml are looked up under this folder.
        /// </summary>
        private string _productPath = null;

        public void SetProductPath(string folderPath)
        {

            _productPath = folderPath;

        }

        public string GetProductPath()
        {

            if (_productPath == null)
            {

                _productPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dorvoza", "Velocity Console");

            }

            return _productPath;

        }

        /// <summary>
        /// Every project path in this class starts here; for example,
        /// &lt;product&gt;\Projects\Demo.pro and &lt;product&gt;\Projects\Demo.
        /// </summary>
        public string GetProjectsPath()
        {
            return Path.Combine(GetProductPath(), projectsFolder);
        }

        /// <summary>
        /// Returns null before any project is created or opened, and after UnloadProject.
        /// </summary>
        public KeyboardManager GetKeyboardManager()
        {
            return keyboardManager;
        }

        /// <summary>
        /// Stamps the deployment time and runs a full SaveProject, so deploying also writes every
        /// sub-file.
        /// </summary>
        public void SaveLastDeploymentDate()
        {
            CurrentProject.LastDeploymentDate = DateTime.Now;
            SaveProject();
        }

        /// <summary>
        /// Saves the keyboards into the project folder and rebuilds KeyboardListInfo. The list is
        /// emptied first and gets its single entry only if the save succeeded, so a failed save
        /// leaves the project with no keyboard reference.
        /// </summary>
        public void SaveKeyboardSubProject()
        {
            if ((CurrentProject != null) && (keyboardManager != null))
            {
                string appDir = Path.Combine(GetProjectsPath(), CurrentProject.Name);
                bool saved = keyboardManager.Save(appDir, "");
                //Remove existing entries for keyboards

                CurrentProject.KeyboardListInfo.Clear();
                if (saved)
                {
                    FileDescription fileDescription = new FileDescription
                    {
                        Name = "keyboard",
                        Path = Path.Combine(keyboardFolder, KeyboardManager.KEYBOARDS_XML)
                    };

                    CurrentProject.KeyboardListInfo.Add(fileDescription);
                }
            }
        }

        /// <summary>
        /// Updates only the editor position (current screen, script and scope) inside the .pro file
        /// on disk and keeps the other stored fields, so pending edits are not saved along with it.
        /// </summary>
        public void SaveProjectTrackingDetails()
        {
            string projectDirectory = GetProjectsPath();
            // Joined with a backslash, which gives <product>\Projects\Demo.pro for a project named
            // Demo.
            string projectFullPath = projectDirectory + "\\" + CurrentProject.Name + projectExtension;

            // If the project file doesn't exist, don't try to save details in it
            if (File.Exists(projectFullPath) && CurrentProject.Manifest.Type != "Global")
            {
                Project projectFile = XmlSerialize.DeserializeFromFile<Project>(projectFullPath);

                // Copy the tracking details of the CurrentProject into the project file
                projectFile.CurrentScreen = CurrentProject.CurrentScreen;
                projectFile.CurrentScriptName = CurrentProject.CurrentScriptName;
                projectFile.CurrentScriptScopeIndex = CurrentProject.CurrentScriptScopeIndex;

                // Save the project file with updated details
                XmlSerialize.SerializeToFile(projectFile, projectDirectory, projectFile.Name + projectExtension);
            }
        }

        /// <summary>
        /// Writes the current project and returns false, after logging, if anything throws. Normal
        /// projects first refresh their stored counts, then write each sub-file and the .pro file
        /// last, so the .pro file holds the names and paths those steps just set. An optional
        /// BackgroundWorker gets progress 10, 40, 60, 80 and 100.
        /// </summary>
        public bool SaveProject(BackgroundWorker bk = null, bool deleteOrphanTemplates = true)
        {
            log.Info("Saving Project [" + CurrentProject?.Name + "]");
            try
            {
                // With no project open, this access throws; the catch logs it and the method
                // returns false.
                if(CurrentProject.Manifest.Type != "Global")
                {
                    CurrentProject.UpdateVoiceEnabledBool();
                    CurrentProject.UpdateScriptsCount();
                    CurrentProject.UpdateScreensCount();
                    CurrentProject.UpdateTemplatesCount();
                    if (keyboardManager != null)
                        CurrentProject.UpdateKeyboardsCount(keyboardManager);
                    string projectPath = GetProjectsPath();
                    CurrentProject.LastSaveDate = DateTime.Now;
                    CurrentProject.PrepareForSerialization();
                    if (bk != null)
                        bk.ReportProgress(10);
                    string projDir = Path.Combine(projectPath, CurrentProject.Name);
                    // Each Save step below sets its matching Info name and path, or resets it when
                    // no file is written, so all of them must run before the .pro file is written.
                    SaveHostProfile(projDir, CurrentProject);
                    SaveManifest(projDir, CurrentProject);
                    SaveScripts(projDir, CurrentProject);
                    SaveScreenData(projDir, CurrentProject);
                    if(deleteOrphanTemplates)
                    {
                        if (OnRemoveOrphan != null)
                            OnRemoveOrphan();
                    }

                    SaveFormattingRules(projDir, CurrentProject);
                    SaveStyles(projDir);
                    SaveThemes(CurrentProject);
                    SaveNativeTheme(projDir, CurrentProject);
                    if (bk != null)
                        bk.ReportProgress(40);
                    SaveResources(projDir, CurrentProject);
                    if (bk != null)
                        bk.ReportProgress(60);
                    SaveKeyboardSubProject();
                    if (bk != null)
                        bk.ReportProgress(80);
                    XmlSerialize.SerializeToFile(CurrentProject, projectPath, CurrentProject.Name + projectExtension);
                    if (bk != null)
                        bk.ReportProgress(100);
                    // The changed flag and the keyboard manager's modified state are cleared only
                    // after every write succeeded; a failure leaves the project marked unsaved.
                    MarkSavedState();
                }
                else
                {
                    //Global.wlxgp, project file and manifest.xml is all we need to save.
                    string projectPathGlobal = GetProjectsPath();
                    string projDirGlobal = Path.Combine(projectPathGlobal, CurrentProject.Name);
                    SaveManifest(projDirGlobal, CurrentProject);
                    XmlSerialize.SerializeToFile(CurrentProject, projectPathGlobal, CurrentProject.Name + projectExtension);
                    // The folder must exist for FileMode.Create; SaveManifest above creates
                    // BasePath if it is missing.
                    SaveGlobalPreferences(projDirGlobal);
                    MarkSavedState();
                }
            }
            catch (Exception ex)
            {
                log.Error($"Exception: {ex.Message} \r {ex.InnerException}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// FileMode.Create empties an existing global.wlxgp before the preferences are written.
        /// </summary>
        private void SaveGlobalPreferences(string projectDir)
        {
            using (FileStream fs = new FileStream(Path.Combine(projectDir, "global.wlxgp"), FileMode.Create))
            {
                HostProfileManager.GlobalPreferences.WriteToStream(fs);
            }
        }

        /// <summary>
        /// Reads only when the file exists; otherwise the global preferences in HostProfileManager
        /// stay as they were.
        /// </summary>
        private void LoadGlobalPreferences(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    HostProfileManager.ReadGlobalPreferences(fs);
                }
            }
        }

        /// <summary>
        /// Applies pending custom CSS changes. Each entry queued for saving is copied into the
        /// styles folder under its Name, and its Path is changed to the relative styles path; then
        /// the entries queued for deletion are removed, both queues are emptied and styles.xml is
        /// written.
        /// </summary>
        private void SaveStyles(string projectDir)
        {
            CurrentProject.StylesInfo.Name = "styles";
            CurrentProject.StylesInfo.Path = stylesFileName;

            var savedStyleLoc = Path.Combine(projectDir, BundleService.StylesFolder);
            Directory.CreateDirectory(savedStyleLoc);
            List<string> failedCopySources = new List<string>();

            foreach (var cssToSave in CurrentProject.Styles.CustomCssInfoForSave)
            {
                string oldLoc = Path.Combine(savedStyleLoc, cssToSave.Name);
                // With an empty Path, the earlier copy under this Name is deleted and nothing is
                // copied.
                if (string.IsNullOrEmpty(cssToSave.Path) && File.Exists(oldLoc))
                {
                    File.Delete(oldLoc);
                }

                if (File.Exists(cssToSave.Path))
                {
                    try
                    {
                        FileHelper.CopyFileWithNewName(cssToSave.Path, savedStyleLoc, cssToSave.Name);
                        // After the copy, Path is relative to the project folder, e.g.
                        // <StylesFolder>\site.css, the form that the delete loop and
                        // ExportCustomCss combine with a folder.
                        cssToSave.Path = Path.Combine(BundleService.StylesFolder, cssToSave.Name);
                    }
                    catch (IOException e)
                    {
                        log.Error("Exception Copying Custom CSS: " + cssToSave.Name + ": " + e.Message);
                        // The failed source is recorded so that the delete loop keeps a file whose
                        // copy did not succeed.
                        failedCopySources.Add(cssToSave.Path);
                    }
                }
            }
            // Both queues are emptied even after a failed copy, so the next save does not try
            // again.
            CurrentProject.Styles.CustomCssInfoForSave.Clear();

            foreach (var cssToDelete in CurrentProject.Styles.CustomCssInfoForDelete)
            {
                string fullPath = Path.Combine(projectDir, cssToDelete.Path);
                if (File.Exists(fullPath) && !failedCopySources.Contains(fullPath))
                {
                    try
                    {
                        File.Delete(fullPath);
                    }
                    catch (Exception e)
                    {
                        log.Error("Exception Deleting Custom CSS: " + cssToDelete.Name + ": " + e.Message);
                    }
                }

            }
            CurrentProject.Styles.CustomCssInfoForDelete.Clear();

            XmlSerialize.SerializeToFile(CurrentProject.Styles, projectDir, stylesFileName);
        }

        /// <summary>
        /// Handles three cases: styles.xml present, with a custom CSS file in the project root
        /// added through LoadOldCustomCss if it is not yet listed; only the root CSS present, added
        /// to new Styles; or neither, which gives empty Styles.
        /// </summary>
        private Styles LoadStyles(string stylesPath)
        {
            Styles retVal = null;

            string customCssPath = Path.Combine(CurrentProject.BasePath, BundleService.CustomCssFile);
            if (File.Exists(stylesPath))
            {
                retVal = XmlSerialize.DeserializeFromFile<Styles>(stylesPath);
                if (File.Exists(customCssPath))
                {
                    // The root CSS counts as already listed when any entry has the same Name.
                    var foundCss = retVal.AllCustomCssInfo.FirstOrDefault(css => css.Name == BundleService.CustomCssFile);
                    if (foundCss == null)
                    {
                        retVal = LoadOldCustomCss(retVal);
                    }
                }
            }
            else if (File.Exists(customCssPath))
            {
                retVal = LoadOldCustomCss(new Styles());
            }
            else
            {
                retVal = new Styles();
            }

            return retVal;
        }

        /// <summary>
        /// Sets up the move of the root custom CSS: it becomes the current and listed stylesheet,
        /// is queued for copying into the styles folder, and its root copy is queued for deletion;
        /// the next SaveStyles does both. The delete queue gets its own FileDescription because
        /// SaveStyles changes the Path of the saved entry, which would otherwise point the delete
        /// at the new copy.
        /// </summary>
        private Styles LoadOldCustomCss(Styles styles)
        {
            var desc = new FileDescription()
            {
                Name = BundleService.CustomCssFile,
                Path = Path.Combine(CurrentProject.BasePath, BundleService.CustomCssFile)
            };
            styles.CurrentCssInfo = desc;
            styles.AllCustomCssInfo.Add(desc);
            styles.CustomCssInfoForSave.Add(desc);
            styles.CustomCssInfoForDelete.Add(new FileDescription()
            {
                Name = BundleService.CustomCssFile,
                Path = Path.Combine(CurrentProject.BasePath, BundleService.CustomCssFile)
            });
            return styles;
        }

        /// <summary>
        /// Writes the current custom CSS, or the embedded default.css when the project has no
        /// current CSS path, to the file path given in exportDir. Returns a localized success or
        /// failure message instead of throwing.
        /// </summary>
        public string ExportCustomCss(string exportDir, Project currentProject)
        {
            string retValue = String.Empty;
            try
            {
                string cssPath = Instance.CurrentProject.Styles.CurrentCssInfo.Path;
                string currentCustomCss = Path.Combine(GetProjectsPath(), CurrentProject.Name, cssPath);

                if (String.IsNullOrEmpty(exportDir))
                {
                    throw new Exception("No export location specified for " + BundleService.CustomCssFile);
                }
                // exportDir is a file path; only its parent folder has to exist.
                if (!Directory.Exists(Path.GetDirectoryName(exportDir)))
                {
                    throw new DirectoryNotFoundException("Directory does not exist: Could not write out " + BundleService.CustomCssFile);
                }

                // An empty current path means there is no project stylesheet to copy, so the
                // default resource is written instead.
                if (String.IsNullOrEmpty(cssPath))
                {
                    //export default css.

                    Assembly assembly = Assembly.GetExecutingAssembly();

                    string resourceName = "Cyvivia.Resources.default.css";

                    using (Stream assemblyCss = assembly.GetManifestResourceStream(resourceName))
                    {
                        using (FileStream fileStream = new FileStream(exportDir, FileMode.Create, FileAccess.Write))
                        {
                            assemblyCss.CopyTo(fileStream);
                        }
                    }

                    retValue = AppResources.Properties.Resources.SuccessfullyExportedCustomCss;
                }
                else
                {
                    // The path is taken under <Projects>\<Name>; for example, styles\site.css in
                    // project Demo reads <Projects>\Demo\styles\site.css.
                    if (!File.Exists(currentCustomCss))
                    {
                        throw new DirectoryNotFoundException("No " + BundleService.CustomCssFile + " exists to export");
                    }

                    string exportedDirectory = Path.GetDirectoryName(exportDir);
                    string exportedFile = Path.GetFileName(exportDir);
                    FileHelper.CopyFileWithNewName(currentCustomCss, exportedDirectory, exportedFile);

                    retValue = AppResources.Properties.Resources.SuccessfullyExportedCustomCss;
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                // Falls back to an empty string if the resource lookup returns null.
                retValue = (AppResources.Properties.Resources.FailedToExportCustomCss ?? "");
            }

            return retValue;
        }

        /// <summary>
        /// Builds the deployment files in deployLocation and returns a localized result message.
        /// Normal projects get &lt;deployName&gt;&lt;DeploymentExtension&gt; and, for recognition
        /// languages other than ENU and SPM, a voice package; Global projects only copy
        /// global.wlxgp.
        /// </summary>
        public string DeployProject(string deployName, string deployLocation)
        {
            log.Info("Starting Deployment [" + deployName + "]");

            if (CurrentProject.Manifest.Type != "Global")
            {
                // The Speakeasy voice provider needs the Speakeasy tools to be installed before a
                // deployment is attempted.
                if (CurrentProject.Profile.VoiceProvider == (int)VoiceProviderType.Speakeasy)
                {
                    if (!App.SpeakeasyInstalled())
                    {
                        return AppResources.Properties.Resources.DeploymentFailed
                               + "\n" + AppResources.Properties.Resources.SpeakeasyToolsMsg;
                    }
                }

                // Needs a keyboard manager to be set; this call is outside the try below, so a
                // null here reaches the caller.
                GetKeyboardManager().refreshFileListForExportOrDeploy();

                string profileName = deployName + BundleService.DeploymentExtension;
                string voiceName = deployName + BundleService.VoicePackageExtension;

                string profilePath = Path.Combine(deployLocation, profileName);
                string voicePath = Path.Combine(deployLocation, voiceName);

                try
                {
                    string lang = CurrentProject.Profile.Voice.VoiceRecognitionLanguage;

                    BundleService.CreateDeployment(CurrentProject, profilePath);
                    // ENU and SPM get no voice package; any other code produces
                    // <deployName><VoicePackageExtension>, filtered to that language.
                    if (lang != "ENU" && lang != "SPM")
                    {
                        BundleService.CreateVoicePackage(CurrentProject, voicePath, new VoiceResourceFilter(lang));
                    }
                    // Runs a full SaveProject, and its true or false result is not checked.
                    SaveLastDeploymentDate();
                }
                catch (Exception e)
                {
                    log.Error("Deployment Failed: " + e.Message);
                    // The modal dialog is shown before the profile file is removed.
                    ShowDeployFailedDialog();
                    try
                    {
                        // Only the profile file is deleted on failure; voicePath is not touched.
                        File.Delete(profilePath);
                    }
                    catch (Exception) { }
                    return AppResources.Properties.Resources.DeploymentFailed;
                }
                log.Info("Finishing Deployment [" + deployName + "]");

                // Telemetry is sent only after the profile deployment succeeded.
                DeployProfileTelemetry();
            }
            else
            {
                //Copy global.wlxgp to deployment location
                try
                {
                    string projDir = Path.Combine(CurrentProject.BasePath, "global.wlxgp");
                    // Overwrites any global.wlxgp already at the destination.
                    File.Copy(projDir, Path.Combine(deployLocation, "global.wlxgp"), true);
                    DeployGlobalTelemetry();
                }
                catch (Exception e)
                {
                    log.Error("Global Preferences Deployment Failed: " + e.Message);
                    return AppResources.Properties.Resources.DeploymentFailed;
                }
            }

            return AppResources.Properties.Resources.DeploymentSuccessful;
        }

        /// <summary>
        /// Sends one ConsoleDeploy event, with counts as metrics and profile settings as string
        /// properties; nothing is sent when no telemetry client is configured.
        /// </summary>
        private void DeployProfileTelemetry()
        {
            TelemetryClient telemetryClient = ConsoleTelemetry.TelemetryClient;
            if(telemetryClient != null)
            {
                Project currentProject = CurrentProject;
                Dictionary<string, double> telemetryMetrics = new Dictionary<string, double>();
                telemetryMetrics.Add("scriptCount", currentProject.Scripts.Count);
                telemetryMetrics.Add("templateCount", currentProject.Rules.CountTemplates);
                // Missing layouts report 0, but keyboardManager itself must be set.
                telemetryMetrics.Add("keyboardCount", keyboardManager.LoadedKeyboardSet?.Layouts?.Count ?? 0);
                Dictionary<string, string> telemetryProperties = new Dictionary<string, string>();
                telemetryProperties.Add("emulationType", currentProject.Profile.EmulationType);
                telemetryProperties.Add("profileGuid", currentProject.Profile.Guid);
                telemetryProperties.Add("voiceProvider", currentProject.Profile.VoiceProvider.ToString());
                telemetryProperties.Add("nativeMode", currentProject.Profile.NativeMode ? "Y" : "N");
                telemetryProperties.Add("copyPasteEnabled", currentProject.Profile.CopyPasteEnabled ? "Y" : "N");
                telemetryProperties.Add("showWifiIcon", currentProject.Profile.ShowWifiIcon ? "Y" : "N");
                telemetryProperties.Add("showBatteryIcon", currentProject.Profile.ShowBatteryIcon ? "Y" : "N");
                // Counts connection entries whose Type is not None, sent as text because
                // properties are strings.
                telemetryProperties.Add("connectProCount", 
                    currentProject.Profile.ConnectProlist.Count(cp => cp.Type != ConnectProType.None).ToString());
                if (currentProject.Profile.VoiceProvider == (int)VoiceProviderType.Speakeasy)
                {
                    telemetryProperties.Add("TTS", currentProject.Profile.Voice.Language);
                    telemetryProperties.Add("STT", currentProject.Profile.Voice.VoiceRecognitionLanguage);
                    telemetryProperties.Add("voice", currentProject.Profile.Voice.VoiceName);
                }
                telemetryProperties.Add("printing", currentProject.Profile.PrinterType.ToString());
                // The property key is scanner.<Vendor>; scanner settings with the same vendor
                // share one key.
                foreach (ScannerSetting scannerSetting in currentProject.Profile.ScannerSettinglist)
                {
                    telemetryProperties["scanner." + scannerSetting.Vendor] = "Y";
                }
                foreach (ScriptWithScope script in currentProject.Scripts)
                {
                    // Each script becomes its own metric; a duplicate FunctionName keeps the last
                    // script's value.
                    telemetryMetrics["script:" + script.FunctionName] = script.Scopes.Count();
                }
                telemetryClient.TrackEvent("ConsoleDeploy", telemetryProperties, telemetryMetrics);
            }
        }

        /// <summary>
        /// Reports global preferences as metrics only, with no properties: flags as 1 or 0 and the
        /// session limit as a number. changePassword is 0 while ConfigPassword still matches the
        /// value tested here.
        /// </summary>
        private void DeployGlobalTelemetry()
        {
            TelemetryClient telemetryClient = ConsoleTelemetry.TelemetryClient;
            if (telemetryClient != null)
            {
                GlobalPreferences preferences = HostProfileManager.GlobalPreferences;
                Dictionary<string, double> telemetryMetrics = new Dictionary<string, double>();
                telemetryMetrics.Add("changePassword", (preferences.ConfigPassword.Matches("system") ? 0 : 1));
                telemetryMetrics.Add("maxSessions", preferences.MaximumSessions);
                telemetryMetrics.Add("removeDemoProfile", preferences.RemoveDemoProfile ? 1 : 0);
                telemetryMetrics.Add("hideExit", preferences.HamburgerHideExit ? 1 : 0);
                telemetryMetrics.Add("lockTaskMode", preferences.LockTaskMode ? 1 : 0);
                telemetryClient.TrackEvent("ConsoleDeployGlobal", null, telemetryMetrics);
            }
        }

        /// <summary>
        /// Modal, so DeployProject waits until the user closes the dialog.
        /// </summary>
        private void ShowDeployFailedDialog()
        {
            var deployDialog = new Views.Dialogs.DeployFailedDialog();
            deployDialog.ShowDialog();
        }

        /// <summary>
        /// Only raises OnSelectProject; nothing is loaded here, so the subscriber decides how to
        /// open the project.
        /// </summary>
        public void OpenProjectByName(string projectName)
        {
            OnSelectProject?.Invoke(projectName);
        }

        /// <summary>
        /// Like the other raising methods, this does nothing when no handler is attached.
        /// </summary>
        public void NeedShowCurrentProjectSetting(int index)
        {
            if (OnShowCurrentProjectSetting != null)
            {
                OnShowCurrentProjectSetting(index);
            }
        }

        public void NeedShowHostProfilesSetting()
        {
            if (OnShowHostProfilesSetting != null)
            {
                OnShowHostProfilesSetting();
            }
        }

        public void ShowScriptsScreen()
        {
            OnShowScripts?.Invoke();
        }

        public void UpdateScriptGrid()
        {
            OnUpdateScriptsGrid?.Invoke();
        }

        public void UpdateMatchKey()
        {
            OnUpdateMatchKeyValue?.Invoke();
        }

        public void DoUpdateSearchText(string text)
        {
            OnUpdateSearchText?.Invoke(text);
        }

        public void MultipleScreensSelected(bool areMultipleScreensSelected)
        {
            OnAreMultipleScreensSelected?.Invoke(areMultipleScreensSelected);
        }

        public void UpdateSelectedScreens(ICollection<ScreensListViewModel.ScreenListInfo> selectedScreenData)
        {
            OnUpdateSelectedScreens?.Invoke(selectedScreenData);
        }

        public void DoRefreshScreens()
        {
            OnRefreshScreens?.Invoke();
        }

        /// <summary>
        /// Resolves a file description's relative path against the folder of the project it belongs
        /// to.
        /// </summary>
        public string MakePath(object component, FileDescription file)
        {
            return MakePath(component, file.Path);
        }

        /// <summary>
        /// A Project uses its own BasePath, a HostProfile uses CurrentProject's folder, and any
        /// other object gives an empty string; for example, a project with BasePath
        /// &lt;Projects&gt;\Demo and "images\a.png" gives &lt;Projects&gt;\Demo\images\a.png.
        /// </summary>
        public string MakePath(object component, string file)
        {
            Project project = component as Project;
            if (project != null)
            {
                return Path.Combine(project.BasePath, file);
            }
            else if (component is HostProfile)
            {
                return Path.Combine(CurrentProject.BasePath, file);
            }
            return String.Empty;
        }

        /// <summary>
        /// Writes only the .pro file of the project in memory, then loads it again, so the
        /// sub-files are read back from disk and any unsaved changes to them are replaced.
        /// </summary>
        public void ReloadProject()
        {
            if (CurrentProject != null)
            {
                string projectPath = GetProjectsPath();
                XmlSerialize.SerializeToFile(CurrentProject, projectPath, CurrentProject.Name + projectExtension);
                ActiveWLTSCFiles.Clear();
                LoadProjectByName(CurrentProject.Name);
            }
        }

        /// <summary>
        /// Reads the sub-files again into the same project object without reading the .pro file,
        /// then raises OnLoadProject.
        /// </summary>
        public void ReloadProjectResources()
        {
            if (CurrentProject != null)
            {
                ActiveWLTSCFiles.Clear();
                LoadProjectResources();
                if (OnLoadProject != null)
                {
                    OnLoadProject();
                }
            }
        }

        /// <summary>
        /// Compares the profile with a newly created default for the manifest type. Equal means
        /// hostprofile.xml can be left out, because LoadHostProfile builds that same default when
        /// the file is missing.
        /// </summary>
        public bool RequireHostProfile(Project project)
        {
            return !project.Profile.Equals(HostProfileManager.CreateHostProfile(project.Manifest.Type));
        }

        private void SaveHostProfile(string appDir, Project project)
        {
            if (RequireHostProfile(project))
            {
                project.HostProfileInfo.Name = project.Profile.Name;
                project.HostProfileInfo.Path = profileFileName;
                project.Profile.Version = 11;
                XmlSerialize.SerializeToFile(project.Profile, appDir, profileFileName);
            }
            else
            {
                // A default profile resets HostProfileInfo and deletes any hostprofile.xml left
                // from an earlier save, ignoring delete errors.
                try
                {
                    project.HostProfileInfo = new FileDescription();
                    File.Delete(Path.Combine(appDir, profileFileName));
                }
                catch { }
            }
        }

        /// <summary>
        /// A file that exists but cannot be read returns null after logging. A missing file returns
        /// the default profile for the manifest type of targetProject, or of CurrentProject when no
        /// project is passed.
        /// </summary>
        private HostProfile LoadHostProfile(string hostProfilePath, Project targetProject = null, bool openingProject = false)
        {
            HostProfile retValue = null;
            if (File.Exists(hostProfilePath))
            {
                retValue = XmlSerialize.DeserializeFromFile<HostProfile>(hostProfilePath);
                if (retValue == null)
                {
                    // Add this error on same line to make copy and paste of log
                    // errors and subsequent search on id easier
                    var hostProfileArray = hostProfilePath.Split(Path.DirectorySeparatorChar);
                    // Logs the second-to-last path segment, which is the project folder; for
                    // example, ...\Projects\Demo\hostprofile.xml logs Demo.
                    log.Error("Error Deserializing project's HostProfile: " + hostProfileArray[hostProfileArray.Length - 2]);
                }
                else if (openingProject)
                {
                    retValue.UpdateHostProfile();
                }
            }
            else
            {
                retValue = HostProfileManager.CreateHostProfile((targetProject ?? CurrentProject).Manifest.Type);
            }
            return retValue;
        }

        /// <summary>
        /// Writes manifest.xml into appDir but creates BasePath; these are the same folder when the
        /// project's folder name equals its Name.
        /// </summary>
        private void SaveManifest(string appDir, Project project)
        {
            if (project != null && project.Manifest != null)
            {
                project.ManifestInfo.Name = "manifest";
                project.ManifestInfo.Path = manifestFileName;

                if (!Directory.Exists(project.BasePath))
                {
                    Directory.CreateDirectory(project.BasePath);
                }

                XmlSerialize.SerializeToFile(project.Manifest, appDir, manifestFileName);
            }
        }

        /// <summary>
        /// A missing file gives a new Manifest instead of null, so callers can read Type without a
        /// null check.
        /// </summary>
        private Manifest LoadManifest(string manifestFilePath)
        {
            if (!File.Exists(manifestFilePath))
            {
                return new Manifest();
            }

            return XmlSerialize.DeserializeFromFile<Manifest>(manifestFilePath);
        }

        /// <summary>
        /// A null or empty list deletes scripts.xml and resets ScriptInfo; LoadScripts gives an
        /// empty list back when the file is missing, so the state reads back the same.
        /// </summary>
        private void SaveScripts(string appDir, Project project)
        {
            if (project.Scripts != null && project.Scripts.Count > 0)
            {
                project.ScriptInfo.Name = "scripts";
                project.ScriptInfo.Path = scriptFileName;
                XmlSerialize.SerializeToFile(project.Scripts, appDir, scriptFileName);
            }
            else
            {
                try
                {
                    project.ScriptInfo = new FileDescription();
                    File.Delete(Path.Combine(appDir, scriptFileName));
                }
                catch { }
            }
        }

        private List<ScriptWithScope> LoadScripts(string scriptFilePath)
        {
            List<ScriptWithScope> retValue = null;
            if (File.Exists(scriptFilePath))
            {
                retValue = XmlSerialize.DeserializeFromFile<List<ScriptWithScope>>(scriptFilePath);
            }
            else
            {
                retValue = new List<ScriptWithScope>();
            }
            return retValue;
        }

        /// <summary>
        /// Matches the resources folder to WebResourceListInfo: files whose name is not listed are
        /// deleted, then each resource whose Path is not yet &lt;ResourcesFolder&gt;\&lt;Name&gt;
        /// is copied in and its Path rewritten. An empty list returns at once and leaves the folder
        /// as it is.
        /// </summary>
        private void SaveResources(string projectDir, Project project)
        {
            if (project != null && project.WebResourceListInfo.Count > 0)
            {
                string screenCapturePath = Path.Combine(projectDir, BundleService.ResourcesFolder);
                Directory.CreateDirectory(screenCapturePath);

                DirectoryInfo dirInfo = new DirectoryInfo(screenCapturePath);
                FileInfo[] currentFiles = dirInfo.GetFiles("*.*", SearchOption.AllDirectories);
                bool deletedSomething = false;
                foreach (FileInfo currentFile in currentFiles)
                {
                    // Files are matched by name alone across all subfolders; for example, a listed
                    // logo.png also keeps sub\logo.png.
                    if (!project.WebResourceListInfo.Select(x => x.Name).Contains(currentFile.Name))
                    {
                        currentFile.Delete();
                        deletedSomething = true;
                    }
                }

                if (deletedSomething)
                {
                    currentFiles = dirInfo.GetFiles("*.*", SearchOption.AllDirectories);
                }

                foreach (FileDescription resource in project.WebResourceListInfo)
                {
                    string resourcePath = Path.Combine(BundleService.ResourcesFolder, resource.Name);
                    // Case-sensitive, culture-aware comparison; a resource whose Path already
                    // equals the relative folder path is not copied again.
                    if (string.Compare(resource.Path, resourcePath) != 0)
                    {
                        FileHelper.CopyFile(resource.Path, screenCapturePath);
                        resource.Path = resourcePath;
                    }
                }
            }
        }

        /// <summary>
        /// Writes all screens held by the shared ScreenService to screen-captures\screenData.wltsc
        /// and makes that file the only capture entry and the only active file. With no screens,
        /// the whole screen-captures folder is deleted and both capture lists are emptied.
        /// </summary>
        private void SaveScreenData(string projectDir, Project project)
        {
            if(ScreenService.Service.ScreenData.Count > 0)
            {
                project.ScreenCaptureListInfo.Clear();
                var currentFile = new FileDescription
                {
                    Name = "screenData",
                    Path = Path.Combine(screensFolder, "screenData.wltsc"),
                };
                string fullFilePath = Path.Combine(projectDir, currentFile.Path);
                FileInfo fileInfo = new FileInfo(fullFilePath);
                // The folder is created when needed, e.g. on a project's first save.
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }

                // If the write fails, the capture list stays empty, so the .pro file written later
                // refers to no screen data.
                if (CaptureWriter.WriteScreenData(ScreenService.Service.ScreenData, fullFilePath))
                {
                    project.ScreenCaptureListInfo.Add(currentFile);

                    if (ActiveWLTSCFiles.Count > 0)
                    {
                        // The scratch capture file carries tempProjectName inside this project's
                        // screen-captures folder, and it is deleted only when it is one of the
                        // active files.
                        string tempScreenCapture = Path.Combine(projectDir, screensFolder, tempProjectName + ".wltsc");
                        // Delete the temp.wltsc file
                        foreach(string file in ActiveWLTSCFiles)
                        {
                            if (file == tempScreenCapture && File.Exists(file))
                                File.Delete(file);
                        }
                    }

                    ActiveWLTSCFiles.Clear();
                    ActiveWLTSCFiles.Add(fullFilePath);
                }
            }
            else if (ScreenService.Service.ScreenData.Count < 1)
            {
                // Screens were deleted, need to delete the screendata.wltsc.
                project.ScreenCaptureListInfo.Clear();
                ActiveWLTSCFiles.Clear();
                var currentFile = new FileDescription
                {
                    Name = "screenData",
                    Path = Path.Combine(screensFolder, "screenData.wltsc"),
                };

                string fullFilePath = Path.Combine(projectDir, currentFile.Path);
                FileInfo fileInfo = new FileInfo(fullFilePath);
                if (fileInfo.Directory.Exists)
                {
                    // Deletes the folder with everything in it, including any other capture files
                    // stored there.
                    fileInfo.Directory.Delete(true);
                }
            }
        }

        private void SaveScreenCapture(string appDir, Project project)
        {
            if (project != null && ActiveWLTSCFiles.Count > 0)
            {
                project.ScreenCaptureListInfo.Clear();
                for (int i = 0; i < ActiveWLTSCFiles.Count; i++)
                {
                    FileDescription target = new FileDescription();
                    target.Name = "screenCapture" + (i + 1).ToString();
                    target.Path = Path.Combine(screensFolder, target.Name + ".wltsc");
                    string targetPath = Path.Combine(appDir, target.Path);
                    project.ScreenCaptureListInfo.Add(target);
                    FileInfo targetInfo = new FileInfo(targetPath);
                    if (!targetInfo.Directory.Exists)
                    {
                        targetInfo.Directory.Create();
                    }
                    FileInfo currentInfo = new FileInfo(ActiveWLTSCFiles[i]);
                    if (!currentInfo.FullName.Equals(targetPath))
                    {
                        currentInfo.CopyTo(targetPath, true);
                        ActiveWLTSCFiles[i] = targetPath;
                    }
                }

                string fileCapturePathContainer = Path.Combine(appDir, screensFolder);
                List<string> wltscFiles = FileHelper.GetFilePathList(fileCapturePathContainer, ".wltsc");

                // Delete all wltsc files that are not screencapture files
                wltscFiles.Where(p => !new FileInfo(p).Name.StartsWith("screenCapture")).ToList()
                    .ForEach(p => File.Delete(p));
            }
        }

        /// <summary>
        /// Turns the relative capture entries into full paths under projectDirectory, using
        /// CurrentProject when targetProject is null; for example, screen-captures\screenData.wltsc
        /// under &lt;Projects&gt;\Demo.
        /// </summary>
        public List<string> GetScreenCaptureInfo(string projectDirectory, Project targetProject)
        {
            Project project = targetProject;
            if(targetProject == null)
            {
                project = CurrentProject;
            }
            List<string> screenCaptures = new List<string>();
            foreach (FileDescription item in project.ScreenCaptureListInfo)
            {
                string filePath = Path.Combine(projectDirectory, item.Path);
                screenCaptures.Add(filePath);
            }
            return screenCaptures;
        }

        /// <summary>
        /// Writes rules.xml into BasePath, not appDir, replacing any existing file, with the
        /// project's Rules passed to TemplateWriter as they are.
        /// </summary>
        private void SaveFormattingRules(string appDir, Project project)
        {
            if (project != null)
            {
                project.RulesInfo.Name = "rules";
                project.RulesInfo.Path = rulesFileName;

                if (!Directory.Exists(project.BasePath))
                {
                    Directory.CreateDirectory(project.BasePath);
                }
                using (FileStream fs = new FileStream(Path.Combine(project.BasePath, project.RulesInfo.Path), FileMode.Create))
                {
                    var templateWriter = new TemplateWriter();
                    templateWriter.WriteTemplates(fs, project.Rules);
                }
            }
        }

        /// <summary>
        /// Writes themes.xml into BasePath; SaveProject and LoadProjectResources both call it, so
        /// opening a project also rewrites the file.
        /// </summary>
        private void SaveThemes(Project project)
        {
            if (project != null && project.Themes != null)
            {
                project.ThemeInfo.Name = "themes";
                project.ThemeInfo.Path = themesFileName;

                if (!Directory.Exists(project.BasePath))
                {
                    Directory.CreateDirectory(project.BasePath);
                }

                using (FileStream fs = new FileStream(Path.Combine(project.BasePath, project.ThemeInfo.Path), FileMode.Create))
                {
                    var templateWriter = new TemplateWriter();
                    templateWriter.WriteTemplate(fs, project.Themes);
                }
            }
        }

        /// <summary>
        /// When NativeTheme is null, nothing is written and NativeThemeInfo keeps its previous
        /// values.
        /// </summary>
        private void SaveNativeTheme(string appDir, Project project)
        {
            if (project != null && project.NativeTheme != null)
            {
                project.NativeThemeInfo.Name = "nativetheme";
                project.NativeThemeInfo.Path = nativeThemeFileName;

                XmlSerialize.SerializeToFile(project.NativeTheme, appDir, nativeThemeFileName);
            }
        }

        /// <summary>
        /// A missing file gives default settings instead of null.
        /// </summary>
        private NativeThemeSettings LoadNativeTheme(string nativeThemePath)
        {
            NativeThemeSettings retValue = null;
            if (File.Exists(nativeThemePath))
            {
                retValue = XmlSerialize.DeserializeFromFile<NativeThemeSettings>(nativeThemePath);
            }
            else
            {
                retValue = new NativeThemeSettings();
            }
            return retValue;
        }

        /// <summary>
        /// Returns null when there is no project (neither targetProject nor CurrentProject) or when
        /// the file is missing; callers then keep the rules they had.
        /// </summary>
        public Templates LoadFormattingRules(string formattingRulesPath, Project targetProject = null)
        {
            Templates retValue = null;

            var project = targetProject ?? CurrentProject;

            if (project != null)
            {
                if (File.Exists(formattingRulesPath))
                {
                    using (FileStream fs = new FileStream(formattingRulesPath, FileMode.Open))
                    {
                        retValue = TemplateReader.ReadTemplates(fs);
                        return retValue;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Needs CurrentProject with a Profile, because the emulation type decides how a loaded
        /// theme is updated and which default is built when the file is missing.
        /// </summary>
        public ScreenTemplate LoadThemes(string filePath)
        {
            ScreenTemplate retValue;
            if (File.Exists(filePath))
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    retValue = TemplateReader.ReadTemplate(fs);

                    bool oracleSim = (CurrentProject.Profile.EmulationType == "ORACLE SIM");
                    ThemeScreenTemplate.EnsureThemeUpToDate(retValue, oracleSim);
                    LocalizeModernTheme(retValue);
                }
            }
            else if (CurrentProject.Profile.EmulationType == "ORACLE SIM")
            {
                retValue = ThemeScreenTemplate.CreateOracleSimDefaultTheme();
                LocalizeOracleTheme(retValue);
            }
            else
            {
                retValue = ThemeScreenTemplate.CreateDefaultTheme();
                LocalizeModernTheme(retValue);
            }
            return retValue;
        }

        /// <summary>
        /// Replaces the themes with the default for the profile's emulation type and marks the
        /// project changed; themes.xml is rewritten only on the next save.
        /// </summary>
        public void ResetThemeTemplate()
        {
            if (CurrentProject.Profile.EmulationType == "ORACLE SIM")
            {
                CurrentProject.Themes = ThemeScreenTemplate.CreateOracleSimDefaultTheme();
                LocalizeOracleTheme(CurrentProject.Themes);
            }
            else
            {
                CurrentProject.Themes = ThemeScreenTemplate.CreateDefaultTheme();
                LocalizeModernTheme(CurrentProject.Themes);
            }
            ProjectChanged = true;
        }

        /// <summary>
        /// Returns false when there is no keyboard manager or view model, so keyboards that were
        /// never opened do not count as modified.
        /// </summary>
        public bool IsCurrentKeyboardModelChanged()
        {
            if (keyboardManager != null)
            {
                KeyboardViewModel vm = keyboardManager.KeyboardViewModel;
                return (vm != null && vm.Modified);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the .pro file and the folder under a new name; unlike CloneProject, it leaves the
        /// Name stored inside the copied .pro file unchanged. An existing destination folder is
        /// deleted first, and errors from that delete are ignored.
        /// </summary>
        public void CopyProject(string sourceProjectName, string destProjectName)
        {
            //Copy project file
            string prodir = GetProjectsPath();
            string sfile = Path.Combine(prodir, sourceProjectName + projectExtension);
            string dfile = Path.Combine(prodir, destProjectName + projectExtension);
            if(File.Exists(sfile))
                File.Copy(sfile, dfile, true);

            //Copy project files
            string probasedirSrc = Path.Combine(prodir, sourceProjectName);
            string probasedirDst = Path.Combine(prodir, destProjectName);
            if (Directory.Exists(probasedirSrc))
            {
                if (Directory.Exists(probasedirDst))
                {
                    try { Directory.Delete(probasedirDst, true); } catch { }
                }
                FileHelper.CopyFolder(probasedirSrc, probasedirDst);
            }
        }

        /// <summary>
        /// Copies a file into a folder under BasePath, creating the folder if needed and
        /// overwriting any file with the same name. Returns the source file name with a relative
        /// Path; for example, pics\logo.png into images gives images\logo.png, or
        /// images\&lt;hash&gt;.png when useUniqueName is set.
        /// </summary>
        public FileDescription CopyFile(string sourcePath, string targetFolder, bool useUniqueName = false)
        {
            string targetFileName = useUniqueName ? CreateFileName(sourcePath) : Path.GetFileName(sourcePath);

            string folder = Path.Combine(CurrentProject.BasePath, targetFolder);

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            folder = Path.Combine(folder, targetFileName);

            File.Copy(sourcePath, folder, true);

            string relativePath = Path.Combine(targetFolder, targetFileName);

            return new FileDescription
            {
                Name = Path.GetFileName(sourcePath),
                Path = relativePath
            };
        }

        /// <summary>
        /// Names the copy after the hex MD5 hash of its content plus the original extension, so
        /// identical files get the same name and overwrite each other.
        /// </summary>
        private string CreateFileName(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                var hash = md5.ComputeHash(fs);
                return Hex.Encode(hash) + Path.GetExtension(path);
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it; path is relative to BasePath.
        /// </summary>
        public Stream GetFileStream(string path)
        {
            return new FileStream(Path.Combine(CurrentProject.BasePath, path), FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Reads the whole file in one call; its length is cast to Int32, so the file must be under
        /// 2 GB.
        /// </summary>
        public byte[] LoadFile(string path)
        {

            using (FileStream fs = new FileStream(Path.Combine(CurrentProject.BasePath, path), FileMode.Open, FileAccess.Read))
            {
                BinaryReader br = new BinaryReader(fs);
                byte[] bytes = br.ReadBytes((Int32)fs.Length);
                return bytes;
            }

        }

        /// <summary>
        /// Writes the backing field directly, which has the same effect as setting ProjectChanged
        /// to false.
        /// </summary>
        private void MarkSavedState()
        {
            _projectChanged = false;
            if (keyboardManager != null)
            {
                keyboardManager.MarkSavedState();
            }
        }

        /// <summary>
        /// Copies the image into the images folder under its content-hash name and adds the
        /// reference; adding the same image twice gives two entries with the same Path.
        /// </summary>
        public FileDescription AddImageReference(string imagePath)
        {
            var fileDescription = CopyFile(imagePath, imagesFolder, true);
            CurrentProject.ImagesListInfo.Add(fileDescription);
            return fileDescription;
        }

        /// <summary>
        /// Removes one matching entry and deletes the file only when no other entry still uses that
        /// Path, so an image added twice stays on disk after the first removal. IO and access
        /// errors on delete are ignored.
        /// </summary>
        public void RemoveImageReference(string imagePath)
        {
            if (String.IsNullOrEmpty(imagePath))
            {
                return;
            }

            if (CurrentProject != null)
            {
                int indexOfImage = CurrentProject.ImagesListInfo.FindIndex(i => i.Path.Equals(imagePath));

                if (indexOfImage >= 0)
                {
                    CurrentProject.ImagesListInfo.RemoveAt(indexOfImage);
                }

                if (!CurrentProject.ImagesListInfo.Any(i => i.Path.Equals(imagePath)))
                {
                    var imageOnDisk = Path.Combine(CurrentProject.BasePath, imagePath);

                    try
                    {
                        File.Delete(imageOnDisk);
                    }
                    catch (System.IO.IOException)
                    {
                        
                    }
                    catch (UnauthorizedAccessException)
                    { }
                }
            }
        }

        /// <summary>
        /// Picks web resources whose Name ends with ".bnf", compared case-sensitively.
        /// </summary>
        public List<FileDescription> GetGrammarResourceFiles()
        {
            return CurrentProject.WebResourceListInfo.Where(f => f.Name.EndsWith(".bnf")).ToList(); ;
        }
    }
}
