using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using ConsoleClientComm_Shared;
using Cyvivia.Classes;
using Dorvoza.Screen;
using log4net;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Backs the screens list of the screen editor: the captured screens of ScreenService in their
    /// order, each with the name of the template it matches, the search box with its suggestions,
    /// adding capture files, removing duplicate screens, the selection (the selected screen is the
    /// one the editor shows) and the state of the rapid screen capture button.
    /// One instance lives as long as its view; ViewUnloaded drops its subscriptions.
    /// </summary>
    public class ScreensListViewModel : ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger("velocity.console.ScreensListViewModel");

        #region Nested types

        /// <summary>
        /// One row of the list. The same instance stands for the same captured screen across
        /// refreshes; Position and TemplateName follow the screen as it moves or is matched again.
        /// </summary>
        public class ScreenListInfo : NotifyPropertyChanged
        {
            private int _position;
            private IScreenData _screen;
            private string _templateName;
            private bool _syncingTags;

            public ScreenListInfo()
            {
                Tags.CollectionChanged += Tags_CollectionChanged;
            }

            public ScreenListInfo(IScreenData screen, int position, string templateName) : this()
            {
                Screen = screen;
                _position = position;
                _templateName = templateName;
            }

            /// <summary>
            /// Raised after the tags of this screen were edited through Tags.
            /// </summary>
            public event Action<ScreenListInfo> TagsEdited;

            /// <summary>
            /// 0-based index of the screen in ScreenService.ScreenData, which is also the
            /// ScreenIndex under which the search index stores it.
            /// </summary>
            public int Position
            {
                get { return _position; }
                set
                {
                    if (_position != value)
                    {
                        _position = value;
                        OnPropertyChanged();
                        OnPropertyChanged(nameof(Number));
                    }
                }
            }

            /// <summary>
            /// 1-based number shown to the user.
            /// </summary>
            public int Number => _position + 1;

            public IScreenData Screen
            {
                get { return _screen; }
                set
                {
                    if (!ReferenceEquals(_screen, value))
                    {
                        _screen = value;
                        SyncTagsFromScreen();
                        OnPropertyChanged();
                        OnPropertyChanged(nameof(Name));
                    }
                }
            }

            public string Name => _screen?.Name;

            /// <summary>
            /// Name of the template the screen matches; null when no template matches it (the
            /// editor then shows a predicted template).
            /// </summary>
            public string TemplateName
            {
                get { return _templateName; }
                set
                {
                    if (_templateName != value)
                    {
                        _templateName = value;
                        OnPropertyChanged();
                        OnPropertyChanged(nameof(HasTemplate));
                    }
                }
            }

            public bool HasTemplate => !string.IsNullOrEmpty(_templateName);

            /// <summary>
            /// The screen's tags as an editable list (ItemsSource of a TagsListBox). Edits are
            /// written through to the screen's own tag list.
            /// </summary>
            public ObservableCollection<string> Tags { get; } = new ObservableCollection<string>();

            /// <summary>
            /// Reloads Tags from the screen when they differ, for tags changed on the screen
            /// directly.
            /// </summary>
            public void SyncTagsFromScreen()
            {
                var screenTags = _screen?.Tags?.ToList() ?? new List<string>();
                if (screenTags.SequenceEqual(Tags))
                {
                    return;
                }
                _syncingTags = true;
                try
                {
                    Tags.Clear();
                    foreach (var tag in screenTags)
                    {
                        Tags.Add(tag);
                    }
                }
                finally
                {
                    _syncingTags = false;
                }
            }

            private void Tags_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (_syncingTags)
                {
                    return;
                }
                // Screens read from capture files keep their tags in a List<string>; a screen
                // whose tags cannot be written keeps them as they were.
                var screenTags = _screen?.Tags as ICollection<string>;
                if (screenTags != null && !screenTags.IsReadOnly)
                {
                    screenTags.Clear();
                    foreach (var tag in Tags)
                    {
                        screenTags.Add(tag);
                    }
                }
                TagsEdited?.Invoke(this);
            }

            public override string ToString()
            {
                return Number + (HasTemplate ? " " + TemplateName : string.Empty);
            }
        }

        /// <summary>
        /// The term the user is typing in the search box: its text as typed (e.g. "#fo") and the
        /// index in the search text where it starts. Empty has no text and position -1.
        /// </summary>
        public class PartialSearchTerm
        {
            public static readonly PartialSearchTerm Empty = new PartialSearchTerm(string.Empty, -1);

            public PartialSearchTerm(string searchTerm, int position)
            {
                SearchTerm = searchTerm ?? string.Empty;
                Position = position;
            }

            public int Position { get; }

            public string SearchTerm { get; }

            public bool IsEmpty => SearchTerm.Length == 0;

            public override string ToString()
            {
                return SearchTerm + "@" + Position;
            }
        }

        private sealed class ReferenceComparer<T> : IEqualityComparer<T> where T : class
        {
            public static readonly ReferenceComparer<T> Instance = new ReferenceComparer<T>();
            public bool Equals(T x, T y) => ReferenceEquals(x, y);
            public int GetHashCode(T obj) => RuntimeHelpers.GetHashCode(obj);
        }

        #endregion

        /// <summary>
        /// Capture files already handed to the list by the client app, so a file announced twice
        /// is added once, and the folder and time of the current rapid capture.
        /// </summary>
        private static readonly HashSet<string> _insertedCaptureFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static string _rapidCaptureFolder;
        private static DateTime _rapidCaptureStartUtc;

        /// <summary>
        /// Every screen of ScreenService in order; ScreenList shows all of them or the search hits.
        /// </summary>
        private readonly List<ScreenListInfo> _allScreens = new List<ScreenListInfo>();
        private readonly Dictionary<IScreenData, ScreenListInfo> _infoByScreen = new Dictionary<IScreenData, ScreenListInfo>(ReferenceComparer<IScreenData>.Instance);
        private readonly Dictionary<IScreenData, IScreenData> _duplicateOriginals = new Dictionary<IScreenData, IScreenData>(ReferenceComparer<IScreenData>.Instance);
        private readonly List<AutoCompleteItem> _autoCompleteSource = new List<AutoCompleteItem>();

        private ScreenListInfo _selectedItem;
        private bool _searching;
        private string _searchText = string.Empty;
        private PartialSearchTerm _currentSearchTerm = PartialSearchTerm.Empty;
        private bool _isSearchTextValid = true;
        private bool _areMultipleItemsSelected;
        private bool _canStartRapidScreenCaptureNow = true;
        private SearchCommand _lastSearch;
        private bool _indexIsStale = true;
        private bool _subscribed;
        private bool _selectingFromService;

        public ScreensListViewModel()
        {
            Subscribe();
            RefreshList(true);
        }

        #region Bindable state

        /// <summary>
        /// The rows shown: every screen, or while a search is active the screens it finds.
        /// </summary>
        public ObservableCollection<ScreenListInfo> ScreenList { get; } = new ObservableCollection<ScreenListInfo>();

        /// <summary>
        /// The suggestions for the term being typed (CurrentSearchTerm).
        /// </summary>
        public ObservableCollection<AutoCompleteItem> AutoCompleteList { get; } = new ObservableCollection<AutoCompleteItem>();

        /// <summary>
        /// The screen the editor shows. Setting it makes that screen the current one.
        /// </summary>
        public ScreenListInfo SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (ReferenceEquals(_selectedItem, value))
                {
                    return;
                }
                _selectedItem = value;
                OnPropertyChanged();
                if (value != null && !_selectingFromService)
                {
                    ShowScreen(value);
                }
            }
        }

        /// <summary>
        /// Number of captured screens, whatever the search shows.
        /// </summary>
        public int ScreenCount => _allScreens.Count;

        public bool HasScreens => _allScreens.Count > 0;

        /// <summary>
        /// Set by the view while the search box holds text.
        /// </summary>
        public bool Searching
        {
            get { return _searching; }
            set
            {
                if (_searching == value)
                {
                    return;
                }
                _searching = value;
                OnPropertyChanged();
                if (!value)
                {
                    IsSearchTextValid = true;
                }
                ApplyFilter(true);
                UpdateAutoCompleteList();
            }
        }

        /// <summary>
        /// The text of the search box, with the search symbols: #tag, @template, ^screen text,
        /// + required, - excluded, "quoted words".
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                value = value ?? string.Empty;
                if (_searchText == value)
                {
                    return;
                }
                _searchText = value;
                OnPropertyChanged();
                // The error mark of a finished term is cleared while the user types again.
                IsSearchTextValid = true;
                CurrentSearchTerm = FindPartialTerm(value);
                ApplyFilter(true);
            }
        }

        /// <summary>
        /// The term being typed, which the suggestions complete; Empty once the term is finished
        /// (the text ends with a space) or the suggestions were closed.
        /// </summary>
        public PartialSearchTerm CurrentSearchTerm
        {
            get { return _currentSearchTerm; }
            set
            {
                value = value ?? PartialSearchTerm.Empty;
                if (ReferenceEquals(_currentSearchTerm, value))
                {
                    return;
                }
                _currentSearchTerm = value;
                OnPropertyChanged();
                UpdateAutoCompleteList();
            }
        }

        /// <summary>
        /// True while nothing is known to suggest, so the suggestions must be gathered again
        /// (AutoFillAutoCompleteList). Emptied whenever tags or templates change.
        /// </summary>
        public bool IsAutoCompleteEmpty => _autoCompleteSource.Count == 0;

        /// <summary>
        /// True while there are suggestions for the term being typed.
        /// </summary>
        public bool IsAutoCompleteVisible => AutoCompleteList.Count > 0;

        /// <summary>
        /// True while the list shows search hits rather than every screen.
        /// </summary>
        public bool IsFiltered => _searching && !string.IsNullOrWhiteSpace(_searchText);

        /// <summary>
        /// False when the finished search text cannot be parsed (e.g. an unclosed quote or a
        /// symbol with no word after it); the list then keeps the last valid result.
        /// </summary>
        public bool IsSearchTextValid
        {
            get { return _isSearchTextValid; }
            private set
            {
                if (_isSearchTextValid != value)
                {
                    _isSearchTextValid = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool HasNoSearchResults => IsFiltered && ScreenList.Count == 0;

        public bool AreMultipleItemsSelected
        {
            get { return _areMultipleItemsSelected; }
            set
            {
                if (_areMultipleItemsSelected != value)
                {
                    _areMultipleItemsSelected = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(ShouldBlockDrag));
                }
            }
        }

        /// <summary>
        /// Screens are reordered by dragging only while the list shows every screen and a single
        /// one is selected: the drop target is an index in the full list.
        /// </summary>
        public bool ShouldBlockDrag => IsFiltered || _areMultipleItemsSelected;

        /// <summary>
        /// Whether the rapid screen capture button can start a capture; false while one runs.
        /// </summary>
        public bool CanStartRapidScreenCaptureNow
        {
            get { return _canStartRapidScreenCaptureNow; }
            set
            {
                if (_canStartRapidScreenCaptureNow != value)
                {
                    _canStartRapidScreenCaptureNow = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Subscriptions

        private void Subscribe()
        {
            if (_subscribed)
            {
                return;
            }
            _subscribed = true;
            ScreenService.TemplateMatchingChanged += ScreenService_TemplateMatchingChanged;
            ScreenService.ModernScreenContentUpdated += ScreenService_ModernScreenContentUpdated;
            ProjectManager.Instance.OnUpdateSearchText += ProjectManager_OnUpdateSearchText;
            ProjectManager.Instance.OnRefreshScreens += ProjectManager_OnRefreshScreens;
            ProjectManager.Instance.OnUnloadProject += ProjectManager_OnUnloadProject;
            HostShellMediator.FileInsertRequested += HostShellMediator_FileInsertRequested;
        }

        private void Unsubscribe()
        {
            if (!_subscribed)
            {
                return;
            }
            _subscribed = false;
            ScreenService.TemplateMatchingChanged -= ScreenService_TemplateMatchingChanged;
            ScreenService.ModernScreenContentUpdated -= ScreenService_ModernScreenContentUpdated;
            ProjectManager.Instance.OnUpdateSearchText -= ProjectManager_OnUpdateSearchText;
            ProjectManager.Instance.OnRefreshScreens -= ProjectManager_OnRefreshScreens;
            ProjectManager.Instance.OnUnloadProject -= ProjectManager_OnUnloadProject;
            HostShellMediator.FileInsertRequested -= HostShellMediator_FileInsertRequested;
        }

        /// <summary>
        /// The view builds a new list each time the screen editor is shown, so an unloaded list
        /// stops listening: it would otherwise keep reacting to a project it no longer shows.
        /// </summary>
        public void ViewUnloaded()
        {
            Unsubscribe();
        }

        /// <summary>
        /// Screens were added, deleted or matched again. reapplyFilter runs the search again;
        /// without it the list keeps showing the same screens.
        /// </summary>
        private void ScreenService_TemplateMatchingChanged(object sender, bool reapplyFilter)
        {
            RunOnUiThread(() =>
            {
                InvalidateAutoComplete();
                RefreshList(reapplyFilter);
            });
        }

        /// <summary>
        /// Raised whenever the editor shows another screen; the selection follows it.
        /// </summary>
        private void ScreenService_ModernScreenContentUpdated(object sender, Dorvoza.ComponentModel.ScreenTemplate template)
        {
            RunOnUiThread(() => SelectCurrentScreen(false));
        }

        private void ProjectManager_OnRefreshScreens()
        {
            RunOnUiThread(() => RefreshList(true));
        }

        private void ProjectManager_OnUnloadProject()
        {
            RunOnUiThread(() =>
            {
                _lastSearch = null;
                _duplicateOriginals.Clear();
                InvalidateAutoComplete();
                RefreshList(true);
            });
        }

        /// <summary>
        /// Another part of the editor asks for a search, e.g. "@Template" for the screens that
        /// share the current template. A name after # or @ is quoted and escaped as a chosen
        /// suggestion would be, and ends with a space so no suggestion opens.
        /// </summary>
        private void ProjectManager_OnUpdateSearchText(string text)
        {
            RunOnUiThread(() =>
            {
                text = text ?? string.Empty;
                if (text.Length > 1 && (text[0] == '@' || text[0] == '#'))
                {
                    var query = new StringBuilder();
                    SearchCommand.FormatAutoCompleteSelection(-1, query, text.Substring(1), text[0] == '#');
                    text = query.ToString();
                }
                _searching = text.Length > 0;
                OnPropertyChanged(nameof(Searching));
                if (_searchText == text)
                {
                    ApplyFilter(true);
                }
                else
                {
                    SearchText = text;
                }
                CurrentSearchTerm = PartialSearchTerm.Empty;
            });
        }

        private void RunOnUiThread(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.InvokeAsync(action);
            }
        }

        #endregion

        #region List

        /// <summary>
        /// Rebuilds the rows from ScreenService: order, template names and tags. With
        /// reapplyFilter an active search is run again; otherwise the rows shown stay the same
        /// screens. The selection follows the editor's current screen.
        /// </summary>
        public void RefreshList(bool reapplyFilter)
        {
            var service = ScreenService.Service;
            var screens = service.ScreenData;
            var shownBefore = new HashSet<ScreenListInfo>(ScreenList);
            var present = new HashSet<IScreenData>(ReferenceComparer<IScreenData>.Instance);

            _allScreens.Clear();
            for (int i = 0; i < screens.Count; i++)
            {
                var screen = screens[i];
                if (screen == null || !present.Add(screen))
                {
                    continue;
                }
                ScreenListInfo info;
                if (!_infoByScreen.TryGetValue(screen, out info))
                {
                    info = new ScreenListInfo(screen, i, null);
                    info.TagsEdited += Info_TagsEdited;
                    _infoByScreen[screen] = info;
                }
                else
                {
                    info.SyncTagsFromScreen();
                }
                info.Position = i;
                info.TemplateName = TemplateNameOf(service, i);
                _allScreens.Add(info);
            }

            foreach (var gone in _infoByScreen.Keys.Where(s => !present.Contains(s)).ToList())
            {
                _infoByScreen[gone].TagsEdited -= Info_TagsEdited;
                _infoByScreen.Remove(gone);
            }

            // Positions and template names changed, so the index is built again before the next
            // search.
            _indexIsStale = true;

            if (IsFiltered && !reapplyFilter && _lastSearch != null)
            {
                SyncScreenList(_allScreens.Where(shownBefore.Contains).ToList());
                SelectCurrentScreen(false);
                RaiseListStateChanged();
            }
            else
            {
                ApplyFilter(false);
            }
            OnPropertyChanged(nameof(ScreenCount));
            OnPropertyChanged(nameof(HasScreens));
        }

        private static string TemplateNameOf(ScreenService service, int position)
        {
            try
            {
                return service.GetTemplateMatchForScreen(position)?.Name;
            }
            catch (ArgumentOutOfRangeException)
            {
                // The match tracker is told about screens after they are added; between the two
                // a screen has no template yet.
                return null;
            }
        }

        /// <summary>
        /// Shows every screen, or the hits of the search text while searching. A search text that
        /// does not parse keeps the hits of the last one that did.
        /// </summary>
        private void ApplyFilter(bool selectFirstHit)
        {
            List<ScreenListInfo> rows;
            if (!IsFiltered)
            {
                _lastSearch = null;
                rows = _allScreens;
            }
            else
            {
                RunSearch();
                rows = _lastSearch == null ? _allScreens : _allScreens.Where(_lastSearch.Matches).ToList();
            }
            SyncScreenList(rows);
            SelectCurrentScreen(selectFirstHit && IsFiltered);
            RaiseListStateChanged();
        }

        /// <summary>
        /// Runs the search text through the index. Returns false, leaving the last result, when
        /// the text does not parse.
        /// </summary>
        private bool RunSearch()
        {
            var text = _searchText.Trim();
            if (text.Length == 0)
            {
                _lastSearch = null;
                return true;
            }
            try
            {
                var query = SearchCommand.ReplaceSymbols(text);
                if (!SearchCommand.ValidTerm(query))
                {
                    return false;
                }
                // While the last word is still being typed it is searched as a prefix, so the
                // hits narrow down with each letter ("#inv" finds the tag "invoice").
                if (!char.IsWhiteSpace(_searchText[_searchText.Length - 1]) && char.IsLetterOrDigit(query[query.Length - 1]))
                {
                    var prefixQuery = query + "*";
                    if (SearchCommand.ValidTerm(prefixQuery))
                    {
                        query = prefixQuery;
                    }
                }
                EnsureIndex();
                _lastSearch = SearchCommand.ParseCommand(text, query);
                return true;
            }
            catch (Exception ex)
            {
                log.Warn("Search failed for: " + text, ex);
                return false;
            }
        }

        private void EnsureIndex()
        {
            if (!_indexIsStale)
            {
                return;
            }
            ScreenService.Service.IndexScreens(_allScreens);
            _indexIsStale = false;
        }

        /// <summary>
        /// Brings ScreenList to the given rows by removing, moving and inserting, so rows that stay
        /// keep their container and selection.
        /// </summary>
        private void SyncScreenList(IList<ScreenListInfo> rows)
        {
            var wanted = new HashSet<ScreenListInfo>(rows);
            for (int i = ScreenList.Count - 1; i >= 0; i--)
            {
                if (!wanted.Contains(ScreenList[i]))
                {
                    ScreenList.RemoveAt(i);
                }
            }
            for (int i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                if (i < ScreenList.Count && ReferenceEquals(ScreenList[i], row))
                {
                    continue;
                }
                int at = -1;
                for (int j = i + 1; j < ScreenList.Count; j++)
                {
                    if (ReferenceEquals(ScreenList[j], row))
                    {
                        at = j;
                        break;
                    }
                }
                if (at >= 0)
                {
                    ScreenList.Move(at, i);
                }
                else
                {
                    ScreenList.Insert(i, row);
                }
            }
            while (ScreenList.Count > rows.Count)
            {
                ScreenList.RemoveAt(ScreenList.Count - 1);
            }
        }

        /// <summary>
        /// Selects the row of the editor's current screen. When that screen is not shown and
        /// showFirstHit is set (a new search result), the first row shown becomes the current
        /// screen instead.
        /// </summary>
        private void SelectCurrentScreen(bool showFirstHit)
        {
            var current = ScreenService.Service.CurrentScreenData;
            ScreenListInfo row = null;
            if (current != null && _infoByScreen.TryGetValue(current, out row) && !ScreenList.Contains(row))
            {
                row = null;
            }
            if (row == null && showFirstHit && ScreenList.Count > 0)
            {
                SelectedItem = ScreenList[0];
                return;
            }
            if (ReferenceEquals(_selectedItem, row))
            {
                // Raising it again would make a ListView that allows several selected rows drop
                // all but this one.
                return;
            }
            _selectingFromService = true;
            try
            {
                _selectedItem = row;
                OnPropertyChanged(nameof(SelectedItem));
            }
            finally
            {
                _selectingFromService = false;
            }
        }

        /// <summary>
        /// Makes the row's screen the editor's current screen. Matching is always redone: after a
        /// move the row's position may hold a different screen than the editor last matched.
        /// </summary>
        private void ShowScreen(ScreenListInfo row)
        {
            var service = ScreenService.Service;
            if (ProjectManager.Instance.CurrentProject == null || row.Position < 0 || row.Position >= service.ScreenCount)
            {
                return;
            }
            try
            {
                service.SetCurrentScreen(row.Position, true);
            }
            catch (Exception ex)
            {
                log.Error("Could not show screen " + row.Number, ex);
            }
        }

        private void RaiseListStateChanged()
        {
            OnPropertyChanged(nameof(IsFiltered));
            OnPropertyChanged(nameof(HasNoSearchResults));
            OnPropertyChanged(nameof(ShouldBlockDrag));
        }

        /// <summary>
        /// Tags typed into a row go to the screen, so the project needs saving, the index and the
        /// suggestions are out of date, and an active search is run again.
        /// </summary>
        private void Info_TagsEdited(ScreenListInfo info)
        {
            if (ProjectManager.Instance.CurrentProject != null)
            {
                ProjectManager.Instance.ProjectChanged = true;
            }
            _indexIsStale = true;
            InvalidateAutoComplete();
        }

        #endregion

        #region Search suggestions

        private static PartialSearchTerm FindPartialTerm(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return PartialSearchTerm.Empty;
            }
            try
            {
                return SearchCommand.FindAutoCompleteSearchCommand(text) ?? PartialSearchTerm.Empty;
            }
            catch (Exception)
            {
                return PartialSearchTerm.Empty;
            }
        }

        /// <summary>
        /// Gathers the suggestions: every tag of the screens and every template name, tags first,
        /// each in alphabetical order.
        /// </summary>
        public void AutoFillAutoCompleteList()
        {
            _autoCompleteSource.Clear();

            var tags = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var info in _allScreens)
            {
                var screenTags = info.Screen?.Tags;
                if (screenTags == null)
                {
                    continue;
                }
                foreach (var tag in screenTags)
                {
                    if (!string.IsNullOrWhiteSpace(tag))
                    {
                        tags.Add(tag);
                    }
                }
            }
            _autoCompleteSource.AddRange(tags.Select(tag => new AutoCompleteItem(tag, true)));

            string[] templateNames;
            try
            {
                templateNames = ScreenService.Service.TemplateNames;
            }
            catch (Exception)
            {
                templateNames = new string[0];
            }
            var templates = new SortedSet<string>(templateNames.Where(name => !string.IsNullOrWhiteSpace(name)), StringComparer.OrdinalIgnoreCase);
            _autoCompleteSource.AddRange(templates.Select(name => new AutoCompleteItem(name, false)));

            OnPropertyChanged(nameof(IsAutoCompleteEmpty));
            UpdateAutoCompleteList();
        }

        private void InvalidateAutoComplete()
        {
            if (_autoCompleteSource.Count == 0)
            {
                return;
            }
            _autoCompleteSource.Clear();
            OnPropertyChanged(nameof(IsAutoCompleteEmpty));
        }

        /// <summary>
        /// Suggestions that start with the term being typed. "#..." offers tags, "@..." templates,
        /// a plain word both, "^..." (screen text) nothing; a leading + or - and quotes are
        /// ignored.
        /// </summary>
        private void UpdateAutoCompleteList()
        {
            var wasVisible = IsAutoCompleteVisible;
            var suggestions = new List<AutoCompleteItem>();
            var term = _currentSearchTerm.SearchTerm;
            if (_searching && term.Length > 0)
            {
                var word = term.TrimStart('+', '-');
                bool tags = true, templates = true;
                if (word.StartsWith("#"))
                {
                    templates = false;
                    word = word.Substring(1);
                }
                else if (word.StartsWith("@"))
                {
                    tags = false;
                    word = word.Substring(1);
                }
                else if (word.StartsWith("^"))
                {
                    tags = templates = false;
                }
                word = word.Replace("\\", string.Empty).Trim('"');
                if (tags || templates)
                {
                    suggestions.AddRange(_autoCompleteSource.Where(item =>
                        (item.IsTag ? tags : templates) &&
                        item.Name.StartsWith(word, StringComparison.OrdinalIgnoreCase)));
                }
            }

            if (!suggestions.SequenceEqual(AutoCompleteList))
            {
                AutoCompleteList.Clear();
                foreach (var item in suggestions)
                {
                    AutoCompleteList.Add(item);
                }
            }
            if (wasVisible != IsAutoCompleteVisible)
            {
                OnPropertyChanged(nameof(IsAutoCompleteVisible));
            }
        }

        /// <summary>
        /// Called once the search box has been left for a while with a term still unfinished: the
        /// whole text is checked and, when it parses, searched once more so the list matches what
        /// the box shows. A text that does not parse is marked (IsSearchTextValid) and the list
        /// keeps the last valid result.
        /// </summary>
        public void ValidateUnfinishedTerm()
        {
            var text = _searchText.Trim();
            if (text.Length == 0)
            {
                IsSearchTextValid = true;
                return;
            }
            bool valid;
            try
            {
                valid = SearchCommand.ValidTerm(SearchCommand.ReplaceSymbols(text));
            }
            catch (Exception)
            {
                valid = false;
            }
            // A search symbol with no word after it ("#", "foo @") parses as nothing useful.
            var last = text[text.Length - 1];
            if (last == '#' || last == '@' || last == '^' || last == '+' || last == '-')
            {
                valid = false;
            }
            IsSearchTextValid = valid;
            if (valid)
            {
                ApplyFilter(false);
            }
        }

        #endregion

        #region Adding and removing screens

        /// <summary>
        /// Adds the screens of the given capture files (.wltsc) after the existing ones and shows
        /// the first screen added. Files that do not exist or do not read are skipped. Returns the
        /// number of screens added.
        /// </summary>
        public int AddScreensFromFile(string[] files)
        {
            if (files == null || ProjectManager.Instance.CurrentProject == null)
            {
                return 0;
            }
            var existing = files.Where(file => !string.IsNullOrEmpty(file) && File.Exists(file)).ToArray();
            if (existing.Length == 0)
            {
                return 0;
            }

            var service = ScreenService.Service;
            int before = service.ScreenCount;
            using (new WaitCursor())
            {
                // Raises TemplateMatchingChanged, which refreshes the list.
                service.AddFiles(existing);
            }
            int added = service.ScreenCount - before;
            if (added <= 0)
            {
                log.Warn("No screens were read from: " + string.Join(", ", existing));
                return 0;
            }

            if (!_infoByScreen.ContainsKey(service.ScreenData[before]))
            {
                // Not subscribed (the view was unloaded), so the list was not refreshed yet.
                RefreshList(true);
            }
            ScreenListInfo first;
            if (_infoByScreen.TryGetValue(service.ScreenData[before], out first) && ScreenList.Contains(first))
            {
                SelectedItem = first;
            }
            return added;
        }

        /// <summary>
        /// The screens that repeat an earlier screen: same size, cursor position, characters and
        /// attributes. The first of each group is not in the list. Tags are not compared.
        /// </summary>
        public List<IScreenData> GetDuplicateScreens()
        {
            _duplicateOriginals.Clear();
            var duplicates = new List<IScreenData>();
            var firstByContent = new Dictionary<string, IScreenData>();
            foreach (var screen in ScreenService.Service.ScreenData)
            {
                if (screen == null)
                {
                    continue;
                }
                var content = ContentKey(screen);
                IScreenData original;
                if (firstByContent.TryGetValue(content, out original))
                {
                    duplicates.Add(screen);
                    _duplicateOriginals[screen] = original;
                }
                else
                {
                    firstByContent[content] = screen;
                }
            }
            return duplicates;
        }

        private static string ContentKey(IScreenData screen)
        {
            var key = new StringBuilder(screen.ScreenRows * screen.ScreenColumns * 3 + 32);
            key.Append(screen.ScreenRows).Append('x').Append(screen.ScreenColumns)
               .Append('@').Append(screen.CursorRow).Append(',').Append(screen.CursorColumn).Append('|');
            for (int row = 0; row < screen.ScreenRows; row++)
            {
                for (int col = 0; col < screen.ScreenColumns; col++)
                {
                    int chars = screen.ScriptCharsAt(row, col);
                    for (int index = 0; index < chars; index++)
                    {
                        key.Append(screen.CharAt(row, col, index));
                    }
                    key.Append('\u0001').Append(screen.AttributeAt(row, col).Attribute.ToString("x")).Append('\u0002');
                }
            }
            return key.ToString();
        }

        /// <summary>
        /// Deletes the given screens (from GetDuplicateScreens). The tags of each deleted duplicate
        /// are added to the screen it repeats, so no tag is lost.
        /// </summary>
        public void RemoveDuplicateScreens(List<IScreenData> duplicates)
        {
            if (duplicates == null || duplicates.Count == 0)
            {
                return;
            }
            var service = ScreenService.Service;
            var loaded = new HashSet<IScreenData>(service.ScreenData, ReferenceComparer<IScreenData>.Instance);
            var toDelete = duplicates.Where(loaded.Contains).Distinct(ReferenceComparer<IScreenData>.Instance).ToList();
            if (toDelete.Count == 0)
            {
                return;
            }
            var deleted = new HashSet<IScreenData>(toDelete, ReferenceComparer<IScreenData>.Instance);

            foreach (var duplicate in toDelete)
            {
                IScreenData original;
                if (_duplicateOriginals.TryGetValue(duplicate, out original) && loaded.Contains(original) && !deleted.Contains(original))
                {
                    MergeTags(duplicate, original);
                }
            }
            _duplicateOriginals.Clear();

            using (new WaitCursor())
            {
                // Raises TemplateMatchingChanged, which refreshes the list.
                service.DeleteScreens(toDelete);
            }
            InvalidateAutoComplete();
            if (toDelete.Any(_infoByScreen.ContainsKey))
            {
                RefreshList(true);
            }
        }

        private static void MergeTags(IScreenData from, IScreenData into)
        {
            var targetTags = into.Tags as ICollection<string>;
            if (targetTags == null || targetTags.IsReadOnly || from.Tags == null)
            {
                return;
            }
            foreach (var tag in from.Tags.ToList())
            {
                if (!targetTags.Contains(tag))
                {
                    targetTags.Add(tag);
                }
            }
        }

        /// <summary>
        /// The client app announces each capture file of a rapid screen capture: the first by its
        /// path, the later ones as VelocityPanel.RapidScreenCaptureVelocityConsoleFilesIdentifier,
        /// meaning the capture files it has written since into the same folder.
        /// </summary>
        private void HostShellMediator_FileInsertRequested(string path)
        {
            RunOnUiThread(() =>
            {
                if (!_subscribed || string.IsNullOrEmpty(path))
                {
                    return;
                }
                string[] files;
                if (path == VelocityPanel.RapidScreenCaptureVelocityConsoleFilesIdentifier)
                {
                    files = PendingRapidCaptureFiles();
                }
                else
                {
                    files = new[] { path };
                    _rapidCaptureFolder = Path.GetDirectoryName(path);
                    _rapidCaptureStartUtc = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.UtcNow;
                }
                files = files.Where(file => !_insertedCaptureFiles.Contains(file)).ToArray();
                if (files.Length == 0)
                {
                    return;
                }
                foreach (var file in files)
                {
                    _insertedCaptureFiles.Add(file);
                }
                AddScreensFromFile(files);
            });
        }

        private static string[] PendingRapidCaptureFiles()
        {
            if (string.IsNullOrEmpty(_rapidCaptureFolder) || !Directory.Exists(_rapidCaptureFolder))
            {
                return new string[0];
            }
            return Directory.GetFiles(_rapidCaptureFolder, "*.wltsc")
                .Where(file => File.GetLastWriteTimeUtc(file) >= _rapidCaptureStartUtc)
                .OrderBy(File.GetLastWriteTimeUtc)
                .ToArray();
        }

        #endregion
    }
}
