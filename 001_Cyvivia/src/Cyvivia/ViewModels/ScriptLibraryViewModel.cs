/*
 * Backs a modal picker of installed scripts. It loads the installed script library once into a
 * private list sorted by DisplayName and mirrors that list into the bound AvailableScripts
 * collection. It can also narrow the collection with a case-insensitive search over name,
 * description and tags, and it hands the chosen scripts to the parent view model's view. Slow work
 * runs on the thread pool, while changes to AvailableScripts and Busy go through Dispatcher.
 * UpdateAvailableScripts must have filled the private list before a search or a cleared search
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cyvivia.Classes;
using Dorvoza.ScriptFramework;

namespace Cyvivia.ViewModels
{
    public class ScriptLibraryViewModel : ViewModelBase
    {
        // private data
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("velocity.console.ViewModel");

        // collections
        public ObservableCollection<Script> AvailableScripts { get; private set; } = new ObservableCollection<Script>();
        /// <summary>
        /// This is the full sorted list. AvailableScripts holds either all of it or a filtered
        /// subset, and every search starts from this list rather than from the collection.
        /// </summary>
        private List<Script> scripts;

        // parent view model
        private ScriptMainViewModel parentVm;

        // properties
        private bool _busy = false;

        #region Constructor
        public ScriptLibraryViewModel(ScriptMainViewModel parentVm)
        {

            this.parentVm = parentVm;
            // ConfirmSelection receives the command parameter as the selection, while Cancel
            // ignores its parameter.
            ConfirmSelectionCommand = new RelayCommand(ConfirmSelection);
            CancelCommand = new RelayCommand((p) => Cancel());

        }
        #endregion

        #region Methods
        // asynchronously update the internal cache of available scripts
        public async Task UpdateAvailableScripts()
        {
            // Once AvailableScripts holds any items, the load is skipped and the library is not
            // read again.
            if (AvailableScripts.Count > 0)
            {
                return;
            }

            // Busy is set through the dispatcher because it raises a UI-bound property change.
            // ConfigureAwait(false) lets the rest of the method continue on a pool thread.
            await Dispatcher.InvokeAsync(() => Busy = true).Task.ConfigureAwait(false);
            // Reading and sorting the library run on the thread pool so the dispatcher thread is
            // not blocked.
            var updateScriptsTask = Task.Run(() =>
            {
                var installedScriptLibrary = ScriptLogic.GetInstalledScriptLibrary();
                scripts = installedScriptLibrary.Scripts.OrderBy(x => x.DisplayName).ToList();
            });

            // The exception is swallowed here and the task's state is checked instead. A failed
            // load is then logged and Busy is cleared rather than the error propagating to the
            // caller.
            try
            {
                await updateScriptsTask.ConfigureAwait(false);
            }
            catch (Exception)
            {
                // the fault is handled below
            }
            if (updateScriptsTask.IsFaulted)
            {
                log.Error("Failed to get installed script library.", updateScriptsTask.Exception);
                await Dispatcher.InvokeAsync(() => Busy = false).Task.ConfigureAwait(false);
                return;
            }

            await Dispatcher.InvokeAsync(() =>
            {
                // try to update the view model's cache
                try
                {
                    // Items are added one at a time and only on the dispatcher thread, where the
                    // bound ObservableCollection is changed.
                    scripts.ForEach(x => AvailableScripts.Add(x));
                }
                catch (Exception ex)
                {
                    log.Error("Failed to update AvailableScripts.", ex);
                }
                finally
                {
                    // The finally block clears Busy even when adding an item throws.
                    Busy = false;
                }
            }).Task.ConfigureAwait(false);
        }

        // called on SearchText change, asynchronously filter AvailableScripts
        private string _searchText = string.Empty;
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                // Filtering starts here and continues asynchronously; the setter raises its change
                // notification without waiting for it.
                FilterAvailableScripts();
                OnPropertyChanged(nameof(SearchText));
            }
        }
        private async Task FilterAvailableScripts()
        {
            await Dispatcher.InvokeAsync(() => Busy = true).Task.ConfigureAwait(false);

            // if the search text is empty, restore the complete list of scripts
            if (string.IsNullOrEmpty(_searchText))
            {
                // An empty term restores the full list instead of filtering. For example, clearing
                // the box after typing "scan" shows every script again.
                await Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        AvailableScripts.Clear();
                        scripts.ForEach(x => AvailableScripts.Add(x));
                        Busy = false;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Failed to update AvailableScripts for empty search term.", ex);
                    }
                }).Task.ConfigureAwait(false);
                return;
            }

            // otherwise, do a text search and display the limited list
            List<Script> filteredList = null;
            // The filtered list is built on a pool thread into the captured local, which the
            // dispatcher callback below reads after the await.
            await Task.Run(() =>
            {
                // Both the term and each field are lowercased, and a match in DisplayName,
                // Description or CombinedTags keeps the script. For example, "Print" becomes
                // "print", which matches a script whose tags contain "printing".
                var lowerSearchTerm = _searchText.ToLower();
                filteredList = scripts.Where(x =>
                    x.DisplayName.ToLower().Contains(lowerSearchTerm) ||
                    x.Description.ToLower().Contains(lowerSearchTerm) ||
                    x.CombinedTags.ToLower().Contains(lowerSearchTerm)
                ).ToList();
            }).ConfigureAwait(false);

            await Dispatcher.InvokeAsync(() =>
            {
                try
                {
                    AvailableScripts.Clear();
                    filteredList.ForEach(x => AvailableScripts.Add(x));
                    Busy = false;
                }
                catch (Exception ex)
                {
                    log.Error("Failed to update AvailableScripts to filtered list.", ex);
                }
            }).Task.ConfigureAwait(false);
        }

        /// <summary>
        /// This is the bound busy flag; the async loading and filtering methods write it only
        /// through the dispatcher.
        /// </summary>
        public bool Busy
        {
            get => _busy;
            set
            {
                _busy = value;
                OnPropertyChanged(nameof(Busy));
            }
        }

        public ICommand ConfirmSelectionCommand { get; private set; }
        /// <summary>
        /// The scripts go to the parent view's ExtractScripts before the search is reset, and
        /// resetting SearchText to empty refills AvailableScripts with the full list.
        /// </summary>
        private void ConfirmSelection(object selection)
        {
            // The selection must arrive as an IList<object>; any other parameter is logged and the
            // command does nothing.
            if (!(selection is IList<object> selectionList))
            {
                log.Error("Unable to determine type of supplied selection.");
                return;
            }

            // convert the passed selection into a generic list of scripts
            List<Script> scripts = selectionList.Select(x => (Script)x).ToList();

            // extract the scripts
            parentVm.View.ExtractScripts(scripts);

            // clear local state and close the modal
            SearchText = string.Empty;
            ScriptLibraryViewVisibility = Visibility.Hidden;
        }

        public ICommand CancelCommand { get; private set; }
        private void Cancel()
        {
            // clear local state and close the modal
            SearchText = string.Empty;
            ScriptLibraryViewVisibility = Visibility.Hidden;
        }
        #endregion Methods

        #region inner view models
        /// <summary>
        /// This starts as an empty ScriptViewModel, so bindings to it have an object before another
        /// is assigned.
        /// </summary>
        private ScriptViewModel _scriptViewModel = new ScriptViewModel();
        public ScriptViewModel ScriptViewModel
        {
            get => _scriptViewModel;
            set
            {
                _scriptViewModel = value;
                OnPropertyChanged(nameof(ScriptViewModel));
            }
        }

        private Visibility _scriptDetailsViewVisibility = Visibility.Hidden;
        public Visibility ScriptDetailsViewVisibility
        {
            get => _scriptDetailsViewVisibility;
            set
            {
                _scriptDetailsViewVisibility = value;
                OnPropertyChanged(nameof(ScriptDetailsViewVisibility));
            }
        }

        /// <summary>
        /// The library modal starts hidden, and both Confirm and Cancel set it back to Hidden.
        /// </summary>
        private Visibility _scriptLibraryViewVisibility = Visibility.Hidden;
        public Visibility ScriptLibraryViewVisibility
        {
            get => _scriptLibraryViewVisibility;
            set
            {
                _scriptLibraryViewVisibility = value;
                OnPropertyChanged("ScriptLibraryViewVisibility");
            }
        }
        #endregion
    }
}
