/*
 * Loads every project from ProjectManager, wraps each in a ProjectItemViewModel and shows them as
 * headed groups in one of four orders. InitialProjectList fills the flat AllProjectList and clears
 * four cached grouped lists. SortProjectList builds the requested grouping on first use, keeps it,
 * and points ProjectListViewModel at it. Item events come back here. A delete asks
 * ConfirmDeleteProject, then removes the item from every built grouping and the flat list before
 * deleting the project. A clone forwards the name to CloneEvent, and a refresh reloads everything
 * in ProjectManager's sort mode and raises OnRefreshHostList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cyvivia.Classes;
using Cyvivia.Models;
using Cyvivia.Util;
using Cyvivia.ViewModels;
using AppResources.Properties;

namespace Cyvivia.Classes
{
    public class ProjectsListControlViewModel: ViewModelBase
    {
        /// <summary>
        /// SortProjectList compares these with an exact, case-sensitive Equals. They are the names
        /// of ProjectManager.CurrentSortMode, because the first load passes the stored mode's ToString.
        /// </summary>
        public static readonly string ORDER_BY_NAME = "Name";
        public static readonly string ORDER_BY_COMPANY = "Customer";
        public static readonly string ORDER_BY_DATE = "Date";
        public static readonly string ORDER_BY_TYPE = "ProjectType";

        /// <summary>
        /// Public delegate field set by the host; called with the project's name when an item's
        /// clone command runs.
        /// </summary>
        public CloneProjectEventHandler CloneEvent;

        /// <summary>
        /// Flat list of every loaded item. Each cached grouping holds these same instances, which
        /// is what lets deletion find them by reference.
        /// </summary>
        private ObservableCollection<ProjectItemViewModel> _allProjectList;

        /// <summary>
        /// The grouping currently shown; it is one of the four cached lists, not a copy.
        /// </summary>
        private ObservableCollection<ProjectItemsViewModel> _projectListViewModel;
        private ObservableCollection<ProjectItemsViewModel> _projectListViewModelOrderByName;
        private ObservableCollection<ProjectItemsViewModel> _projectListViewModelOrderByCompany;
        private ObservableCollection<ProjectItemsViewModel> _projectListViewModelOrderByDate;
        private ObservableCollection<ProjectItemsViewModel> _projectListViewModelOrderByType;
        /// <summary>
        /// Asked before every delete and invoked without a null check, so it must be set before a
        /// delete command runs.
        /// </summary>
        public Func<bool> ConfirmDeleteProject;

        public ObservableCollection<ProjectItemViewModel> AllProjectList
        {
            get
            {
                return _allProjectList;
            }
            set
            {
                _allProjectList = value;
                OnPropertyChanged("AllProjectList");
            }
        }

        public ObservableCollection<ProjectItemsViewModel> ProjectListViewModel
        {
            get
            {
                return _projectListViewModel;
            }
            set
            {
                _projectListViewModel = value;
                OnPropertyChanged("ProjectListViewModel");
            }
        }

        public ObservableCollection<ProjectItemsViewModel> ProjectListViewModelOrderByName
        {
            get
            {
                return _projectListViewModelOrderByName;
            }
            set
            {
                _projectListViewModelOrderByName = value;
                OnPropertyChanged("ProjectListViewModelOrderByName");
            }
        }

        public ObservableCollection<ProjectItemsViewModel> ProjectListViewModelOrderByCompany
        {
            get
            {
                return _projectListViewModelOrderByCompany;
            }
            set
            {
                _projectListViewModelOrderByCompany = value;
                OnPropertyChanged("ProjectListViewModelOrderByCompany");
            }
        }

        public ObservableCollection<ProjectItemsViewModel> ProjectListViewModelOrderByDate
        {
            get
            {
                return _projectListViewModelOrderByDate;
            }
            set
            {
                _projectListViewModelOrderByDate = value;
                OnPropertyChanged("ProjectListViewModelOrderByDate");
            }
        }

        public ObservableCollection<ProjectItemsViewModel> ProjectListViewModelOrderByType
        {
            get
            {
                return _projectListViewModelOrderByType;
            }
            set
            {
                _projectListViewModelOrderByType = value;
                OnPropertyChanged("ProjectListViewModelOrderByType");
            }
        }

        /// <summary>
        /// Throws if read before the first load, since AllProjectList is still null then.
        /// </summary>
        public bool ContainsProject
        {
            get
            {
                return AllProjectList.Any();
            }
        }

        public event EventHandler OnRefreshHostList;

        /// <summary>
        /// Fields are written directly, so no property change is raised here; bindings only hear
        /// about ProjectListViewModel once SortProjectList runs. Clearing the caches forces each
        /// ordering to be rebuilt from the fresh list.
        /// </summary>
        public async Task InitialProjectList()
        {
            _projectListViewModel = null;
            _projectListViewModelOrderByName = null;
            _projectListViewModelOrderByCompany = null;
            _projectListViewModelOrderByDate = null;
            _projectListViewModelOrderByType = null;
            _allProjectList = Convert(await ProjectManager.Instance.GetAllProjects());
        }

        /// <summary>
        /// Defaults to grouping by first letter.
        /// </summary>
        public async Task LoadProjectList()
        {
            await InitialProjectList();
            SortProjectList(ORDER_BY_NAME);
        }

        public async Task LoadProjectList(string orderBy)
        {
            await InitialProjectList();
            SortProjectList(orderBy);
        }

        private ObservableCollection<ProjectItemViewModel> Convert(IEnumerable<Project> projectList)
        {
            ObservableCollection<ProjectItemViewModel> allProjects = new ObservableCollection<ProjectItemViewModel>();

            foreach (Project project in projectList)
            {
                var projectItemVM= GetProjectItemViewModel(project);
                allProjects.Add(projectItemVM);
            }

            return allProjects;
        }

        /// <summary>
        /// Handlers are attached before the null check, so a null or unnamed project still yields
        /// an item, with its events wired and every display field left unset.
        /// </summary>
        private ProjectItemViewModel GetProjectItemViewModel(Project project)
        {
            ProjectItemViewModel projectItemVM = new ProjectItemViewModel();

            projectItemVM.DeleteHandler += (s, p) => DeleteProject((ProjectItemViewModel)s);
            // Captures the Project, not the item, so the name sent is the one loaded from
            // ProjectManager.
            projectItemVM.CloneHandler += (s, p) => CloneEvent?.Invoke(project.Name);
            // An async lambda on an EventHandler, so the item's Edit or Clone returns before the
            // reload finishes. It reloads with the sort mode's ToString, which must equal one of
            // the ORDER_BY constants, then notifies the host with a null sender and arguments.
            projectItemVM.RefreshHostListHandler += async (s, p) =>
            {
                await LoadProjectList(ProjectManager.Instance.ProjectSortingMode.ToString());
                OnRefreshHostList?.Invoke(null, null);
            };

            projectItemVM.ShowErrorHandler += (string text, string title, MessageBoxButton button, MessageBoxImage image) =>
            {
                MessageBox.Show(text, title, button, image);
            };

            if (project != null && !string.IsNullOrEmpty(project.Name))
            {
                // The upper-cased first character, e.g. "delta" gives "D"; it becomes the group
                // heading when ordering by name.
                projectItemVM.FirstCharacter = string.IsNullOrEmpty(project.Name) ? string.Empty : project.Name.Substring(0, 1).ToUpper();
                projectItemVM.Name = project.Name;
                projectItemVM.Company = project.Company;
                projectItemVM.ProjectType = project.Manifest.Type;
                // The long form feeds date ordering; the short forms are display text.
                projectItemVM.ResentSaveDate = ConvertDateTimeToStringLong(project.LastSaveDate);
                projectItemVM.LastSaveDateString = ConvertDateTimeToStringShort(project.LastSaveDate);
                projectItemVM.LastDeploymentDateString = ConvertDateTimeToStringShort(project.LastDeploymentDate);
                // Missing counts become 0, and a missing voice flag becomes the localized No.
                projectItemVM.KeyboardsCount = project.KeyboardsCount.GetValueOrDefault(0);
                projectItemVM.ScreensCount = project.ScreensCount.GetValueOrDefault(0);
                projectItemVM.VoiceEnabled = project.VoiceEnabled.GetValueOrDefault(false) ? AppResources.Properties.Resources.Yes : AppResources.Properties.Resources.No;
                projectItemVM.TemplatesCount = project.TemplatesCount.GetValueOrDefault(0);
                projectItemVM.ScriptsCount = project.ScriptsCount.GetValueOrDefault(0);
            }

            return projectItemVM;
        }

        /// <summary>
        /// The default DateTime, which marks a date never set, gives an empty string instead of a
        /// date.
        /// </summary>
        public string ConvertDateTimeToStringShort(DateTime dt)
        {
            string str = string.Empty;
            if (dt != default(DateTime))
            {
                str = dt.ToShortDateString();
            }
            return str;
        }

        /// <summary>
        /// There is no default check here, so an unset date still produces text; date grouping
        /// depends on this text parsing back.
        /// </summary>
        public string ConvertDateTimeToStringLong(DateTime dt)
        {
            return dt.ToLongDateString();
        }

        /// <summary>
        /// Matches orderBy exactly and case-sensitively. A value that matches no constant leaves
        /// ProjectListViewModel as it was, which right after InitialProjectList is null, yet the
        /// change is still raised. A null orderBy throws.
        /// </summary>
        public void SortProjectList(string orderBy)
        {
            if (orderBy.Equals(ORDER_BY_NAME))
            {
                if (_projectListViewModelOrderByName == null)
                {
                    _projectListViewModelOrderByName = GetProjectsOrderByName(_allProjectList);
                }

                _projectListViewModel = _projectListViewModelOrderByName;
            }
            else if (orderBy.Equals(ORDER_BY_COMPANY))
            {
                if (_projectListViewModelOrderByCompany == null)
                {
                    _projectListViewModelOrderByCompany = GetProjectsOrderByCompany(_allProjectList);
                }

                _projectListViewModel = _projectListViewModelOrderByCompany;
            }
            else if (orderBy.Equals(ORDER_BY_DATE))
            {
                if (_projectListViewModelOrderByDate == null)
                {
                    _projectListViewModelOrderByDate = GetProjectsOrderByDate(_allProjectList);
                }

                _projectListViewModel = _projectListViewModelOrderByDate;
            }
            else if (orderBy.Equals(ORDER_BY_TYPE))
            {
                if (_projectListViewModelOrderByType == null)
                {
                    _projectListViewModelOrderByType = GetProjectsOrderByType(_allProjectList);
                }

                _projectListViewModel = _projectListViewModelOrderByType;
            }

            OnPropertyChanged("ProjectListViewModel");
        }

        private ObservableCollection<ProjectItemsViewModel> GetProjectsOrderByName(ObservableCollection<ProjectItemViewModel> projectList)
        {
            ObservableCollection<ProjectItemsViewModel> projectsViewModelList = new ObservableCollection<ProjectItemsViewModel>();
            if (projectList != null && projectList.Count > 0)
            {
                // GroupBy keeps keys in first-appearance order, so sorting first yields groups in
                // key order, and OrderBy's stability keeps the loaded order inside each group.
                // Example: loaded "beta", "Apple", "bravo" gives group A [Apple] then group B
                // [beta, bravo].
                foreach (IGrouping<string, ProjectItemViewModel> group in projectList.OrderBy(p => p.FirstCharacter).GroupBy(p => p.FirstCharacter))
                {
                    ProjectItemsViewModel projectItemsViewModel = new ProjectItemsViewModel();
                    projectItemsViewModel.ProjectViewModelList = new ObservableCollection<ProjectItemViewModel>();
                    projectItemsViewModel.Index = group.Key;

                    foreach (var projectVM in group)
                    {
                        projectItemsViewModel.ProjectViewModelList.Add(projectVM);
                    }

                    projectsViewModelList.Add(projectItemsViewModel);
                }
            }

            return projectsViewModelList;
        }

        private ObservableCollection<ProjectItemsViewModel> GetProjectsOrderByCompany(ObservableCollection<ProjectItemViewModel> projectList)
        {
            ObservableCollection<ProjectItemsViewModel> projectsViewModelList = new ObservableCollection<ProjectItemsViewModel>();
            if (projectList != null && projectList.Count > 0)
            {
                // Projects with a null Company form their own group with a null Index, which sorts
                // ahead of named companies.
                foreach (IGrouping<string, ProjectItemViewModel> group in projectList.OrderBy(p => p.Company).GroupBy(p => p.Company))
                {
                    ProjectItemsViewModel projectItemsViewModel = new ProjectItemsViewModel();
                    projectItemsViewModel.ProjectViewModelList = new ObservableCollection<ProjectItemViewModel>();
                    projectItemsViewModel.Index = group.Key;

                    foreach (var projectVM in group)
                    {
                        projectItemsViewModel.ProjectViewModelList.Add(projectVM);
                    }

                    projectsViewModelList.Add(projectItemsViewModel);
                }
            }

            return projectsViewModelList;
        }

        private ObservableCollection<ProjectItemsViewModel> GetProjectsOrderByDate(ObservableCollection<ProjectItemViewModel> projectList)
        {
            ObservableCollection<ProjectItemsViewModel> projectsViewModelList = new ObservableCollection<ProjectItemsViewModel>();
            if (projectList != null && projectList.Count > 0)
            {
                // Each long-date string is parsed back with the current culture, and a string that
                // does not parse throws. Ascending order plus Reverse puts the newest first, and
                // Reverse also flips the loaded order of projects saved on the same day. Grouping
                // is on the string, giving one group per calendar day headed by its long date.
                foreach (IGrouping<string, ProjectItemViewModel> group in projectList.OrderBy(p => System.Convert.ToDateTime(p.ResentSaveDate)).Reverse().GroupBy(p => p.ResentSaveDate))
                {
                    ProjectItemsViewModel projectItemsViewModel = new ProjectItemsViewModel();
                    projectItemsViewModel.ProjectViewModelList = new ObservableCollection<ProjectItemViewModel>();
                    projectItemsViewModel.Index = group.Key;

                    foreach (var projectVM in group)
                    {
                        projectItemsViewModel.ProjectViewModelList.Add(projectVM);
                    }

                    projectsViewModelList.Add(projectItemsViewModel);
                }
            }

            return projectsViewModelList;
        }

        private ObservableCollection<ProjectItemsViewModel> GetProjectsOrderByType(ObservableCollection<ProjectItemViewModel> projectList)
        {
            ObservableCollection<ProjectItemsViewModel> projectsViewModelList = new ObservableCollection<ProjectItemsViewModel>();
            if (projectList != null && projectList.Count > 0)
            {
                // Grouped on the manifest's type text; a null type forms its own leading group.
                foreach (IGrouping<string, ProjectItemViewModel> group in projectList.OrderBy(p => p.ProjectType).GroupBy(p => p.ProjectType))
                {
                    ProjectItemsViewModel projectItemsViewModel = new ProjectItemsViewModel();
                    projectItemsViewModel.ProjectViewModelList = new ObservableCollection<ProjectItemViewModel>();
                    projectItemsViewModel.Index = group.Key;

                    foreach (var projectVM in group)
                    {
                        projectItemsViewModel.ProjectViewModelList.Add(projectVM);
                    }

                    projectsViewModelList.Add(projectItemsViewModel);
                }
            }

            return projectsViewModelList;
        }

        /// <summary>
        /// Removes the item from the view lists before ProjectManager deletes the project under the
        /// item's current Name.
        /// </summary>
        private void DeleteProject(ProjectItemViewModel projectViewModel)
        {
            if (ConfirmDeleteProject())
            {
                RemoveProject(projectViewModel);
                ProjectManager.Instance.DeleteProject(projectViewModel.Name);
            }
        }

        /// <summary>
        /// Only groupings already built are touched. Null caches are skipped and are rebuilt from
        /// the updated flat list when next selected.
        /// </summary>
        private void RemoveProject(ProjectItemViewModel projectViewModel)
        {
            TryRemoveProject(_projectListViewModelOrderByCompany, projectViewModel);
            TryRemoveProject(_projectListViewModelOrderByDate, projectViewModel);
            TryRemoveProject(_projectListViewModelOrderByName, projectViewModel);
            TryRemoveProject(_projectListViewModelOrderByType, projectViewModel);
            _allProjectList.Remove(projectViewModel);
        }

        /// <summary>
        /// Removes the first group entry equal to the item and stops, since an item sits in one
        /// group per ordering. A group left empty is removed too, so no heading shows without
        /// items. Removing during the foreach is harmless only because the method returns right
        /// after.
        /// </summary>
        private bool TryRemoveProject(ObservableCollection<ProjectItemsViewModel> projestsViewModelList, ProjectItemViewModel projectViewModel)
        {
            if (projestsViewModelList != null)
            {
                foreach (ProjectItemsViewModel projectItemsViewModel in projestsViewModelList)
                {
                    int index = projectItemsViewModel.ProjectViewModelList.IndexOf(projectViewModel);
                    if (-1 != index)
                    {
                        projectItemsViewModel.ProjectViewModelList.RemoveAt(index);

                        if (!projectItemsViewModel.ProjectViewModelList.Any())
                        {
                            projestsViewModelList.Remove(projectItemsViewModel);
                        }

                        return true;
                    }
                }
            }

            return false;
        }
    }
}
