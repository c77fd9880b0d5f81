/*
 * Backs the script management screen. It keeps a bindable copy of the script list in step with the
 * list passed in, tracks the selected script and its linked scopes, and exposes commands to add,
 * edit, delete, import, export, link and unlink scripts. Selection flows downward: setting
 * SelectedScript rebuilds Scopes and picks SelectedScope, which rebuilds EditParameters. Both
 * selections are written back to the current project so they can be restored. Each change to
 * stored data calls the update action given to the constructor, and the Closed event of
 * ScriptViewModel runs a duplicate check before an edited script is added or swapped in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cyvivia.Classes;
using Cyvivia.Views;
using System.Windows.Input;
using Dorvoza.ScriptFramework;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections;
using AppResources.Properties;

namespace Cyvivia.ViewModels
{
    using Resources = AppResources.Properties.Resources;
    public class ScriptMainViewModel : ViewModelBase
    {
        /// <summary>
        /// The caller's list, changed in place alongside Scripts. The two lists keep the same
        /// order, which ReplaceScript relies on when it uses one index for both.
        /// </summary>
        private List<ScriptWithScope> _scripts;
        /// <summary>
        /// Invoked after each change to stored data. It may be null, as with the parameterless
        /// constructor, and then changes are not reported.
        /// </summary>
        private Action _updateAction;

        private ScriptLibraryViewModel _scriptLibraryViewModel;
        private ObservableCollection<string> _allTags;
        private string _filterTag;
        private bool _filtering;
        private ScriptWithScope _selectedScript;
        private ScriptScope _selectedScope;
        private ScriptScope _linkScriptScope;
        public ObservableCollection<ScriptWithScope> Scripts { get; private set; }

        /// <summary>
        /// Runs the update action after the base notification unless needToSave is false. C#
        /// prefers an applicable method in the more derived class, so the one-argument calls in
        /// this class also land here with needToSave true. That means LinkScriptScope and
        /// LinkScriptViewVisibility changes also run the update action.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool needToSave = true)
        {
            base.OnPropertyChanged(propertyName);
            if (needToSave)
            {
                if (_updateAction != null)
                {
                    _updateAction();
                }
            }
        }

        public ScriptMainViewModel()
            : this(new List<ScriptWithScope>(), null)
        { }

        /// <summary>
        /// Sentinel tag meaning no filter. UpdateTagList always puts it in AllTags, and TagFilter
        /// lets every script through while it is chosen.
        /// </summary>
        public string FilterNone = "<" + Resources.None + ">";

        ScriptViewModel _scriptViewModel = new ScriptViewModel();
        public ScriptViewModel ScriptViewModel
        {
            get
            {
                return _scriptViewModel;
            }
            set
            {
                _scriptViewModel = value;
                OnPropertyChanged("ScriptViewModel", true);
            }
        }

        /// <summary>
        /// Set by NewScript and EditScript and read when the editor closes, to choose between
        /// adding and replacing.
        /// </summary>
        bool newScript = false;
        public ScriptMainViewModel(List<ScriptWithScope> scripts, Action updateAction)
        {
            _scripts = scripts;
            _updateAction = updateAction;

            Scripts = new ObservableCollection<ScriptWithScope>(scripts);
            // Scopes and EditParameters must exist before SelectedScript is assigned below,
            // because its setter clears Scopes and the SelectedScope setter clears EditParameters.
            Scopes = new ObservableCollection<ScriptScope>();
            EditParameters = new ObservableCollection<EditParameterViewModel>();

            if (Scripts.Count > 0)
            {
                // Restores the script last selected in the project by display name, and falls back
                // to the first script when no name matches.
                SelectedScript = Scripts.Where(c => c.DisplayName.Equals(ProjectManager.Instance.CurrentProject.CurrentScriptName)).FirstOrDefault();
                if (SelectedScript == null)
                {
                    SelectedScript = Scripts[0];
                }
            }
            else
            {
                SelectedScript = null;
            }

            UpdateTagList();
            FilterTag = FilterNone;
            _scriptLibraryViewModel = new ScriptLibraryViewModel(this);
            // The ScriptViewModel field is created by its initializer before this body runs, so
            // the Closed handler can be attached here.
            this.ScriptViewModel.Closed += ScriptViewModel_Closed;
            AddCommand = new RelayCommand(p => AddScript(p as ScriptWithScope));
            // Commands that act on the selection are disabled while nothing is selected. Unlink
            // needs a selected scope, and OkLinkScript needs a pending LinkScriptScope.
            DeleteCommand = new RelayCommand(p => DeleteScripts(p as IEnumerable), p => SelectedScript != null);
            ExportCommand = new RelayCommand(p => ExportScripts(new List<ScriptWithScope> { SelectedScript }, p as string), p => SelectedScript != null);
            ImportCommand = new RelayCommand(p => ImportScripts(p as string));
            NewScriptCommand = new RelayCommand(p => NewScript());
            EditScriptCommand = new RelayCommand(p => EditScript());
            LinkCommand = new RelayCommand(p => LinkScript(), p => SelectedScript != null);
            EditLinkCommand = new RelayCommand(p => EditLinkScript(p as ScriptScope), p => SelectedScript != null);
            UnlinkCommand = new RelayCommand(p => UnlinkScript(), p => SelectedScope != null);
            OkLinkScriptCommand = new RelayCommand(p => OkLinkScript(p), p => LinkScriptScope != null);
            CancelLinkScriptCommand = new RelayCommand(p => CancelLinkScript(), p => true);

        }

        public ScriptMainView View { get; set; }

        public ScriptLibraryViewModel ScriptLibraryViewModel
        {
            get
            {
                return _scriptLibraryViewModel;
            }
            set
            {
                _scriptLibraryViewModel = value;
                OnPropertyChanged("ScriptLibraryViewModel", true);
            }
        }

        /// <summary>
        /// Rebinds to the current project's script list and refills Scripts from it. The tag list
        /// and the selection are left as they are.
        /// </summary>
        public void RefreshScripts()
        {
            _scripts = ProjectManager.Instance.CurrentProject.Scripts;
            Scripts.Clear();
            foreach (ScriptWithScope script in _scripts)
            {
                Scripts.Add(script);
            }
        }

        /// <summary>
        /// Collects every distinct tag across Scripts in a sorted set seeded with FilterNone. For
        /// example, tags {b, a} and {a} on two scripts yield FilterNone, a and b once each. If the
        /// current filter tag no longer appears, the filter falls back to FilterNone.
        /// </summary>
        void UpdateTagList()
        {
            var tagSet = new SortedSet<string> { FilterNone };

            foreach (ScriptWithScope script in Scripts)
            {
                tagSet.UnionWith(script.Tags);
            }

            AllTags = new ObservableCollection<string>(tagSet);

            if (!tagSet.Contains(FilterTag))
            {
                FilterTag = FilterNone;
            }
        }

        public ObservableCollection<string> AllTags
        {
            get
            {
                return _allTags;
            }
            private set
            {
                _allTags = value;
                OnPropertyChanged("AllTags", false);
            }
        }

        public string FilterTag
        {
            get
            {
                return _filterTag;
            }
            set
            {
                _filterTag = value;
                OnPropertyChanged("FilterTag", false);
            }
        }

        public bool Filtering
        {
            get
            {
                return _filtering;
            }
            set
            {
                if (_filtering != value)
                {
                    _filtering = value;
                    OnPropertyChanged("Filtering", false);
                }
            }
        }

        /// <summary>
        /// Rebuilds Scopes from the new script. It then re-selects the scope index saved in the
        /// project when that index is in range, and selects no scope otherwise.
        /// </summary>
        public ScriptWithScope SelectedScript
        {
            get
            {
                return _selectedScript;
            }
            set
            {
                _selectedScript = value;

                Scopes.Clear();
                if (_selectedScript != null)
                {
                    foreach(var item in _selectedScript.Scopes)
                    {
                        Scopes.Add(item);
                    }
                }

                // The saved index is checked against the new script's scope count. For example, a
                // saved index of 2 with two scopes selects nothing.
                if (Scopes.Count > 0)
                {
                    int index = ProjectManager.Instance.CurrentProject.CurrentScriptScopeIndex;
                    if (index >= 0 && index < Scopes.Count)
                    {
                        SelectedScope = Scopes[ProjectManager.Instance.CurrentProject.CurrentScriptScopeIndex];
                    }
                    else
                    {
                        SelectedScope = null;
                    }
                }
                else
                {
                    SelectedScope = null;
                }

                if (_selectedScript != null)
                {
                    // This name is what the constructor matches against when it restores the
                    // selection.
                    ProjectManager.Instance.CurrentProject.CurrentScriptName = _selectedScript.DisplayName;
                }
                OnPropertyChanged("SelectedScript", false);
            }
        }

        public ObservableCollection<ScriptScope> Scopes { get; private set; }

        public ScriptScope SelectedScope
        {
            get
            {
                return _selectedScope;
            }
            set
            {
                _selectedScope = value;
                // Only a non-null scope updates the saved index, so clearing the selection keeps
                // the previous index in the project.
                if (_selectedScope != null)
                {
                    ProjectManager.Instance.CurrentProject.CurrentScriptScopeIndex = Scopes.IndexOf(_selectedScope);
                }
                OnPropertyChanged("SelectedScope", false);

                // Rebuilt with one entry per script parameter. Each entry is bound to this scope's
                // position in the script's own Scopes list and to the update action.
                EditParameters.Clear();

                if (SelectedScope != null && SelectedScript != null)
                {
                    int index = SelectedScript.Scopes.FindIndex(s => s == SelectedScope);
                    for (int i = 0; i < SelectedScript.Parameters.Count; i++)
                    {
                        EditParameters.Add(new EditParameterViewModel(SelectedScript, index, i, _updateAction));
                    }
                }
            }
        }

        public ObservableCollection<EditParameterViewModel> EditParameters { get; private set; }

        public ICommand AddCommand { get; private set; }

        /// <summary>
        /// Appends to both the bound list and the shared list, reports the change, then refreshes
        /// the tags so new tags become filterable.
        /// </summary>
        public void AddScript(ScriptWithScope script)
        {
            Scripts.Add(script);
            _scripts.Add(script);

            if (_updateAction != null)
            {
                _updateAction();
            }

            UpdateTagList();
        }

        /// <summary>
        /// Puts the edited script at the original's position in both lists and reports the change.
        /// It then asks ScreenService to change calls from the old function name to the new one and
        /// refreshes the tags.
        /// </summary>
        public void ReplaceScript(ScriptWithScope original, ScriptWithScope newScript)
        {
            var index = _scripts.FindIndex(x => x == original);
            
            _scripts[index] = newScript;
            Scripts[index] = newScript;

            if (_updateAction != null)
            {
                _updateAction();
            }

            ScreenService.Service.UpdateFunctionCall(original.FunctionName, newScript.FunctionName);

            UpdateTagList();
        }

        public ScriptScope LinkScriptScope
        {
            get
            {
                return _linkScriptScope;
            }
            set
            {
                _linkScriptScope = value;

                OnPropertyChanged("LinkScriptScope");
            }
        }

        Visibility _linkScriptViewVisibility = Visibility.Hidden;
        public Visibility LinkScriptViewVisibility
        {
            get
            {
                return _linkScriptViewVisibility;
            }
            set
            {
                _linkScriptViewVisibility = value;

                OnPropertyChanged("LinkScriptViewVisibility");
            }
        }

        public ICommand LinkCommand { get; private set; }

        /// <summary>
        /// Opens the link panel with a fresh scope whose identifier is the script's DefaultScope,
        /// or "session" when that is empty. The scope joins the script only if OkLinkScript
        /// confirms it.
        /// </summary>
        public void LinkScript()
        {
            if (SelectedScript == null)
            {
                return;
            }

            // Create a temporary ScriptScope (not part of the SelectedScript).
            // The ParameterValues collection will be populated with the default parameters
            // upon user confirmation.
            var scope = new ScriptScope();

            if (String.IsNullOrEmpty(SelectedScript.DefaultScope))
            {
                scope.ScopeIdentifier = "session";
            }
            else
            {
                scope.ScopeIdentifier = SelectedScript.DefaultScope;
            }

            LinkScriptScope = scope;
            LinkScriptViewVisibility = Visibility.Visible;
        }

        public ICommand EditLinkCommand { get; private set; }

        /// <summary>
        /// Reuses the link panel for an existing scope, which is edited in place. OkLinkScript
        /// keeps its parameter values because they are already filled.
        /// </summary>
        public void EditLinkScript(ScriptScope scope)
        {
            if (SelectedScript == null)
            {
                return;
            }

            LinkScriptScope = scope;
            LinkScriptViewVisibility = Visibility.Visible;
        }

        public ICommand OkLinkScriptCommand { get; private set; }

        public void OkLinkScript(object parameter)
        {
            // Make sure to handle linked scripts that do not contain any
            // parameters (no need to populate with default parameters).
            ScriptScope scope = LinkScriptScope;            
            if (scope.ParameterValues.Count == 0)
            {
                SelectedScript.Parameters.ForEach(p => scope.ParameterValues.Add(p.DefaultValue));
            }            

            // Base scripts have a zero-length scopes collection, so
            // they need to be added to that collection.
            if (!SelectedScript.Scopes.Contains(scope))
            {
                SelectedScript.Scopes.Add(scope);
            }
            // Scopes mirrors the script's list for the view, so it gets the same guarded add to
            // avoid a second entry when an existing scope is edited.
            if (!Scopes.Contains(scope))
            {
                Scopes.Add(scope);
            }
            
            // Selecting the scope saves its index to the project and rebuilds EditParameters for
            // it.
            SelectedScope = scope;

            if (_updateAction != null)
            {
                _updateAction();
            }
            LinkScriptViewVisibility = Visibility.Hidden;
        }

        public ICommand CancelLinkScriptCommand { get; private set; }
        /// <summary>
        /// Only hides the panel. A new scope from LinkScript is simply dropped, since it was never
        /// added to the script.
        /// </summary>
        private void CancelLinkScript()
        {
            LinkScriptViewVisibility = Visibility.Hidden;
        }

        public ICommand UnlinkCommand { get; private set; }

        /// <summary>
        /// Removes the selected scope from the script and from Scopes. Clearing SelectedScope also
        /// empties EditParameters.
        /// </summary>
        public void UnlinkScript()
        {
            if (SelectedScript != null && SelectedScope != null)
            {
                SelectedScript.Scopes.Remove(SelectedScope);
                Scopes.Remove(SelectedScope);
                SelectedScope = null;

                if (_updateAction != null)
                {
                    _updateAction();
                }
            }
        }

        /// <summary>
        /// Returns whether script clashes with any entry in Scripts other than ignore. The reason
        /// text is discarded.
        /// </summary>
        public bool CheckForDuplicate(ScriptWithScope script, ScriptWithScope ignore)
        {
            string reason = string.Empty;
            return ScriptLogic.Exists(script as Script, ignore, Scripts, out reason);
        }

        public ICommand DeleteCommand { get; private set; }

        /// <summary>
        /// Takes any sequence, such as a list's selected items, and keeps only the ScriptWithScope
        /// entries. Each one is removed from both lists, and its function calls are dropped from
        /// ScreenService. The update action and the tag refresh run once per batch, and the
        /// selection is cleared even when nothing matched.
        /// </summary>
        public void DeleteScripts(IEnumerable scripts)
        {
            List<ScriptWithScope> scriptsToDelete = new List<ScriptWithScope>();
            foreach (object vm in scripts)
            {
                if (vm is ScriptWithScope)
                {
                    scriptsToDelete.Add(vm as ScriptWithScope);
                }
            }
            if (scriptsToDelete.Count > 0)
            {
                foreach (var script in scriptsToDelete)
                {
                    _scripts.Remove(script);
                    Scripts.Remove(script);
                    ScreenService.Service.RemoveFunctionCall(script.FunctionName);
                }

                if (_updateAction != null)
                {
                    _updateAction();
                }

                UpdateTagList();
            }

            SelectedScript = null;
        }

        public ICommand ExportCommand { get; private set; }

        /// <summary>
        /// Serializes copies of the Script entries to filePath and skips other item types.
        /// ExportCommand passes a one-item list holding SelectedScript.
        /// </summary>
        public void ExportScripts(IEnumerable scripts, string filePath)
        {
            List<Script> scriptsToSerialize = new List<Script>();
            foreach (object vm in scripts)
            {
                if (vm is Script)
                {
                    // Create a copy of the script
                    scriptsToSerialize.Add(new Script(vm as Script));
                }
            }

            ScriptLogic.SerializeScriptsToLibrary(scriptsToSerialize, filePath);
        }

        void ScriptViewModel_Closed(object sender, ScriptWithScope e)
        {
            // When editing, the selected script is passed as the one to ignore in the duplicate check
            // and as the one to replace; a new script is checked against every script.
            ResolveDuplicateScript(e, newScript ? null : SelectedScript);
            
            // Once the result is resolved, the editor is marked clean and hidden.
            ScriptTracker.Instance.SetCurrentScriptIsDirty(false);
            this.ScriptViewModel.ScriptViewVisibility = Visibility.Hidden;
        }

        public ICommand ImportCommand { get; private set; }

        public ICommand NewScriptCommand { get; private set; }
        public ICommand EditScriptCommand { get; private set; }

        /// <summary>
        /// Opens the editor on a blank script and flags the result to be added.
        /// </summary>
        private void NewScript()
        {
            newScript = true;
            ScriptViewModel.Reset(null);
            ScriptViewModel.ScriptViewVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Opens the editor on SelectedScript and flags the result to replace it. Without a
        /// selection it does nothing.
        /// </summary>
        private void EditScript()
        {
            if (SelectedScript == null)
            {
                return;
            }
            newScript = false;
            ScriptViewModel.Reset(SelectedScript);
            ScriptViewModel.ScriptViewVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Repeats the duplicate check until it passes or the user cancels. Each confirmed dialog
        /// either renames the incoming script from the dialog's fields or deletes the existing
        /// duplicate, then resets duplicate and checks again. A cancelled dialog breaks out with
        /// duplicate still set, so the script is neither added nor replaced. Otherwise the script
        /// is added when newScript is set, or it replaces originalScript.
        /// </summary>
        void ResolveDuplicateScript(ScriptWithScope incomingScript, ScriptWithScope originalScript = null)
        {
            string reason = "";
            ScriptWithScope duplicate;

            // Check if the script already exists
            while (ScriptLogic.Exists(incomingScript, originalScript, Scripts, out duplicate, out reason))
            {
                var dialog = new ScriptImportExistingDialog(reason, incomingScript.FunctionName, incomingScript.DisplayName, incomingScript.Description);
                var result = dialog.ShowDialog();

                // continue displaying the dialog as long as we're renaming a script
                if (result != true)
                {
                    break;
                }

                if (dialog.ScriptUpdated)
                {
                    incomingScript.FunctionName = dialog.FunctionName;
                    incomingScript.DisplayName = dialog.DisplayName;
                }
                else
                {
                    DeleteScripts(new List<Script> { duplicate });
                }

                duplicate = null; // reset before next loop
            }

            if (duplicate == null)
            {
                if(newScript)
                {
                    AddScript(incomingScript);
                }
                else
                {
                    ReplaceScript(originalScript, incomingScript);
                }
            }
        }

        /// <summary>
        /// Adds each script from the library file that does not already exist, wrapped in a new
        /// ScriptWithScope. Clashing scripts are skipped without a prompt, and a null library adds
        /// nothing. Each added script triggers its own update action and tag refresh.
        /// </summary>
        public void ImportScripts(string filePath)
        {
            var scriptLibrary = ScriptLogic.DeserializeLibrary(filePath);

            if (scriptLibrary != null)
            {
                foreach (Script script in scriptLibrary.Scripts)
                {
                    string reason = "";
                    if (!ScriptLogic.Exists(script, null, Scripts,out reason))
                    {
                        AddScript(new ScriptWithScope(script));
                    }
                }
            }
        }

        /// <summary>
        /// Passes every item while no tag or the sentinel is chosen. Otherwise it passes only
        /// scripts whose Tags contain FilterTag.
        /// </summary>
        public bool TagFilter(object item)
        {
            var script = item as ScriptWithScope;

            if (string.IsNullOrEmpty(FilterTag) || FilterTag.Equals(FilterNone))
            {
                return true;
            }

            return script.Tags.Contains(FilterTag);
        }
    }
    
}
