/*
 * Backs one project entry in the project list with its display data, a pending rename in NewName
 * and NewCompany, and the state of its menu and edit mode. The commands only raise events or call
 * ProjectManager. The owning list view model subscribes to DeleteHandler, CloneHandler,
 * RefreshHostListHandler and ShowErrorHandler to do the removal, cloning, reload and message
 * display. Name and Company are the saved values, and NewName and NewCompany are what the rename
 * fields edit. Closing the menu copies the saved values back; a successful Edit copies the pending
 * ones forward.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cyvivia.Classes;
using Cyvivia.Util;
using Cyvivia.ViewModels;
using AppResources.Properties;
using System;

namespace Cyvivia.Classes
{ 
    public class ProjectItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Signature of ShowErrorHandler; its arguments match MessageBox.Show, so a subscriber can
        /// pass them straight through.
        /// </summary>
        public delegate void ShowErrorDelegate(string text, string title, MessageBoxButton button, MessageBoxImage image);
        private string _firstCharacter;
        private string _name;
        private string _newName;
        private string _company;
        private string _newCompany;
        private string _projectType;
        private ImageSource _logo;
        private DateTime _creationDate;
        private string _resentDateString;
        private string _lastSaveDateString;
        private string _lastDeploymentDateString;
        private ICommand _deleteCommand;
        private ICommand _editCommand;
        private ICommand _cloneCommand;
        private ICommand _openMenuCommand;
        private bool _isEditMode;
        private bool _isMenuOpen;

        /// <summary>
        /// Each command ignores its parameter and is built without a CanExecute predicate, so
        /// RelayCommand reports it as always executable.
        /// </summary>
        public ProjectItemViewModel()
        {
            _deleteCommand = new RelayCommand(p => Delete());
            _editCommand = new RelayCommand(p => Edit());
            _cloneCommand = new RelayCommand(p => Clone());
            _openMenuCommand = new RelayCommand(p => OpenCloseMenu());
        }

        public string FirstCharacter
        {
            get
            {
                return _firstCharacter;
            }
            set
            {
                _firstCharacter = value;
                OnPropertyChanged("FirstCharacter");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;

                // Only the first assignment seeds the rename field; once NewName holds text, later
                // Name changes leave a pending edit untouched.
                if (NewName == null)
                    NewName = value;

                OnPropertyChanged("Name");
                OnPropertyChanged("NewName");
            }
        }

        public string NewName
        {
            get
            {
                return _newName;
            }
            set
            {
                _newName = value;
                OnPropertyChanged("NewName");
                OnPropertyChanged("Name");
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;

                // Seeds NewCompany the same way Name seeds NewName.
                if (NewCompany == null)
                    NewCompany = value;

                OnPropertyChanged("Company");
                OnPropertyChanged("NewCompany");
            }
        }

        public string NewCompany
        {
            get
            {
                return _newCompany;
            }
            set
            {
                _newCompany = value;
                OnPropertyChanged("NewCompany");
                OnPropertyChanged("Company");
            }
        }

        public string ProjectType
        {
            get
            {
                return _projectType;
            }
            set
            {
                _projectType = value;
                OnPropertyChanged("ProjectType");
            }
        }

        public ImageSource Logo
        {
            get
            {
                return _logo;
            }
            set
            {
                _logo = value;
                OnPropertyChanged("Logo");
            }
        }

        public DateTime CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                _creationDate = value;
                OnPropertyChanged("CreationDate");
            }
        }

        /// <summary>
        /// Holds the long-date text of the last save; the list view model parses it back and groups
        /// on it when ordering by date.
        /// </summary>
        public string ResentSaveDate
        {
            get
            {
                return _resentDateString;
            }
            set
            {
                _resentDateString = value;
                OnPropertyChanged("ResentSaveDate");
            }
        }

        public string LastSaveDateString
        {
            get
            {
                return _lastSaveDateString;
            }
            set
            {
                _lastSaveDateString = value;
                OnPropertyChanged("LastSaveDateString");
            }
        }

        public string LastDeploymentDateString
        {
            get
            {
                return _lastDeploymentDateString;
            }
            set
            {
                _lastDeploymentDateString = value;
                OnPropertyChanged("LastDeploymentDateString");
            }
        }

        public bool IsEditMode
        {
            get
            {
                return _isEditMode;
            }
            set
            {
                _isEditMode = value;

                // Leaving edit mode closes the menu. Closing the menu sets IsEditMode false in
                // turn, which comes back here once more and stops at IsMenuOpen's equality check.
                if (!_isEditMode)
                {
                    IsMenuOpen = false;
                }

                // EditModePicture and EditNameToolTip are computed from this flag, so their
                // bindings are told to re-read.
                OnPropertyChanged("IsEditMode");
                OnPropertyChanged("EditModePicture");
                OnPropertyChanged("EditNameToolTip");
            }
        }

        public bool IsMenuOpen
        {
            get
            {
                return _isMenuOpen;
            }
            set
            {
                // Ends the mutual updates with IsEditMode; without this check the two setters
                // would call each other without end.
                if (value == _isMenuOpen)
                {
                    return;
                }

                _isMenuOpen = value;

                // A closed menu cannot stay in edit mode.
                if (!_isMenuOpen)
                {
                    IsEditMode = false;
                }

                OnPropertyChanged("IsMenuOpen");
            }
        }

        public string EditNameToolTip
        {
            get
            {
                if(IsEditMode)
                {
                    return AppResources.Properties.Resources.Save;
                }

                return AppResources.Properties.Resources.Edit;
            }
        }

        public string EditModePicture
        {
            get
            {
                if (IsEditMode)
                {
                    // Pack URIs into this assembly, which builds the images in as resources at these paths.
                    return (@"/Cyvivia;component/Images/ApplyRename.png");
                }

                return (@"/Cyvivia;component/Images/ProjectEdit.png");
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return _editCommand;
            }
        }

        public ICommand CloneCommand
        {
            get
            {
                return _cloneCommand;
            }
        }

        public ICommand OpenMenuCommand
        {
            get
            {
                return _openMenuCommand;
            }
        }

        public event EventHandler DeleteHandler;
        public event EventHandler CloneHandler;
        public event EventHandler RefreshHostListHandler;
        public event ShowErrorDelegate ShowErrorHandler;
        /// <summary>
        /// Plain properties with no change notification; the list view model fills them once when
        /// it builds the item.
        /// </summary>
        public int ScreensCount { get; set; }
        public int KeyboardsCount { get; set; }
        public string VoiceEnabled { get; set; }
        public int TemplatesCount { get; set; }
        public int ScriptsCount { get; set; }

        /// <summary>
        /// Toggles the menu. When closing, it first restores NewName and NewCompany from the saved
        /// values, discarding an unfinished rename.
        /// </summary>
        private void OpenCloseMenu()
        {
            if (IsMenuOpen)
            {
                NewName = Name;
                NewCompany = Company;
            }

            IsMenuOpen = !IsMenuOpen;
        }

        /// <summary>
        /// The first press enters edit mode. The second press trims and validates the pending
        /// values; on failure it returns before the toggle, leaving the user in edit mode with the
        /// trimmed text. On success the project is renamed in ProjectManager, the saved values take
        /// the new ones and the host list is asked to reload.
        /// </summary>
        private void Edit()
        {
            if (IsEditMode)
            {
                NewName = NewName.Trim();
                NewCompany = NewCompany.Trim();
                
                if (IsProjectNameInvalid())
                {
                    return;
                }

                ProjectManager.Instance.RenameProject(Name, NewName, Company, NewCompany);

                // Name's setter does not overwrite NewName here, because NewName is already
                // non-null.
                Name = NewName;
                Company = NewCompany;
                RefreshHostListHandler?.Invoke(this, EventArgs.Empty);
            }

            IsEditMode = !IsEditMode;
        }

        /// <summary>
        /// The refresh is raised right after the clone handler returns.
        /// </summary>
        private void Clone()
        {
            CloneHandler?.Invoke(this, EventArgs.Empty);
            RefreshHostListHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks in this order: an empty name, a name Utils.IsValidFileName rejects, and a name
        /// already used by another project. The first failure shows its message and returns true.
        /// Keeping the current name passes the last check because of the NewName != Name test.
        /// ShowErrorHandler is called without a null check, so a subscriber must be attached.
        /// </summary>
        private bool IsProjectNameInvalid()
        {
            if (string.IsNullOrEmpty(NewName))
            {
                ShowErrorHandler(AppResources.Properties.Resources.PleaseProvideProjectName + ".", AppResources.Properties.Resources.ProjectRenameError, 
                MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }

            if (!Utils.IsValidFileName(NewName))
            {
                ShowErrorHandler(AppResources.Properties.Resources.AProjectNameCantContain + ":\n\t\\ / : * ? \" < > |", AppResources.Properties.Resources.ProjectRenameError, MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }

            if (ProjectManager.Instance.ExistProject(NewName) && NewName != Name)
            {
                ShowErrorHandler(AppResources.Properties.Resources.AProjectWithTheSameNameAlreadyExists + ".", AppResources.Properties.Resources.ProjectRenameError , MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises the delete request, then toggles the menu; from an open menu this closes it and
        /// restores the saved name and company.
        /// </summary>
        private void Delete()
        {
            DeleteHandler?.Invoke(this, EventArgs.Empty);
            OpenCloseMenu();
        }
    }
}
