/*
 * Acts as the single editing session for captured terminal screens. It loads capture files into a
 * screen list and matches each screen against the project's ordered template list, building a
 * predictive template when none matches. It renders the raw and formatted HTML views, which are
 * pushed to listeners through static events. It also edits template components, key text and
 * cursor zone conditions, themes and scripts. The constructor hooks project load and unload, so
 * screen data and templates are rebuilt whenever a project opens. _matchTracker is told about
 * every screen and template insert, delete and reorder, keeping its screen-to-template assignments
 * aligned with both lists.
 */
using Jurassic;
using Cyvivia.Models;
using Cyvivia.ViewModels;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using Dorvoza.ComponentBuilder;
using Dorvoza.ComponentModel;
using Dorvoza.Render;
using Dorvoza.Screen;
using Dorvoza.Template;
using Dorvoza.Template.Find;
using Dorvoza.ScriptFramework;
using System.Reflection;
using CaptureReader_Shared;
using Velocity.Scripting;
using Jurassic.Library;
using Dorvoza.KeyText;
using Dorvoza.Parser;
using Dorvoza.ScriptIO;
using Dorvoza.TE.Util;
using ClientLibrary.Scripting;
using ClientLibrary.Scripting.Interfaces;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Classes
{
    public class ScreenService
    {
        /// <summary>
        /// One shared logger serves every instance method; the nested script logger uses its own
        /// logger name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("velocity.console.ScreenService");

        private static ScreenService _service;
        /// <summary>
        /// Created lazily on first read with no locking. The constructor runs ClearService,
        /// subscribes to project and component events, and may load the current project at once.
        /// </summary>
        public static ScreenService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = new ScreenService();
                }
                return _service;
            }
        }

        private ScreenService()
        {
            // Resets state and sends blank content for each browser resource before any handler is
            // attached.
            ClearService();

            ProjectManager.Instance.OnLoadProject += Instance_OnLoadProject;
            ProjectManager.Instance.OnUnloadProject += Instance_OnUnloadProject;

            ModernScreen.ComponentSelectedEvent += Instance_ComponentSelected;
            
            // When a project is already open as the singleton is first created, it is loaded here,
            // since its load event has already fired.
            if (ProjectManager.Instance.CurrentProject != null)
            {
                Instance_OnLoadProject();
            }

            // The script core is built last, so the project load above runs before _scriptCore
            // exists. MakeScreenPrediction rebuilds the core itself through LoadScripts.
            InitScripting();
        }

        public delegate void CefSharpSchemeEventHandler(string resourceName, byte[] resourceData);
        public static event CefSharpSchemeEventHandler CefSharpSchemeResourcesUpdated;

        /// <summary>
        /// Publishes a named resource (HTML or CSS bytes) for the embedded browser views.
        /// ClearService sends empty byte arrays under the same names to blank them.
        /// </summary>
        public void RaiseCefSharpSchemeResourcesUpdated(string resourceName, byte[] resourceData)
        {
            if (CefSharpSchemeResourcesUpdated != null)
            {
                CefSharpSchemeResourcesUpdated(resourceName, resourceData);
            }
        }

        public delegate void ThemeScreenEventHandler(object sender, ScreenTemplate template);
        public static event ThemeScreenEventHandler ThemeScreenContentUpdated;

        public void RaiseThemeScreenContentUpdateEvent(ScreenTemplate screenTemplate)
        {
            if (ThemeScreenContentUpdated != null)
            {
                ThemeScreenContentUpdated(this, screenTemplate);
            }
        }

        public delegate void ModernScreenEventHandler(object sender, ScreenTemplate template);
        public static event ModernScreenEventHandler ModernScreenContentUpdated;

        public void RaiseModernScreenContentUpdateEvent(ScreenTemplate screenTemplate)
        {
            if (ModernScreenContentUpdated != null)
            {
                ModernScreenContentUpdated(this, screenTemplate);
            }
        }

        public delegate void GreenScreenEventHandler(object sender, string greenHtml);
        public static event GreenScreenEventHandler GreenScreenContentUpdated;

        public void RaiseGreenScreenContentUpdateEvent(string greenHtml)
        {
            if (GreenScreenContentUpdated != null)
            {
                GreenScreenContentUpdated(this, greenHtml);
            }
        }

        public delegate void TemplateMatchingChangedHandler(object sender, bool reapplyFilter);
        public static event TemplateMatchingChangedHandler TemplateMatchingChanged;

        /// <summary>
        /// Notifies listeners that screen-to-template assignments changed, then has ProjectManager
        /// refresh its match key. reapplyFilter is true after screens are added or deleted and
        /// false after template changes.
        /// </summary>
        private void RaiseTemplateMatchingChanged(bool reapplyFilter)
        {
            if (TemplateMatchingChanged != null) {
                TemplateMatchingChanged(this, reapplyFilter);
            }
            ProjectManager.Instance.UpdateMatchKey();
        }

        public delegate void CloningConfirmationEventHandler(object sender, ConfirmCloningDialogEventArgs e);
        public static event CloningConfirmationEventHandler CloningConfirmation;

        public delegate void NativeScreenEventHandler();
        public static event NativeScreenEventHandler NativeScreenContentUpdated;

        public void RaiseNativeScreenContentUpdatedEvent()
        {
            if (NativeScreenContentUpdated != null)
            {
                NativeScreenContentUpdated();
            }
        }

        /// <summary>
        /// Zero-based position in _screenData of the screen being shown. ProjectManager stores it
        /// one-based as CurrentProject.CurrentScreen.
        /// </summary>
        private int _currentScreenIndex;
        public int CurrentScreenIndex { get { return _currentScreenIndex;  } }

        /// <summary>
        /// Replaced by ResetIndex, which shuts the old engine down first.
        /// </summary>
        private SearchEngine _searchEngine = new SearchEngine();
        public SearchEngine SearchEngine
        {
            get { return _searchEngine; }
        }

        private readonly List<IScreenData> _screenData = new List<IScreenData>();
        public List<IScreenData> ScreenData { get { return _screenData; } }

        public IScreenData CurrentScreenData
        {
            // Returns null when no screens are loaded, so callers such as
            // Instance_ComponentSelected check for null first.
            get { return (_screenData.Count > 0) ? _screenData[_currentScreenIndex] : null; }
        }

        public int ScreenCount { get { return _screenData.Count; } }

        /// <summary>
        /// Names of all tracked templates except any named "global", compared ignoring case.
        /// </summary>
        public string[] TemplateNames
        {
            get
            {
                var names = _matchTracker.Templates.Select(t => t.Name).ToList();
                names.RemoveAll(s => s.Equals("global", StringComparison.OrdinalIgnoreCase));
                return names.ToArray(); 
            }
        }

        //ScreenTemplate
        private ScreenTemplate _themeTemplate;
        /// <summary>
        /// Reading this when no theme is held loads it from the current project through
        /// InitThemeTemplate, which also republishes the theme resources.
        /// </summary>
        public ScreenTemplate ThemeTemplate
        {
            get {
                if (_themeTemplate == null)
                {
                    InitThemeTemplate();
                }
                return _themeTemplate;
            }
            private set { _themeTemplate = value; }
        }
        public bool IsDefaultTheme
        {
            // Reads the field directly, so it returns false without loading a theme.
            get {
                if (_themeTemplate == null)
                {
                    return false;
                }
                return _themeTemplate.IsPredictive;
            }
        }

        /// <summary>
        /// Records which template each screen matches. It has to be kept in step with every change
        /// to _screenData and _screenTemplateList.
        /// </summary>
        private readonly TemplateMatchTracker _matchTracker = new TemplateMatchTracker();

        /// <summary>
        /// -1 means the current screen matched no listed template. The setter keeps
        /// _currentScreenTemplate in step, but SetCurrentScreen and UpdateScreenTemplate also write
        /// the backing fields directly.
        /// </summary>
        private int _currentScreenTemplateIndex = -1;
        public int CurrentScreenTemplateIndex {
            get { return _currentScreenTemplateIndex; }
            private set
            {
                _currentScreenTemplateIndex = value;
                // A value of 0 or more must be a valid index into _screenTemplateList, or this
                // indexer throws.
                _currentScreenTemplate = (value < 0) ? null : _screenTemplateList[value];
            }
        }
        
        /// <summary>
        /// After a project loads, this is the default group's own TemplateList, so inserts and
        /// removals here change the project's rules directly.
        /// </summary>
        private IList<ScreenTemplate> _screenTemplateList;

        /// <summary>
        /// Either the listed template at CurrentScreenTemplateIndex, or a predictive template from
        /// MakeScreenPrediction that is not in the list while the index stays -1.
        /// </summary>
        private ScreenTemplate _currentScreenTemplate;
        public ScreenTemplate CurrentScreenTemplate { 
            get { return _currentScreenTemplate; } 
        }

        public bool? IsCurrentScreenPredictive
        {
            get { return CurrentScreenTemplate?.IsPredictive; }
        }

        /// <summary>
        /// One-based locations that feed the current match expression. They are filled from Verify
        /// after a match, edited by AddKeyText and AddCursorZone, and highlighted in the raw view.
        /// </summary>
        private List<ScreenLocation> _currentScreenKeyTextLocations = new List<ScreenLocation>();
        private List<ScreenLocation> _currentScreenCursorZoneLocations = new List<ScreenLocation>();

        /// <summary>
        /// Add a test screen template and force an setcurrentscreen
        /// </summary>
        public void AddScreenTemplate_TestOnly(ScreenTemplate template)
        {
            if (template != null)
            {
                // Replaces any loaded list with one holding only this template, rebuilds the
                // tracker, and treats all loaded screens as new from index 0.
                _screenTemplateList = new List<ScreenTemplate>();
                _screenTemplateList.Add(template);
                _matchTracker.CompleteRefresh(_screenData, _screenTemplateList);
                _matchTracker.AddedScreens(0);
                CurrentScreenTemplateIndex = 0;
            }
        }

        public void LoadScreenDataFromProject(Project targetProject = null)
        {
            // Falls back to the current project when none is given. Missing capture files are
            // skipped silently, and each file that loads is recorded in ActiveWLTSCFiles. No
            // screen is selected here; callers such as Instance_OnLoadProject do that afterwards.
            Project project = targetProject ?? ProjectManager.Instance.CurrentProject;
            foreach (string captureFile in ProjectManager.Instance.GetScreenCaptureInfo(project.BasePath, project))
            {
                if (File.Exists(captureFile))
                {
                    AddScreenData(captureFile);
                    ProjectManager.Instance.ActiveWLTSCFiles.Add(captureFile);
                }
            }
        }

        public bool AddDirectory(string fileFullPath, string fileName)
        {
            string directory = Path.GetDirectoryName(fileFullPath);
            if (Directory.Exists(directory))
            {
                // fileName is used as a search pattern within the folder that holds fileFullPath.
                // These files are not added to ActiveWLTSCFiles and do not mark the project as
                // changed.
                foreach (string file in Directory.GetFiles(directory, fileName))
                {
                    AddScreenData(file);
                }
                // CurrentScreen is one-based, so 1 becomes index 0. SetCurrentScreen resets an
                // index past the end to 0.
                SetCurrentScreen(ProjectManager.Instance.CurrentProject.CurrentScreen - 1, true);
                RaiseTemplateMatchingChanged(false);
                return true;
            }
            return false;
        }

        public bool AddFiles(string[] wltscFileFullPaths)
        {
            // Missing paths are skipped, yet true is still returned and the view is refreshed with
            // reapplyFilter set.
            foreach (string file in wltscFileFullPaths)
            {
                if (File.Exists(file))
                {
                    AddScreenData(file);
                    ProjectManager.Instance.ActiveWLTSCFiles.Add(file);
                    ProjectManager.Instance.ProjectChanged = true;
                }
            }
            SetCurrentScreen(ProjectManager.Instance.CurrentProject.CurrentScreen - 1, true);
            RaiseTemplateMatchingChanged(true);
            return true;
        }

        private void AddScreenData(string wltscFileFullPath)
        {
            CaptureReader.ScreenFileError result;
            List<Dorvoza.Screen.IScreenData> screenData = CaptureReader.ReadScreenData(wltscFileFullPath, out result);
            // oldCount is where the new screens begin, so the tracker can assign templates to the
            // appended range only. If the read fails, nothing is appended, but the tracker is
            // still called with that start index.
            var oldCount = _screenData.Count;
            if (result == CaptureReader.ScreenFileError.ScreenFileOK)
            {
                _screenData.AddRange(screenData);
            }
            _matchTracker.AddedScreens(oldCount);
        }

        public void ResetIndex()
        {
            if (_searchEngine != null)
            {
                _searchEngine.Shutdown();
            }
            _searchEngine = new SearchEngine();
        }

        public void IndexScreens(IEnumerable<ScreensListViewModel.ScreenListInfo> screens)
        {
            try
            {
                log.Info("Indexing screens...");
                // Wall-clock milliseconds, computed the same way as in the other timed methods.
                var startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                var indexer = new Indexer(_searchEngine);
                indexer.Open();
                foreach (var screen in screens)
                {
                    indexer.AddScreen(screen);
                }
                indexer.Close();
                var endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                log.Info($"Finished indexing in {((float)(endTime - startTime)):0.00} ms");
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException during indexing is logged as the screens having
                // been cleared and is not rethrown.
                log.Info("Screens Cleared. Indexing threw exception");
            }
        }

        /// <summary>
        /// Empties the screen list and location lists and resets the current indexes. It gives the
        /// tracker an empty template list and drops the theme, so the next ThemeTemplate read
        /// reloads it from the current project.
        /// </summary>
        public void ClearService()
        {
            _screenData.Clear();
            _currentScreenIndex = 0;
            _currentScreenKeyTextLocations.Clear();
            _currentScreenCursorZoneLocations.Clear();
            CurrentScreenTemplateIndex = -1;
            _screenTemplateList = new List<ScreenTemplate>();
            _matchTracker.CompleteRefresh(_screenData, _screenTemplateList);
            ThemeTemplate = null;
            // Blanks all five browser resources so views do not keep showing the previous project.
            RaiseCefSharpSchemeResourcesUpdated("safeModeContent.html", Encoding.UTF8.GetBytes(""));
            RaiseCefSharpSchemeResourcesUpdated("formattedScreen.html", Encoding.UTF8.GetBytes(""));
            RaiseCefSharpSchemeResourcesUpdated("themeScreen.html", Encoding.UTF8.GetBytes(""));
            RaiseCefSharpSchemeResourcesUpdated("theme.css", Encoding.UTF8.GetBytes(""));
            RaiseCefSharpSchemeResourcesUpdated("customCss.css", Encoding.UTF8.GetBytes(""));
        }

        private void Instance_OnLoadProject()
        {
            // Projects whose manifest type is "Global" skip all of this, so the previous screen
            // state is left as it is.
            if (ProjectManager.Instance.CurrentProject.Manifest.Type != "Global") {
                ClearService();

                InitThemeTemplate();

                LoadScreenDataFromProject(null);

                // Subscribed on each load and removed on unload, so the handler is not attached
                // twice.
                ProjectManager.Instance.OnRemoveOrphan += Instance_OnRemoveOrphan;

                UISettings.Instance.ResetToDefaults();
                ScreenGroup defaultGroup = ProjectManager.Instance.CurrentProject.Rules.FindGroup("default", true);
                // The default group's list becomes the working list by reference, and the tracker
                // is rebuilt against it before the saved screen is selected.
                _screenTemplateList = defaultGroup.TemplateList;
                _matchTracker.CompleteRefresh(_screenData, _screenTemplateList);

                SetCurrentScreen(ProjectManager.Instance.CurrentProject.CurrentScreen - 1, true);
                RaiseTemplateMatchingChanged(false);
            }
        }

        /// <summary>
        /// Fires TerminalReady with an empty metadata map, then calls each FunctionRef script
        /// component of the given template, or of the current one. Templates passed through
        /// ConvertScriptComponents have an empty list, so in practice only predictive templates run
        /// anything here.
        /// </summary>
        public void FinishFrameLoad(ScreenTemplate screenTemplate = null)
        {
            var metaObject = new Dictionary<string, string>();

            _scriptCore.TriggerEvent(ScriptEvent.TerminalReady, metaObject);

            var tempTemplate = screenTemplate ?? CurrentScreenTemplate;
            var scriptComponents = tempTemplate?.ScriptComponents;

            if (scriptComponents != null)
            {
                foreach (IScriptComponent component in scriptComponents)
                {
                    FunctionRef func = component as FunctionRef;
                    if (func != null)
                    {
                        _scriptCore.CallFunction(func);
                    }
                }
            }
        }

        private void Instance_OnUnloadProject()
        {
            ClearService();
            ProjectManager.Instance.HostProfileManager.GlobalPreferences.RestoreDefaults();

            ProjectManager.Instance.OnRemoveOrphan -= Instance_OnRemoveOrphan;
        }

        /// <summary>
        /// Stream overload of the file-based AddScreenData. It shows the same append-then-notify
        /// order and the same tracker call when the read fails.
        /// </summary>
        public void AddScreenData(Stream wltscStream)
        {
            CaptureReader.ScreenFileError result;
            List<Dorvoza.Screen.IScreenData> screenData = CaptureReader.ReadScreenData(wltscStream, out result);
            var oldCount = _screenData.Count;
            if (result == CaptureReader.ScreenFileError.ScreenFileOK)
            {
                _screenData.AddRange(screenData);
            }
            _matchTracker.AddedScreens(oldCount);
        }

        /// <summary>
        /// Handles component selection in the formatted view by highlighting the selected field's
        /// screen text in the raw view.
        /// </summary>
        private void Instance_ComponentSelected(object sender, ModernScreenEventArgs args)
        {
            if (CurrentScreenData == null)
            {
                return;
            }

            // Remembers whether a highlight was shown, so clearing one still causes a redraw even
            // if nothing new is selected.
            bool needsRender = _selectedTextLocation != null;
            _selectedTextLocation = null;

            if (args.Component is IDynamicComponent)
            {
                var copyValue = ((IDynamicComponent)args.Component).CopyValue;
                if (copyValue != null)
                {
                    // The highlight is set only when the component's length fits between the
                    // cursor column and the right edge. For example, 80 columns, cursor column 70
                    // and length 12 give -2, so no highlight.
                    if ((CurrentScreenData.ScreenColumns - CurrentScreenData.CursorColumn - ((IDynamicComponent)args.Component).Length) >= 0)
                    {
                        _selectedTextLocation = ScreenLocation.Parse(copyValue);
                        needsRender = true;
                    }
                }
            }
            if (needsRender)
            {
                RenderGreenScreen(CurrentScreenData);
            }
        }

        /// <summary>
        /// Renders with outline options, then publishes the HTML both as the safe-mode resource and
        /// through the green screen event.
        /// </summary>
        private void RenderGreenScreen(IScreenData screenData)
        {
            string greenHtml = ScreenDataToGreenScreen(screenData, true);
            RaiseCefSharpSchemeResourcesUpdated("safeModeContent.html", Encoding.UTF8.GetBytes(greenHtml));
            RaiseGreenScreenContentUpdateEvent(greenHtml);
        }

        private void RenderModernScreen(IScreenData screenData)
        {
            string formattedScreenHtml = ScreenDataToModernScreen(screenData);
            RaiseCefSharpSchemeResourcesUpdated("formattedScreen.html", Encoding.UTF8.GetBytes(formattedScreenHtml));
            RaiseModernScreenContentUpdateEvent(CurrentScreenTemplate);
        }

        /// <summary>
        /// Walks the unused-template indices from the end of the tracker's list. With ascending
        /// indices, each removal leaves the earlier ones valid.
        /// </summary>
        public void RemoveOrphanTemplates()
        {
            var orphans = _matchTracker.GetUnusedTemplateList();
            for (var o = orphans.Count - 1; o >= 0; o--)
            {
                var template = _screenTemplateList[orphans[o]];
                // A template is kept only when its name is exactly "global" and its match is
                // exactly "false", which is the shape GetContextMenu creates. Any other unused
                // template is removed.
                if (!template.Name.Equals("global") || !template.Match.Equals("false"))
                {
                    _screenTemplateList.RemoveAt(orphans[o]);
                    _matchTracker.DeletedTemplate(orphans[o]);
                }
            }
        }
        
        /// <summary>
        /// Find the best initial match for a screen.
        /// Template must be either global or default. (default must be last in the template list)
        /// </summary>
        public void SetCurrentScreen(int screenIndex, bool forceRefresh)
        {
            log.Info("SetCurrentScreen...");
            var startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            
            // With no screens, listeners get the current template (null after ClearService) and a
            // null raw HTML string, and nothing is rendered.
            if (_screenData.Count < 1)
            {
                RaiseModernScreenContentUpdateEvent(CurrentScreenTemplate);
                RaiseGreenScreenContentUpdateEvent(null);
                return;
            }

            // Only indexes past the end are reset to 0. For example, index 5 with 3 screens shows
            // screen 0.
            if (_screenData.Count <= screenIndex)
            {
                screenIndex = 0;
            }

            //Convert the current selected screen into Dorvoza.Screen.IScreenData 
            IScreenData screenData = _screenData[screenIndex];

            // Matching is redone only when the screen changes or a refresh is forced. Otherwise
            // the template and locations stay as they are and only the views are redrawn.
            if (_currentScreenIndex != screenIndex || forceRefresh)
            {
                _currentScreenIndex = screenIndex;

                //Update the current screen into project
                ProjectManager.Instance.CurrentProject.CurrentScreen = screenIndex + 1;

                CurrentScreenTemplateIndex = -1; // assume no match
                _currentScreenKeyTextLocations.Clear();
                _currentScreenCursorZoneLocations.Clear();

                // Templates are tried in list order and the first match wins. The key text and
                // cursor zone locations found by that Match call are read from Verify and copied
                // for highlighting and later editing.
                for (int i = 0; i < _screenTemplateList.Count; i++)
                {
                    ScreenTemplate template = _screenTemplateList[i];
                    if (TemplateMatcher.Match(screenData, template.Match))
                    {
                        CurrentScreenTemplateIndex = i;
                        if (Verify.FoundKeyTextLocations.Value != null &&
                            Verify.FoundKeyTextLocations.Value.Count > 0)
                        {
                            _currentScreenKeyTextLocations.AddRange(Verify.FoundKeyTextLocations.Value);
                        }
                        if (Verify.FoundCursorZoneLocations.Value != null &&
                            Verify.FoundCursorZoneLocations.Value.Count > 0)
                        {
                            _currentScreenCursorZoneLocations.AddRange(Verify.FoundCursorZoneLocations.Value);
                        }
                        break;
                    }
                }

                //Select the template based on the screen data.
                //The screen data maybe the same as the one in the template or different.
                if (CurrentScreenTemplate == null)
                {
                    // With no listed match, a fresh predictive template is built. Its own match
                    // expression must match this screen, and an exception is thrown if it does
                    // not. The index stays -1, because the prediction is not in the list until
                    // UpdateScreenTemplate adds it.
                    _currentScreenTemplate = MakeScreenPrediction(screenData);
                    if (TemplateMatcher.Match(screenData, CurrentScreenTemplate.Match))
                    {
                        if (Verify.FoundKeyTextLocations.Value != null &&
                            Verify.FoundKeyTextLocations.Value.Count > 0)
                        {
                            _currentScreenKeyTextLocations.AddRange(Verify.FoundKeyTextLocations.Value);
                        }
                        if (Verify.FoundCursorZoneLocations.Value != null &&
                            Verify.FoundCursorZoneLocations.Value.Count > 0)
                        {
                            _currentScreenCursorZoneLocations.AddRange(Verify.FoundCursorZoneLocations.Value);
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException("generated match expression does not match");
                    }
                }
                else
                {
                    //The template is matched to the current screen and not a predictive template.
                    CurrentScreenTemplate.IsPredictive = false;
                }
            }

            //render greenscreen to the editor
            RenderGreenScreen(screenData);

            //Render the modern screen to the editor
            RenderModernScreen(screenData);

            var endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            log.Info($"Finished SetCurrentScreen in {((float)(endTime - startTime)):0.00} ms");
        } //endof SetCurrentScreen

        /// <summary>
        /// Builds the match expression from the current location lists: cursor zones first, then
        /// key text, joined with " and ". Key text is read from the current screen at the stored
        /// locations. If both are empty the result is "true".
        /// </summary>
        private string CreateKeyTextExpression()
        {
            StringBuilder result = new StringBuilder();
            if (_currentScreenCursorZoneLocations.Count > 0)
            {
                result.Append(CursorZoneSelector.AsExpression(_currentScreenCursorZoneLocations));
            }
            
            List<string> keyTextList = KeyTextSelector.GetKeyTextFromLocations(_screenData[_currentScreenIndex], _currentScreenKeyTextLocations);
            if (keyTextList.Count > 0)
            {
                if (result.Length > 0)
                {
                    result.Append(" and ");
                }
                result.Append(KeyTextSelector.KeyTextAsExpression(keyTextList));
            }
            if (result.Length == 0)
            {
                result.Append("true");
            }

            return result.ToString();
        } // createKeyTextExpression

        /// <summary>
        /// Rewrites the current template's match from the edited locations. moreRestrictive chooses
        /// how screens that matched under the old expression, or that now newly match, are handled.
        /// </summary>
        private void UpdateTemplateMatching(bool moreRestrictive)
        {
            log.Info("UpdateTemplateMatching...");
            var startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            // The copy keeps the old name and old match expression, for use as a clone or for
            // rolling the match back.
            var clonedTemplate = (ScreenTemplate)CurrentScreenTemplate.CopyComponent();
            var keyTextMatch = CreateKeyTextExpression();
            CurrentScreenTemplate.Match = keyTextMatch;

            if (moreRestrictive)
            {
                // When the tracker reports that a clone is needed, the edited template gets a new
                // unique name. The copy, still holding the old name and match, goes right after
                // it, and the tracker is told about the insert.
                if (CurrentScreenTemplateIndex >= 0 && _matchTracker.TemplateMadeMoreRestrictiveNeedClone(CurrentScreenTemplateIndex))
                {
                    RenameTemplateUniquely(CurrentScreenTemplate);
                    _screenTemplateList.Insert(CurrentScreenTemplateIndex + 1, clonedTemplate);
                    _matchTracker.InsertedClonedTemplate(CurrentScreenTemplateIndex);
                }
            }
            else
            {
                // less restrictive - reevaluate matches
                if (CurrentScreenTemplateIndex >= 0)
                {
                    // Finds screens that could now match this template. Stolen ones are already
                    // assigned to another template, and taking them requires confirmation from an
                    // attached UI handler.
                    IList<int> screensToUpdate = _matchTracker.TemplateMadeLessRestrictiveCheckForNewMatches(CurrentScreenTemplateIndex);
                    IEnumerable<int> stolen = _matchTracker.StolenNewMatches(screensToUpdate);

                    if (stolen.Any())
                    {
                        var args = new ConfirmCloningDialogEventArgs { ListOfScreens = stolen, Proceed = false };
                        if (CloningConfirmation == null)
                        {
                            throw new InvalidOperationException("must have UI attached");
                        }

                        CloningConfirmation(this, args);
                        if (args.Proceed)
                        {
                            _matchTracker.ApplyLessRestrictiveMatches(CurrentScreenTemplateIndex, screensToUpdate);
                        }
                        else
                        {
                            // If the user declines, the old expression is restored. The template
                            // is still promoted and saved below.
                            CurrentScreenTemplate.Match = clonedTemplate.Match;
                        }
                    }
                    else if (screensToUpdate.Any())
                    {
                        _matchTracker.ApplyLessRestrictiveMatches(CurrentScreenTemplateIndex, screensToUpdate);
                    }
                }
            }

            // Read before UpdateScreenTemplate clears the flag. A predictive template raises the
            // change event inside UpdateScreenTemplate, so it is raised here only for a template
            // that was already listed.
            var previousPredictedState = CurrentScreenTemplate.IsPredictive;
            UpdateScreenTemplate(true);
            if (!previousPredictedState)
            {
                RaiseTemplateMatchingChanged(false);
            }
            var endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            log.Info($"Finished UpdateTemplateMatching in {((float)(endTime - startTime)):0.00} ms");
        }

        public ScreenTemplate GetTemplateMatchForScreen(int screen)
        {
            // Looks up the template the tracker assigned to the screen at this zero-based index.
            return _matchTracker[screen];
        }

        private static int GetScreenIndexFromScreen(IScreenData screen)
        {
            // Returns a one-based index, or 0 when the screen is not in the list, because
            // FindIndex returns -1.
            return (Service.ScreenData.FindIndex(x => x == screen)) + 1;
        }

        public bool ReArrangeExistingScreen(int beginIndex, int endIndex)
        {
            List<IScreenData> screenList = ScreenService.Service.ScreenData;
            // Only beginIndex is range-checked here; the tracker decides whether the reorder is
            // allowed.
            if (beginIndex < screenList.Count)
            {
                if (!_matchTracker.ReArrangeTemplates(beginIndex,endIndex))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rename a screen template (add a number to the current name).  It does
        /// not change the order of the templates.  Renaming could be needed for 
        /// cloning or orphaned templates (templates with no screens).
        /// If the new name would exceed 20 chars, the current name is truncated to 
        /// accommodate a number.
        /// </summary>
        private void RenameTemplateUniquely(ScreenTemplate template)
        {
            if (template != null)
            {
                int count = 1;
                string name = template.Name;
                // Example: "Login-3" parses to 3, so naming tries "Login-4". "Login-" ends with a
                // dash that fails to parse, so it is trimmed and naming tries "Login-1". A name
                // without a dash also starts at "Login-1".
                int splitIndex = template.Name.LastIndexOf('-');
                if (splitIndex >= 0)
                {
                    var numberString = template.Name.Substring(splitIndex + 1);
                    string namePart = template.Name.Substring(0, splitIndex);
                    int parseNumber;
                    if (int.TryParse(numberString, out parseNumber))
                    {
                        count = parseNumber + 1;
                        name = namePart;
                    }
                    else if (name.EndsWith("-"))
                    {
                        name = name.TrimEnd('-');
                    }
                }

                var project = ProjectManager.Instance.CurrentProject;
                while (true)
                {
                    var countString = count.ToString();
                    // Keeps the result at no more than 20 characters. For example, a 19-character
                    // name with count "1" is cut to 18 characters, making 18 + 1 + 1 = 20. The cut
                    // carries over to later tries.
                    if (name.Length + countString.Length + 1 > 20)
                    {
                        name = name.Substring(0, (19 - countString.Length));
                    }
                    var tryName = name + "-" + countString;
                    // Uniqueness is checked against all of the project's rules. The count rises
                    // until a name is free.
                    if (project.Rules.TemplateNameIsUnique(tryName))
                    {
                        template.Name = tryName;
                        break;
                    }
                    count++;
                }
            }
        }

        private void Instance_OnRemoveOrphan()
        {
            RemoveOrphanTemplates();
        }

        /// <summary>
        /// delete current screen data
        /// </summary>
        /// <returns>success / fail</returns>
        public bool DeleteCurrentScreenData()
        {
            // Needs a current template, which is set whenever screens exist and matching has run;
            // with no screens it returns false. For example, deleting the last of three screens
            // (index 2) moves to index 1.
            if (CurrentScreenTemplate != null)
            {
                // Remove the data object.
                _screenData.RemoveAt(_currentScreenIndex);
                ProjectManager.Instance.ProjectChanged = true;
                int nextStartScreen = _currentScreenIndex;

                if (nextStartScreen >= _screenData.Count)
                {
                    nextStartScreen = _screenData.Count - 1;
                }

                // When the list is now empty the index is -1; clearing the template index here
                // means SetCurrentScreen's empty branch reports no template.
                if (nextStartScreen < 0 )
                {
                    CurrentScreenTemplateIndex = -1;
                }

                // The tracker is updated with the removed index before re-matching, so its screen
                // positions line up with _screenData again.
                _matchTracker.DeletedScreen(_currentScreenIndex);
                SetCurrentScreen(nextStartScreen, true);

                RaiseTemplateMatchingChanged(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes the current screen template
        /// </summary>
        /// <returns></returns>
        public bool DeleteCurrentScreenTemplate()
        {
            // CurrentScreenTemplate must not be null here, because its name is read before any
            // check.
            string name = CurrentScreenTemplate.Name;
            Project currentProject = ProjectManager.Instance.CurrentProject;

            // Only a listed template can be deleted. A predictive one has index -1 and false is
            // returned.
            if (_currentScreenTemplateIndex >= 0)
            {
                _screenTemplateList.RemoveAt(_currentScreenTemplateIndex);

                _currentScreenKeyTextLocations.Clear();
                _currentScreenCursorZoneLocations.Clear();

                ResetScripts(CurrentScreenTemplate, currentProject);
                ProjectManager.Instance.ProjectChanged = true;

                var nextStartScreen = _currentScreenIndex;
                if (nextStartScreen >= _screenData.Count)
                {
                    nextStartScreen = _screenData.Count - 1;
                }

                // The tracker is told about the old index before SetCurrentScreen re-matches the
                // current screen against the remaining templates.
                _matchTracker.DeletedTemplate(_currentScreenTemplateIndex);
                SetCurrentScreen(nextStartScreen, true);

                RaiseTemplateMatchingChanged(false);

                return true;
            }

            return false;
        }
        
        public void DeleteScreens(List<IScreenData> screensToRemove)
        {
            if (!screensToRemove.Any())
            {
                return;
            }

            // Each screen is found by reference and removed one at a time. The tracker is given
            // its index at the moment of removal, so it follows the shifting positions.
            foreach (var screenData in screensToRemove)
            {
                var ndx = _screenData.IndexOf(screenData);
                _screenData.RemoveAt(ndx);
                _matchTracker.DeletedScreen(ndx);
            }
            ProjectManager.Instance.ProjectChanged = true;
            int nextStartScreen = _currentScreenIndex;
            if (nextStartScreen >= _screenData.Count)
            {
                nextStartScreen = _screenData.Count - 1;
            }

            SetCurrentScreen(nextStartScreen, true);
            RaiseTemplateMatchingChanged(true);
        }

        private static void ResetScripts(ScreenTemplate screenTemplate, Project currentProject)
        {
            var removeScripts = new Dictionary<string, ScriptWithScope>();

            if (!string.IsNullOrEmpty(screenTemplate.OnEnter))
            {
                MarkScriptForDeletion(screenTemplate.OnEnter, currentProject, removeScripts);
            }
            var workflow = screenTemplate.FindFirst<Workflow>(false);
            if (workflow != null)
            {
                foreach (WorkflowAction action in workflow.FindComponents<WorkflowAction>(false))
                {
                    if (!string.IsNullOrEmpty(action.RunScript))
                    {
                        MarkScriptForDeletion(action.RunScript, currentProject, removeScripts);
                    }
                }
            }
            if (removeScripts.Count > 0)
            {
                foreach (ScriptWithScope script in removeScripts.Values)
                {
                    currentProject.Scripts.Remove(script);
                }
            }

        }


        private static void MarkScriptForDeletion(string javaScript, Project currentProject, Dictionary<string, ScriptWithScope> deleteThese)
        {
            ScriptMagic magic = new ScriptMagic();
            magic.Parse(javaScript);
            foreach (string eventFunctionCall in magic.ListFunctionCalls())
            {
                foreach (ScriptWithScope script in currentProject.Scripts)
                {
                    if (eventFunctionCall == script.FunctionName && script.Autogenerated)
                    {
                        deleteThese[eventFunctionCall] = script;
                    }
                }
            }
        }

        /// <summary>
        /// Prediction: construct a screen predictor from a selected screen.
        /// Returns a global predictive template. 
        /// </summary>
        public ScreenTemplate MakeScreenPrediction(IScreenData screen, string sessionScript = null)
        {
            log.Info("MakeScreenPrediction...");
            var startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            ScreenTemplate screenTemplate = null;
            StringBuilder matchBuilder = new StringBuilder();

            if (screen != null)
            {
                // Each call rebuilds the script core, so scripts and the session scope start fresh
                // for every prediction.
                LoadScripts(sessionScript);

                var scannerParams = ScannerParams.MakeParams();
                var parseScreenEvent = new ParseScreenFunctions(_scriptCore, screen, scannerParams);
                _scriptCore.TriggerEvent(ScriptEvent.ParseScreen, parseScreenEvent);

                var root = new ScreenBuilder().BuildComponents(screen, _scriptCore.PredictiveConfig, scannerParams, parseScreenEvent.Components);

                // extract key text to a more restrictive condition
                List<string> keyText = KeyTextSelector.SelectKeyText(root, screen);
                if (keyText != null && keyText.Count > 0)
                {
                    matchBuilder.Append(KeyTextSelector.KeyTextAsExpression(keyText));
                }

                List<ScreenLocation> cursorLocations = CursorZoneSelector.Select(root, screen);
                if (cursorLocations != null && cursorLocations.Count > 0)
                {
                    if (matchBuilder.Length > 0)
                    {
                        matchBuilder.Append(" and ");
                    }
                    matchBuilder.Append(CursorZoneSelector.AsExpression(cursorLocations));
                }

                if (matchBuilder.Length == 0)
                {
                    matchBuilder.Append("true");
                }

                screenTemplate = new ScreenTemplate { IsPredictive = true };
                foreach (var root1 in root)
                {
                    screenTemplate.SmartAdd(root1);
                }
                screenTemplate.Name = screen.Name;
                // Script components from parsing are kept on the template until
                // UpdateScreenTemplate turns them into script scopes.
                screenTemplate.ScriptComponents = new List<IScriptComponent>(parseScreenEvent.ScriptComponents);
                screenTemplate.Match = matchBuilder.ToString();
            }
            var endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            log.Info($"Finished MakeScreenPrediction in {((float)(endTime - startTime)):0.00} ms");

            return screenTemplate;
        }

        /// <summary>
        /// Update template matching by adding or inserting a template.
        /// </summary>
        public void UpdateScreenTemplate(bool redrawScreen = true)
        {
            // A predictive template is promoted: it is given the next automatic name, its script
            // components are converted, and it is appended to the end of the list. The index field
            // is set directly because _currentScreenTemplate already refers to it.
            if (CurrentScreenTemplate.IsPredictive)
            {
                Templates templates = ProjectManager.Instance.CurrentProject.Rules;
                // Naming comes before ConvertScriptComponents, because the scope identifiers are
                // built from the template name.
                CurrentScreenTemplate.Name = templates.GetNextAutoNumberTemplateName();
                CurrentScreenTemplate.IsPredictive = false;
                ConvertScriptComponents(CurrentScreenTemplate);

                _screenTemplateList.Add(CurrentScreenTemplate);
                _matchTracker.AppendedTemplate();
                _currentScreenTemplateIndex = _screenTemplateList.Count - 1;
                RaiseTemplateMatchingChanged(false);
            }

            ProjectManager.Instance.ProjectChanged = true;
            
            if (redrawScreen)
            {
                // A forced refresh re-matches from the start of the list. A template earlier in
                // the list that also matches this screen becomes current in place of the one just
                // edited.
                SetCurrentScreen(_currentScreenIndex, true);
            }
        }

        /// <summary>
        /// Turns the script components of a template into scopes of the matching
        /// project scripts and clears them from the template.
        /// </summary>
        /// <param name="screenTemplate"></param>
        private void ConvertScriptComponents(ScreenTemplate screenTemplate)
        {
            // Each FunctionRef whose function exists as a project script gives that script a scope
            // named "@" plus the template name. The scope holds the call's arguments as strings,
            // with null arguments as empty strings. Components with no matching script are
            // dropped.
            if (screenTemplate.ScriptComponents == null)
            {
                return;
            }
            var project = ProjectManager.Instance.CurrentProject;
            foreach (var scriptComponent in screenTemplate.ScriptComponents)
            {
                var funcRef = scriptComponent as FunctionRef;
                if (funcRef != null)
                {
                    var foundScript = project.Scripts.Find(s => s.FunctionName == funcRef.FunctionName);
                    if (foundScript != null)
                    {
                        var parameterValues = new List<string>();
                        var argArray = funcRef.Args as ArrayInstance;
                        if (argArray != null)
                        {
                            foreach (var item in argArray.ElementValues)
                            {
                                if (item != null)
                                {
                                    parameterValues.Add(ConvertArg(item));
                                }
                                else
                                {
                                    parameterValues.Add(string.Empty);
                                }
                            }
                        }
                        var wlScriptScope = new Dorvoza.ScriptFramework.ScriptScope()
                        {
                            ScopeIdentifier = "@" + screenTemplate.Name,
                            ParameterValues = parameterValues
                        };
                        foundScript.Scopes.Add(wlScriptScope);
                    }
                }
            }
            // Clearing the list stops FinishFrameLoad from calling these functions directly once
            // the template is saved.
            screenTemplate.ScriptComponents.Clear();
        }

        /// <summary>
        /// Lowercases booleans so they read as JavaScript literals. For example, a true argument
        /// becomes "True" through Convert.ToString, then "true". Any string equal to "true" or
        /// "false" ignoring case is lowercased too.
        /// </summary>
        private string ConvertArg(object arg)
        {
            var result = Convert.ToString(arg);
            if (result.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                result = "true";
            }
            else if (result.Equals("False", StringComparison.OrdinalIgnoreCase))
            {
                result = "false";
            }
            return result;
        }

        /// <summary>
        /// Convert a screen into an html representation of what the user would see in a face
        /// developed using the NT Terminal renderer.
        /// </summary>
        /// <returns>Shown in ModernScreen webbrowser</returns>
        public string ScreenDataToModernScreen(IScreenData screenData, bool useScreenBuilder = false)
        {
            log.Info("Render modern screen...");
            var startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            string html = "";
            using (MemoryStream ms = new MemoryStream())
            {
                // With useScreenBuilder, freshly built components are rendered in place of the
                // current template, so the output does not depend on any template being selected.
                if (useScreenBuilder)
                {
                    var root = new ScreenBuilder().BuildComponents(screenData, _scriptCore.PredictiveConfig, ScannerParams.MakeParams());
                    var renderer = new HtmlScreenRenderer(RenderMode.DisplayEdit, null);
                    renderer.Render(screenData, root, ThemeTemplate, ms);
                } else
                {
                    var renderer = new HtmlScreenRenderer(RenderMode.DisplayEdit, null);
                    renderer.Render(screenData, CurrentScreenTemplate, ThemeTemplate, ms);
                }

                // The renderer leaves the stream at its end, so it is rewound before reading.
                ms.Position = 0;

                html = new StreamReader(ms).ReadToEnd();
            }
            var endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            log.Info($"Finished rendering modern screen in {((float)(endTime - startTime)):0.00} ms");

            return html;
        }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Convert a screen into an html representation of what the user would see in a face
        /// developed for raw screen access.
        /// </summary>
        /// <returns>Shown in NativeScreen webbrowser</returns>
        private string ScreenDataToGreenScreen(IScreenData screenData, bool outlineOptions = false)
        {
            log.Info("Render green screen...");
            var startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            string html = "";
            using (MemoryStream ms = new MemoryStream())
            {
                // The raw view is rendered with no template or theme, but with the current key
                // text and cursor zone locations and the selected text location as highlights.
                HtmlScreenRenderer renderer = new NativeModeRendererSpans(new ScreenHelper());

                renderer.Render(screenData, null, null, ms, outlineOptions, _currentScreenKeyTextLocations,
                    _currentScreenCursorZoneLocations, _selectedTextLocation);

                ms.Position = 0;

                html = new StreamReader(ms).ReadToEnd();
            }
            var endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            log.Info($"Finished rendering green screen in {((float)(endTime - startTime)):0.00} ms");

            return html;
        }

        /// <summary>
        /// If a screen location is selected and it is a new key text,  construct a more 
        /// restrictive key text matching condition.   Otherwise,  if the screen location 
        /// is selected,  remove the key text matching condition for the screen location.
        /// </summary>
        public void RemoveKeyText(int index)
        {
            _currentScreenKeyTextLocations.RemoveAt(index);
            UpdateTemplateMatching(false);
        }

        public void AddKeyText(int row, int column, int length)
        {
            // Adding key text always goes through the more restrictive path.
            InsertScreenLocation(row, column, length, _currentScreenKeyTextLocations, true);
        }

        public void RemoveCursorZone(int index)
        {
            _currentScreenCursorZoneLocations.RemoveAt(index);
            // The flag passed is whether cursor zones remain: removing the last zone takes the
            // less restrictive path, while removing one of several takes the more restrictive
            // path.
            UpdateTemplateMatching(_currentScreenCursorZoneLocations.Count > 0);
        }

        public void AddCursorZone(int row, int column, int length)
        {
            // The flag is true only for the first cursor zone; adding more zones takes the less
            // restrictive path.
            InsertScreenLocation(row, column, length, _currentScreenCursorZoneLocations, _currentScreenCursorZoneLocations.Count == 0);
        }

        /// <summary>
        /// Keeps locations sorted by row, then column, using one-based positions. For example,
        /// inserting (3,10) into [(2,5),(4,1)] puts it at index 1. The new entry is then merged
        /// with any neighbour it touches before matching is updated.
        /// </summary>
        private void InsertScreenLocation(int row, int column, int length, List<ScreenLocation> locationList, bool moreRestrictive)
        {
            row++; column++;  // zero basis to screen basis
            var ndx = locationList.FindIndex(l => {
                return l.Row > row ||
                    l.Row == row && l.Column > column;
            });
            if (ndx == -1)
            {
                locationList.Add(new ScreenLocation(row, column, length));
                ndx = locationList.Count - 1;
            }
            else
            {
                locationList.Insert(ndx, new ScreenLocation(row, column, length));
            }

            MergeScreenLocation(locationList, ndx);
            UpdateTemplateMatching(moreRestrictive);
        }

        /// <summary>
        /// Merges the new entry with a same-row neighbour that touches it end to start. Lengths
        /// come from Length(cols), which uses the screen width. For example, (3,10,len 5) and a
        /// successor (3,15,len 4) become (3,10,len 9).
        /// </summary>
        private void MergeScreenLocation(List<ScreenLocation> locationList, int indexOfNewItem)
        {
            ScreenLocation newLoc = locationList[indexOfNewItem];
            int cols = CurrentScreenData.ScreenColumns;
            int successor = indexOfNewItem + 1;
            if (successor < locationList.Count)
            {
                ScreenLocation succLoc = locationList[successor];
                int succColumn = newLoc.Column + newLoc.Length(cols);
                if (newLoc.Row == succLoc.Row && succColumn == succLoc.Column)
                {
                    // merge succ into newLoc
                    int combinedLength = newLoc.Length(cols) + succLoc.Length(cols);
                    newLoc = new ScreenLocation(newLoc.Row, newLoc.Column, combinedLength);
                    locationList[indexOfNewItem] = newLoc;
                    locationList.RemoveAt(successor);
                }
            }
            // The predecessor check uses the entry as it stands after any successor merge, so one
            // insert can join three pieces into one. For example, (3,1,len 9) followed by
            // (3,10,len 9) becomes (3,1,len 18).
            int predecessor = indexOfNewItem - 1;
            if (predecessor >= 0)
            {
                ScreenLocation predLoc = locationList[predecessor];
                int newLocColumn = predLoc.Column + predLoc.Length(cols);
                if (predLoc.Row == newLoc.Row && newLocColumn == newLoc.Column)
                {
                    // new loc predecessor, merge into it
                    int combinedLength = predLoc.Length(cols) + newLoc.Length(cols);
                    newLoc = new ScreenLocation(predLoc.Row, predLoc.Column, combinedLength);
                    locationList[predecessor] = newLoc;
                    locationList.RemoveAt(indexOfNewItem);
                }
            }
        }

        /// <summary>
        /// Makes a text component bound to the screen text at a zero-based position and stores the
        /// location one-based. For example, row 0, column 4, length 6 is stored as (1,5,6). It is
        /// placed with SmartAdd, while CreateDataValue appends to the end.
        /// </summary>
        public IComponent CreateDataValueAt(int row, int column, int length)
        {
            if (CurrentScreenTemplate != null)
            {
                var tempId = Component.GenerateID(ADDED);
                var dataValue = new TextComponent(row, column) {
                    CopyValue = new ScreenLocation(row + 1, column + 1, length).ToString(),
                    Id = tempId
                };
                CurrentScreenTemplate.SmartAdd(dataValue);
                UpdateScreenTemplate();
                return dataValue;
            }
            return null;
        }

        private const string ADDED = "added";

        public IComponent CreateDataValue(int row, int column, int length)
        {
            if (CurrentScreenTemplate != null)
            {
                var tempId = Component.GenerateID(ADDED);
                var dataValue = new TextComponent(row, column) {
                    CopyValue = new ScreenLocation(row + 1, column + 1, length).ToString(),
                    Id = tempId
                };
                // Appended to the end of the template rather than placed by SmartAdd.
                CurrentScreenTemplate.Append(dataValue);
                UpdateScreenTemplate();
                return dataValue;
            }
            return null;
        }

        public SpanGroup CreateSpanGroupAt(string dropTargetId, string draggedItemId)
        {
            if (CurrentScreenTemplate != null)
            {
                var dropTarget = FindComponentById(dropTargetId);
                var dragItem = FindComponentById(draggedItemId);

                if ((dropTarget == null) || (dragItem == null))
                {
                    return null;
                }

                // The dragged item is removed before grouping. RemoveElement already saves and
                // redraws once before the group is built.
                RemoveElement(dragItem);

                // create a SpanGroup
                var id = Component.GenerateID(ADDED);
                var dataValue = new SpanGroup() {Id = id };

                // replace target with this span + target
                dataValue.Append(dropTarget);
                // append dragItem
                dataValue.Append(dragItem);

                // The new group, holding the target then the dragged item, takes the target's
                // place.
                CurrentScreenTemplate.Replace(dropTarget, dataValue);

                UpdateScreenTemplate();
                return dataValue;
            }
            return null;
        }

        public string CreateAddedComponentID()
        {
            // Ids are unique only by clock ticks, so two calls in the same tick would get the same
            // id.
            return $"{ADDED}_{DateTime.Now.Ticks}";
        }

        public void MoveComponent(string componentId, string afterComponentId, string targetContainerId)
        {
            if (CurrentScreenTemplate != null)
            {
                var component = CurrentScreenTemplate.FindComponent(componentId);
                if (component == null)
                {
                    return;
                }

                // A component whose parent is a footer is removed through the template. One in a
                // list or grid container is removed from that container.
                if (component.Parent is FooterComponent)
                {
                    CurrentScreenTemplate.Remove(component);
                }

                var container = component.Parent;
                if (container is ListComponentContainer)
                {
                    (container as ListComponentContainer).Remove(component);
                }
                else if (container is GridComponentContainer)
                {
                    (container as GridComponentContainer).Remove(component);
                }

                // With no target container, the component goes after afterComponentId at template
                // level. Otherwise it goes into the target, if the target is a list container.
                if (targetContainerId == null)
                {
                    CurrentScreenTemplate.InsertAfter(afterComponentId, component);
                }
                else
                {
                    var containerTarget = CurrentScreenTemplate.FindComponent(targetContainerId) as ListComponentContainer;
                    containerTarget?.InsertAfter(afterComponentId, component);
                }


                // A span group left with one item or none after the move is broken up.
                if (container is SpanGroup)
                {
                    var sg = container as SpanGroup;
                    if (sg.Count <= 1)
                    {
                        sg.Deconstruct();
                    }
                }

                UpdateScreenTemplate();
            }
        }

        public IComponent CreateNewTable()
        {
            if (CurrentScreenTemplate != null)
            {
                // Each new table starts at 2 rows by 2 columns and is placed first in the
                // template.
                var component = new TableComponent(CurrentScreenTemplate, 2, 2) {Id = $"table_{DateTime.Now.Ticks}"};
                CurrentScreenTemplate.AddFirst(component);
                UpdateScreenTemplate();
                return component;
            }
            return null;
        }

        public IComponent CreateNewButton()
        {
            if (CurrentScreenTemplate != null)
            {
                var id = Component.GenerateID(ADDED);
                // Starts at position 0,0 with a single space as its value.
                var component = new ButtonComponent(0, 0) {Id = id, Value = " "};
                CurrentScreenTemplate.Append(component);
                UpdateScreenTemplate();
                return component;
            }
            return null;
        }

        public void MoveToTable(string componentId, string tableId, int row, int column)
        {
            if (CurrentScreenTemplate != null)
            {
                var component = CurrentScreenTemplate.FindComponent(componentId);
                if (component == null)
                {
                    return;
                }

                // RemoveElement saves and redraws once before the component is put into the table
                // cell.
                RemoveElement(component);
                (CurrentScreenTemplate.FindComponent(tableId) as TableComponent)
                    .Insert(component, new int[] {row, column});
                UpdateScreenTemplate();
            }
        }

        public IComponent FindComponentById(string componentId)
        {
            // Requires a current template; with none this throws.
            return CurrentScreenTemplate.FindComponent(componentId);
        }

        public IComponent SwitchComponentType(IComponent component, ComponentType newComponentType)
        {
            try
            {
                // Conversion uses the current screen's data. Any failure is rethrown wrapped, with
                // the original kept as the inner exception.
                IComponent convertedComponent = Dorvoza.ComponentModel.Component.ConvertComponentType(component, newComponentType, _screenData[_currentScreenIndex]);
                UpdateScreenTemplate();
                return convertedComponent;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to switch component", ex);
            }
        }

        public ContextMenu GetContextMenu(bool @global = false)
        {
            // The global menu lives in a template named "global" with match "false" in the default
            // group, created with an empty menu when missing. Otherwise the current template's
            // menu is returned, created on first request.
            if (@global)
            {
                ScreenGroup defaultGroup = ProjectManager.Instance.CurrentProject.Rules.FindGroup("default", true);
                ScreenTemplate globalTemplate = defaultGroup.FindScreenTemplate("global");
                if (globalTemplate == null)
                {
                    globalTemplate = new ScreenTemplate() { Name = "global", Match = "false" };
                    ContextMenu menu = new ContextMenu();
                    globalTemplate.SmartAdd(menu);
                    defaultGroup.Add(globalTemplate);
                }
                return globalTemplate.FindFirst<ContextMenu>(false);
            } 
            
            if (CurrentScreenTemplate != null)
            {
                var contextMenu = CurrentScreenTemplate.FindFirst<ContextMenu>(false);
                if (contextMenu == null)
                {
                    contextMenu = new ContextMenu();
                    CurrentScreenTemplate.SmartAdd(contextMenu);
                }
                return contextMenu;
            }
            return null;
        }

        // ReSharper disable once InconsistentNaming
        public void CleanRules()
        {
            // Replaces all of the project's rules with an empty set. The working template list and
            // the tracker are not rebuilt here.
            ProjectManager.Instance.CurrentProject.Rules = new Templates();
        }

        // ReSharper disable once InconsistentNaming
        public void UpdateNativeThemeTemplate()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The writer is disposed before ToArray so its buffered CSS is flushed;
                // MemoryStream.ToArray still works after the stream is closed.
                using (StreamWriter writer = new StreamWriter(ms))
                {
                    ProjectManager.Instance.CurrentProject.NativeTheme.BuildNativeCss(writer);
                }
                RaiseCefSharpSchemeResourcesUpdated("nativetheme.css", ms.ToArray());
            }
            RaiseNativeScreenContentUpdatedEvent();
        }

        /// <summary>
        /// Builds a new script core from the embedded event framework script, replacing any
        /// previous core.
        /// </summary>
        private void InitScripting()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = "Cyvivia.Resources.eventFramework.js";
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                _scriptCore = ScriptCore.CreateCore(stream, new ScreenService.ScriptLoggerFixup());
            }
        }

        public void InitThemeTemplate()
        {
            ThemeTemplate = ProjectManager.Instance.CurrentProject.Themes;
            SetThemeTemplate();
        }

        /// <summary>
        /// Saves theme edits: the theme is marked non-predictive and republished, then the screen
        /// is redrawn without re-matching, since the refresh is not forced.
        /// </summary>
        public void UpdateThemeTemplate()
        {
            ThemeTemplate.IsPredictive = false;
            SetThemeTemplate();
            SetCurrentScreen(CurrentScreenIndex, false);
            ProjectManager.Instance.ProjectChanged = true;
        }

        /// <summary>
        /// Publishes three theme resources: a sample screen with an input field row and a data
        /// value row rendered in theme-edit mode, the theme CSS, and the project's custom CSS
        /// (empty when no path is set). It then raises the theme event.
        /// </summary>
        private void SetThemeTemplate()
        {
            // Generate html file and add it to Resources
            using (MemoryStream themeScreenStream = new MemoryStream())
            {
                HtmlScreenRenderer renderer = new HtmlScreenRenderer(RenderMode.ThemeEdit, null);
                ThemeScreenTemplate.ThemeScreenData data = new ThemeScreenTemplate.ThemeScreenData();
                data.SetText(0, 0, AppResources.Properties.Resources.ModernTheme_InputField);
                data.SetText(1, 0, AppResources.Properties.Resources.ModernTheme_DataValue);
                renderer.Render(data, ThemeTemplate, null, themeScreenStream);
                RaiseCefSharpSchemeResourcesUpdated("themeScreen.html", themeScreenStream.ToArray());
            }

            // Update Theme css
            using (MemoryStream themeStream = new MemoryStream())
            {
                // Disposing the writer flushes it before the stream's bytes are read.
                using (StreamWriter writer = new StreamWriter(themeStream))
                {
                    BuildThemeCss.Build(ThemeTemplate, writer);
                }
                RaiseCefSharpSchemeResourcesUpdated("theme.css", themeStream.ToArray());
            }

            // Update custom css
            if (!string.IsNullOrEmpty(ProjectManager.Instance.CurrentProject.Styles.CurrentCssInfo.Path))
            {
                byte[] cssArray = ProjectManager.Instance.LoadFile(ProjectManager.Instance.CurrentProject.Styles.CurrentCssInfo.Path);
                RaiseCefSharpSchemeResourcesUpdated("customCss.css", cssArray);
            }
            else
            {
                RaiseCefSharpSchemeResourcesUpdated("customCss.css", new byte[0]);
            }
            RaiseThemeScreenContentUpdateEvent(ThemeTemplate);
        }

        public bool DeleteThemeTemplate()
        {
            // Resets the project's theme, reloads and republishes it, and redraws without
            // re-matching. It always returns true.
            ProjectManager.Instance.ResetThemeTemplate();
            InitThemeTemplate();
            SetCurrentScreen(CurrentScreenIndex, false);
            return true;
        }

        public void RemoveElement(IComponent component)
        {
            if (CurrentScreenTemplate != null)
            {
                // Tables are deconstructed before removal. The removal is saved and redrawn, and a
                // logo's image reference is released afterwards.
                var table = component as TableComponent;
                if (table != null)
                {
                    table.Deconstruct();
                }

                CurrentScreenTemplate.Remove(component);
                UpdateScreenTemplate();

                var logo = component as LogoComponent;
                if (logo != null)
                {
                    ProjectManager.Instance.RemoveImageReference(logo.ImageRef);
                }
            }
        }

        public void RemoveAllElements()
        {
            if (CurrentScreenTemplate != null)
            {
                // Two passes over a snapshot of the template: the first pass may bring nested
                // children to the top level, and the second removes them. Each removal also saves
                // and redraws.
                for (int i = 0; i < 2; i++) // remove everything and everything concealed - max of 1 nest level, two pass clears the set
                {
                    foreach (var component in new List<IComponent>(CurrentScreenTemplate)) // current template may be mutated when the container is spanned.
                    {
                        RemoveElement(component);
                    }
                }
                UpdateScreenTemplate();
            }
        }

        public IComponent DuplicateElement(IComponent component)
        {
            string parentId;
            // Duplicate supplies the id to insert after, or none. With none the copy goes to the
            // end of the template. The copy is returned even when there is no current template to
            // place it in.
            IComponent copiedComponent = Component.Duplicate(component, CreateAddedComponentID(), out parentId);
            if (copiedComponent != null)
            {
                if (CurrentScreenTemplate != null)
                {
                    if (string.IsNullOrEmpty(parentId))
                    {
                        CurrentScreenTemplate.Append(copiedComponent);
                    }
                    else
                    {
                        CurrentScreenTemplate.InsertAfter(parentId, copiedComponent);
                    }
                    UpdateScreenTemplate();
                }
                return copiedComponent;
            }
            return null;
        }

        public void UpdateColumnSize(string tableId, int columnIndex, double percentage)
        {
            if (CurrentScreenTemplate != null)
            {
                var tableComponent = CurrentScreenTemplate.FindComponent(tableId) as TableComponent;
                if (tableComponent != null)
                {
                    // The percentage is narrowed to float for the table.
                    tableComponent.SetColumnWidth(columnIndex, (float)percentage);
                    UpdateScreenTemplate();
                }
            }
        }

        /// <summary>
        /// Update scripting in all templates masses
        /// </summary>
        /// <param name="func"></param>
        private void UpdateScripting(Func<string, string> func)
        {
            foreach (ScreenGroup screenGroup in ProjectManager.Instance.CurrentProject.Rules)
            {
                foreach (ScreenTemplate screenTemplate in screenGroup)
                {
                    screenTemplate.OnEnter = func(screenTemplate.OnEnter);
                    screenTemplate.OnExit = func(screenTemplate.OnExit);
                    var workflow = screenTemplate.FindFirst<Workflow>(false);
                    if (workflow != null)
                    {
                        var deleteThese = new List<WorkflowAction>();
                        foreach (WorkflowAction action in workflow.FindComponents<WorkflowAction>(false))
                        {
                            if (!string.IsNullOrEmpty(action.RunScript))
                            {
                                action.RunScript = func(action.RunScript);
                                if (string.IsNullOrEmpty(action.RunScript))
                                {
                                    deleteThese.Add(action);
                                }
                            }
                        }
                        if (deleteThese.Count > 0)
                        {
                            foreach (WorkflowAction workflowAction in deleteThese)
                            {
                                workflow.Remove(workflowAction);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove calls to a script function from all java script.
        /// </summary>
        /// <param name="functionName"></param>
        public void RemoveFunctionCall(string functionName)
        {
            // Empty scripts pass through unchanged; every other script is parsed, stripped of
            // calls to the function, and written back.
            if (string.IsNullOrEmpty(functionName))
            {
                return;
            }
            UpdateScripting((javaScript) =>
            {
                if (string.IsNullOrEmpty(javaScript))
                {
                    return javaScript;
                }
                var magic = new ScriptMagic();
                magic.Parse(javaScript);
                magic.RemoveFunctionCall(functionName);
                return magic.GetScript();
            });
        }

        /// <summary>
        /// Update calls to an old function name to a new function name
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public void UpdateFunctionCall(string oldName, string newName)
        {
            // Both names must be non-empty. Each non-empty script is rewritten to call newName in
            // place of oldName.
            if (string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName))
            {
                return;
            }
            UpdateScripting((javaScript) =>
            {
                if (string.IsNullOrEmpty(javaScript))
                {
                    return javaScript;
                }
                var magic = new ScriptMagic();
                magic.Parse(javaScript);
                magic.UpdateFunctionCall(oldName, newName);
                return magic.GetScript();
            });
        }

        /// <summary>
        /// Get work flow for the current screen. If a work flow does not exist,  create one.
        /// </summary>
        /// <returns>work flow</returns>
        public Workflow GetWorkflow()
        {
            // Creates and adds an empty workflow on first request, so later calls return the same
            // one. It returns null without a current template.
            if (CurrentScreenTemplate != null)
            {
                var workFlow = CurrentScreenTemplate.FindFirst<Workflow>(false);
                if (workFlow == null)
                {
                    workFlow = new Workflow();
                    CurrentScreenTemplate.SmartAdd(workFlow);
                }
                return workFlow;
            }
            return null;
        }

        public void RemoveWorkflow(WorkflowAction wfAction)
        {
            if (wfAction == null)
            {
                return;
            }
            var workFlow = ScreenService.Service.GetWorkflow();
            if (workFlow != null)
            {
                workFlow.Remove(wfAction);
                if (!string.IsNullOrEmpty(wfAction.RunScript))
                {
                    string functionName = ScriptMagic.GetFunctionName(wfAction.RunScript);
                    Project project = ProjectManager.Instance.CurrentProject;
                    var removeScript = project.Scripts.Find(p => p.FunctionName == functionName);
                    if (removeScript != null)
                    {
                        project.Scripts.Remove(removeScript);
                    }
                }
            }
        }

        public SpeakWorkflowAction SpeakThisElement(string componentId)
        {

            // Only text components can be spoken. The speak action refers to the component by id
            // and is saved without redrawing.
            var component = CurrentScreenTemplate.FindComponent(componentId) as TextComponent;
            if (component != null)
            {
                var workFlow = GetWorkflow();
                if (workFlow != null)
                {
                    var textToSpeechScript = SpeakWorkflowViewModel.BuildTextToSpeechScript($"{{id:{component.Id}}}", null);
                    var scriptFunctionCall = ScriptMagic.GetFunctionCall(textToSpeechScript);
                    var speakActionEvent = new SpeakWorkflowAction()
                    {
                        Type = WorkflowActionTypes.Speak.ToString(),
                        RunScript = JavaScriptUtil.EncodeJsString(scriptFunctionCall)
                    };
                    workFlow.SmartAdd(speakActionEvent);
                    UpdateScreenTemplate(false);

                    return speakActionEvent;
                }
            }

            return null;
        }

        private ScreenLocation ReadCopyValue(IComponent component)
        {
            if (component is IDynamicComponent)
            {
                var copyValue = (component as IDynamicComponent).CopyValue;
                return ScreenLocation.Parse(copyValue);
            }
            return null;
        }

        private void WriteCopyValue(IComponent component, ScreenLocation location)
        {
            if (component is IDynamicComponent)
            {
                var dynamicComponent = component as IDynamicComponent;
                // Writes only to components that already carry a copy value, so unbound components
                // are left alone.
                if (dynamicComponent.CopyValue != null)
                {
                    dynamicComponent.CopyValue = location.ToString();
                }
            }
        }

        /// <summary>
        /// The location highlighted in the raw view. It is cleared or set by component selection
        /// and by the start and end drags below.
        /// </summary>
        private ScreenLocation _selectedTextLocation;

        /// <summary>
        /// Moves the start of a bound text while its end stays fixed. row and column are
        /// zero-based. For example, (5,10,len 6) dragged to column 7 becomes column 8, delta 2, so
        /// the result is (5,8,len 8). A length below 1 or a different row is ignored.
        /// </summary>
        public void UpdateTextStart(IComponent component, int row, int column)
        {
            ScreenLocation loc = ReadCopyValue(component);

            column++; // zero to one basis
            if (loc != null && loc.Row == row + 1)
            {
                var cols = CurrentScreenData.ScreenColumns;
                var delta = loc.Column - column;
                var length = loc.Length(cols) + delta;
                if (length < 1)
                {
                    return;
                }
                var newLoc = new ScreenLocation(loc.Row, column, length);
                WriteCopyValue(component, newLoc);
                _selectedTextLocation = newLoc;
                
                // A predictive template is promoted after the renders below, through the
                // dispatcher when a WPF application is running. Without one, as in tests, it is
                // promoted at once.
                if (CurrentScreenTemplate.IsPredictive)
                {
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke((Action) (() => UpdateScreenTemplate(false)), null);
                    }
                    else
                    {
                        UpdateScreenTemplate(false);
                    }
                }
                else
                {
                    ProjectManager.Instance.ProjectChanged = true;
                }
                RenderGreenScreen(CurrentScreenData);
                RenderModernScreen(CurrentScreenData);
            }
        }

        /// <summary>
        /// Moves the end of a bound text while its start stays fixed, with a zero-based column. For
        /// example, start column 10 with the end dragged to column 19 gives length 11, which covers
        /// columns 10 to 20. Ends before the start are ignored.
        /// </summary>
        public void UpdateTextEnd(IComponent component, int row, int column)
        {
            ScreenLocation loc = ReadCopyValue(component);

            if (loc != null && loc.Row == row + 1)
            {
                var length = column + 1 - loc.Column;
                if (length < 1)
                {
                    return;
                }
                var newLoc = new ScreenLocation(loc.Row, loc.Column, length);
                WriteCopyValue(component, newLoc);
                _selectedTextLocation = newLoc;

                if (CurrentScreenTemplate.IsPredictive)
                {
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke((Action) (() => UpdateScreenTemplate(false)), null);
                    }
                    else
                    {
                        UpdateScreenTemplate(false);
                    }
                }
                else
                {
                    ProjectManager.Instance.ProjectChanged = true;
                }
                RenderGreenScreen(CurrentScreenData);
                RenderModernScreen(CurrentScreenData);
            }
        }

        public ScriptCore ScriptCore
        {
            get { return _scriptCore; }
        }

        /// <summary>
        /// Forwards script engine logging to log4net with the tag in brackets. Verbose messages go
        /// to Debug, because ILog has no verbose level.
        /// </summary>
        public class ScriptLoggerFixup : IScriptLogger
        {
            private readonly ILog log = LogManager.GetLogger("Velocity.Scripting");
            public void Debug(string tag, string message)
            {
                log.Debug($"[{tag}] {message}");
            }

            public void Error(string tag, string message, Exception exception = null)
            {
                if (exception != null)
                {
                    log.Error($"[{tag}] {message}", exception);
                } else
                {
                    log.Error($"[{tag}] {message}");
                }
            }

            public void Info(string tag, string message)
            {
                log.Info($"[{tag}] {message}");
            }

            public void Verbose(string tag, string message)
            {
                log.Debug($"[{tag}] {message}");
            }

            public void Warn(string tag, string message, Exception exception = null)
            {
                if (exception != null)
                {
                    log.Warn($"[{tag}] {message}", exception);
                }
                else
                {
                    log.Warn($"[{tag}] {message}");
                }
            }
        }

        private ScriptCore _scriptCore;
        /// <summary>
        /// Rebuilds the core, runs the optional session script, then runs the project's scripts
        /// wrapped by ScriptIO when the project has a script path, and finally enters the "session"
        /// scope. JavaScript errors in either script are logged, not thrown.
        /// </summary>
        private void LoadScripts(string sessionScript)
        {
            InitScripting();

            if (sessionScript != null)
            {
                try
                {
                    _scriptCore.ExecuteWithExceptions(sessionScript);
                } catch(JavaScriptException ex)
                {
                    log.Error("Testing failed to execute JavaScript", ex);
                }
            }

            Project currentProject = ProjectManager.Instance.CurrentProject;
            if (currentProject != null && currentProject.ScriptInfo != null && !string.IsNullOrEmpty(currentProject.ScriptInfo.Path))
            {
                using (var ms = new MemoryStream())
                {
                    var wr = new StreamWriter(ms);
                    ScriptIO.WrapperScriptList(currentProject.Scripts, wr);
                    // Flushed and rewound so the generated script can be read back in full.
                    wr.Flush();
                    ms.Position = 0;
                    string generatedScriptFile = new StreamReader(ms).ReadToEnd();
                    try
                    {
                        _scriptCore.ExecuteWithExceptions(generatedScriptFile);
                    }
                    catch (JavaScriptException ex)
                    {
                        log.Error("Failed to execute JavaScript", ex);
                    }
                }
            }

            _scriptCore.EnterScope(new ClientLibrary.Scripting.ScriptScope("session"));
        }
    }
}
