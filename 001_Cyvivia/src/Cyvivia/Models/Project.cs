/*
 * Root object of the project file. The parameterless constructor runs Init, so a freshly loaded
 * project starts with empty lists, default settings, a host profile created for "TE" and a Rules
 * set holding one "default" screen group; stored values then replace those defaults. Members
 * marked XmlIgnore stay in memory only. PrepareForSerialization should run before writing, so that
 * Settings copies its recent colors into the serialized list. The Update methods refresh the
 * nullable counts and VoiceEnabled from live state before they are saved.
 */
using System;
using System.Collections.Generic;
using Dorvoza.ScriptFramework;
using Dorvoza.Template;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Cyvivia.Classes;
using Cyvivia.ViewModels;
using HostProfiles_Shared;
using System.IO;
using Dorvoza.ComponentModel;
using AppResources;

namespace Cyvivia.Models
{
    /// <summary>
    /// Root of serialization tree.  This is the object we are serializing to.
    /// </summary>
    [Serializable]
    public class Project
    {
        #region Generated Proptery Getters And Setters For Project File

        public string Name { get; set; }

        public string Company { get; set; }

        /// <summary>
        /// Starts at 1 through the initializer; a stored value replaces it on load.
        /// </summary>
        public int CurrentScreen { get; set; } = 1;

        public List<FileDescription> ScreenCaptureListInfo { get; set; }

        public List<FileDescription> KeyboardListInfo { get; set; }

        public FileDescription HostProfileInfo { get; set; }

        public FileDescription ManifestInfo { get; set; }

        public FileDescription ScriptInfo { get; set; }

        public FileDescription RulesInfo { get; set; }

        public FileDescription ThemeInfo { get; set; }

        public FileDescription NativeThemeInfo { get; set; }

        public FileDescription StylesInfo { get; set; }

        public ObservableCollection<FileDescription> WebResourceListInfo { get; set; }

        public List<FileDescription> ImagesListInfo { get; set; }

        public ProjectSettings Settings { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime LastSaveDate { get; set; }

        public DateTime LastDeploymentDate { get; set; }
        
        #endregion Generated Proptery Getters And Setters For Project File

        public List<HistoryItem> History { get; set; }

        public string CurrentScriptName { get; set; }

        public int CurrentScriptScopeIndex { get; set; }

        public string AvalancheDeployURL { get; set; }

        public string AvalancheDeployUserName { get; set; }

        [XmlIgnore]
        public Styles Styles { get; set; }

        /// <summary>
        /// These nullable summaries stay null until the matching Update method runs or a stored
        /// value is read. They are computed from live state and are not kept in step automatically.
        /// </summary>
        public int? ScreensCount { get; set; }

        public int? KeyboardsCount { get; set; }

        public int? TemplatesCount { get; set; }

        public int? ScriptsCount { get; set; }

        public bool? VoiceEnabled { get; set; }

        #region Not Serialized in File

        [XmlIgnore]
        public HostProfile Profile { get; set; }

        [XmlIgnore]
        public Manifest Manifest { get; set; }

        [XmlIgnore]
        public List<Dorvoza.ScriptFramework.ScriptWithScope> Scripts { get; set; }

        [XmlIgnore]
        public Dorvoza.Template.Templates Rules { get; set; }

        [XmlIgnore]
        public ScreenTemplate Themes { get; set; }

        [XmlIgnore]
        public NativeThemeSettings NativeTheme { get; set; }

        [XmlIgnore]
        public string BasePath { get; set; }
        #endregion

        public Project()
        {
            Init();
        }

        public Project(string name, string company)
        {
            Name = name;
            Company = company;
            Init();
        }

        /// <summary>
        /// Shared by both constructors. The named constructor sets Name and Company first, and Init
        /// does not touch them. LastDeploymentDate starts at DateTime.MinValue, while the other two
        /// dates take the current time.
        /// </summary>
        void Init()
        {
            Settings = new ProjectSettings();
            History = new List<HistoryItem>();
            CreationDate = DateTime.Now;
            LastSaveDate = DateTime.Now;
            LastDeploymentDate = DateTime.MinValue;

            ScreenCaptureListInfo = new List<FileDescription>();
            KeyboardListInfo = new List<FileDescription>();

            Profile = HostProfileManager.CreateHostProfile( "TE" );
            HostProfileInfo = new FileDescription();

            Manifest = new Manifest();
            ManifestInfo = new FileDescription();

            Scripts = new List<ScriptWithScope>();
            ScriptInfo = new FileDescription();

            Rules = new Templates();
            // Adds one group named "default" so that a new project's Rules is not empty.
            Rules.Add(new ScreenGroup() {Name = "default"});
            RulesInfo = new FileDescription();

            ThemeInfo = new FileDescription();
            NativeThemeInfo = new FileDescription();

            StylesInfo = new FileDescription();

            ImagesListInfo = new List<FileDescription>();
            WebResourceListInfo = new ObservableCollection<FileDescription>();

            Styles = new Styles();
        }

        /// <summary>
        /// Call this before serializing; otherwise edits made to Settings.RecentColors since load
        /// are not copied into the serialized color list.
        /// </summary>
        public void PrepareForSerialization()
        {
            Settings.PrepareForSerialization();
        }

        public void UpdateVoiceEnabledBool()
        {
            // Casts the profile's voice provider to SpeechProviderItem and treats any value except
            // None as enabled; Profile must be set before this runs.
            VoiceEnabled = (SpeechProviderItem)Profile.VoiceProvider != SpeechProviderItem.None;
        }

        public void UpdateScreensCount()
        {
            ScreensCount = ScreenService.Service.ScreenCount;
        }

        public void UpdateKeyboardsCount(KeyboardManager keyboardManager)
        {
            // Any missing link, from a null manager down to a null layout list, yields 0 rather
            // than null.
            KeyboardsCount = keyboardManager?.LoadedKeyboardSet?.Layouts?.Count ?? 0;
        }

        public void UpdateTemplatesCount()
        {
            // A null Rules gives 0; otherwise this stores the custom template count reported by
            // Rules.
            TemplatesCount = Rules?.CountCustomTemplates ?? 0;
        }

        public void UpdateScriptsCount()
        {
            // A null script list gives 0 instead of leaving the count null.
            ScriptsCount = Scripts?.Count ?? 0;
        }
    }
}
