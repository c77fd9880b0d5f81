/*
 * Builds the list of settings pages for the current project and tracks which page is shown. The
 * constructor fills SettingsItems according to the manifest type and selects the first page.
 * Setting CurrentPagerItem raises change notification and switches ProjectManager's current view
 * to match the page's type. ChangeItemCommand sends a page passed from the view through
 * ChangeItem, which adds the page if it is not yet listed and then selects it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cyvivia.Classes;

namespace Cyvivia.ViewModels
{
    public class ProjectSettingsViewModel : ViewModelBase
    {
        #region Fields
        private List<IPagerViewModel> _settingsItems;
        private IPagerViewModel _currentPagerItem;
        private ICommand _changeItemCommand;
        #endregion

        #region Constructor

        /// <summary>
        /// The order of pages for each manifest type decides which page opens first. The type must
        /// be Web, Oracle SIM or TE; with any other value the list stays empty and SettingsItems[0]
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public ProjectSettingsViewModel()
        {
            if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Web")
            {
                SettingsItems.Add(new ResourceViewModel());
                SettingsItems.Add(new DeploymentViewModel());
            }
            else if (ProjectManager.Instance.CurrentProject.Manifest.Type == "Oracle SIM")
            {
                SettingsItems.Add(new ThemeViewModel());
                SettingsItems.Add(new ResourceViewModel());
                SettingsItems.Add(new DeploymentViewModel());
            }
            else if (ProjectManager.Instance.CurrentProject.Manifest.Type == "TE")
            {
                SettingsItems.Add(new ThemeViewModel());
                SettingsItems.Add(new NativeThemeViewModel());
                SettingsItems.Add(new ResourceViewModel());
                SettingsItems.Add(new DeploymentViewModel());
            }

            CurrentPagerItem = SettingsItems[0];
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The list is created on first read, so the constructor can add to it directly; there is
        /// no setter.
        /// </summary>
        public List<IPagerViewModel> SettingsItems
        {
            get
            {
                if (_settingsItems == null)
                {
                    _settingsItems = new List<IPagerViewModel>();
                }
                return _settingsItems;
            }
        }

        public IPagerViewModel CurrentPagerItem
        {
            get
            {
                return _currentPagerItem;
            }
            set
            {
                // Assigning the page that is already selected does nothing: no notification and no
                // change of view.
                if (_currentPagerItem != value)
                {
                    _currentPagerItem = value;
                    this.OnPropertyChanged("CurrentPagerItem");
                    // Only these four page types move the current view; any other IPagerViewModel
                    // is selected but leaves the view as it was.
                    if (_currentPagerItem is ThemeViewModel)
                    {
                        ProjectManager.Instance.CurrentView = ViewType.ModernTheme;
                    }
                    else if (_currentPagerItem is NativeThemeViewModel)
                    {
                        ProjectManager.Instance.CurrentView = ViewType.NativeTheme;
                    }
                    else if (_currentPagerItem is ResourceViewModel)
                    {
                        ProjectManager.Instance.CurrentView = ViewType.Resources;
                    }
                    else if (_currentPagerItem is DeploymentViewModel)
                    {
                        ProjectManager.Instance.CurrentView = ViewType.DeploymentSettings;
                    }
                }
            }
        }

        public ICommand ChangeItemCommand
        {
            get
            {
                if (_changeItemCommand == null)
                {
                    // The command is enabled only for IPagerViewModel parameters, so the cast in
                    // the execute lambda matches what CanExecute allowed.
                    _changeItemCommand = new RelayCommand((p) => ChangeItem((IPagerViewModel)p), (p) => p is IPagerViewModel);
                }

                return _changeItemCommand;
            }
        }
        #endregion

        #region Private Methods
        private void ChangeItem(IPagerViewModel viewModel)
        {
            if (SettingsItems.Contains(viewModel) == false)
            {
                SettingsItems.Add(viewModel);
            }

            // Find with == compares references, so after the add above it returns viewModel
            // itself.
            CurrentPagerItem = SettingsItems.Find((vm) => vm == viewModel);
        }
        #endregion
    }
}
