using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Cyvivia.Classes;
using Dorvoza.Keyboard;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The "import keyboard from" dialog: pick another project that has keyboards, then one of
    /// its keyboards, which is previewed. Picking a project loads its keyboards.xml into the
    /// dialog's KeyboardViewModel; picking a keyboard selects that layout in it, then raises
    /// OnClearKeyboard and, when the layout exists, OnDrawKeyboard (the dialog then draws
    /// KeyboardViewModel.SelectedLayout). SelectKeyboardLayout is the picked layout, and the
    /// dialog gets its styles from the KeyboardViewModel's Styles.
    /// </summary>
    public class ImportKeyboardFromViewModel : ViewModelBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("velocity.console.ImportKeyboardFromViewModel");

        private readonly KeyboardViewModel _keyboardModel;
        private readonly string _projectsPath;
        private string _selectProject;
        private string _selectKeyboard;

        public event EventHandler OnClearKeyboard;
        public event EventHandler OnDrawKeyboard;

        /// <summary>
        /// Lists the projects of ProjectManager's projects folder, except the current one.
        /// </summary>
        public ImportKeyboardFromViewModel(KeyboardViewModel keyboardModel)
            : this(keyboardModel, ProjectManager.Instance.GetProjectsPath(), CurrentProjectFolderName())
        {
        }

        /// <summary>
        /// Lists the projects (folders) of projectsPath that have a keyboards/keyboards.xml,
        /// leaving out excludedProject and the temporary project.
        /// </summary>
        public ImportKeyboardFromViewModel(KeyboardViewModel keyboardModel, string projectsPath, string excludedProject)
        {
            _keyboardModel = keyboardModel ?? throw new ArgumentNullException(nameof(keyboardModel));
            _projectsPath = projectsPath;
            Projects = new ObservableCollection<string>();

            try
            {
                if (!string.IsNullOrEmpty(projectsPath) && Directory.Exists(projectsPath))
                {
                    foreach (string folder in Directory.GetDirectories(projectsPath).OrderBy(f => f, StringComparer.CurrentCultureIgnoreCase))
                    {
                        string name = Path.GetFileName(folder);
                        if (name.Equals(excludedProject) || name.Equals(ProjectManager.tempProjectName))
                        {
                            continue;
                        }
                        if (File.Exists(KeyboardsXmlPath(name)))
                        {
                            Projects.Add(name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Listing the projects with keyboards failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// Names of the projects to import from.
        /// </summary>
        public ObservableCollection<string> Projects { get; }

        /// <summary>
        /// The picked project (null for none). Setting it loads the project's keyboards (none if
        /// its keyboards.xml cannot be read), clears SelectKeyboard and raises OnClearKeyboard.
        /// </summary>
        public string SelectProject
        {
            get { return _selectProject; }
            set
            {
                if (value == _selectProject)
                {
                    return;
                }
                _selectProject = value;

                KeyboardSet set = null;
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        set = KeyboardSet.Load(KeyboardsXmlPath(value));
                    }
                    catch (Exception e)
                    {
                        log.Error("Reading the keyboards of project " + value + " failed: " + e.Message, e);
                    }
                }
                _keyboardModel.Set = set;
                _selectKeyboard = null;
                _keyboardModel.LayoutPosition = -1;

                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectKeyboard));
                OnPropertyChanged(nameof(SelectKeyboardLayout));
                OnClearKeyboard?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Names of the picked project's keyboards.
        /// </summary>
        public ObservableCollection<string> Keyboards
        {
            get { return _keyboardModel.LayoutNames; }
        }

        /// <summary>
        /// The picked keyboard's name (null for none). Setting it selects that layout, raises
        /// OnClearKeyboard and, if the layout exists, OnDrawKeyboard.
        /// </summary>
        public string SelectKeyboard
        {
            get { return _selectKeyboard; }
            set
            {
                _selectKeyboard = value;
                _keyboardModel.LayoutPosition = value == null ? -1 : _keyboardModel.LayoutNames.IndexOf(value);

                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectKeyboardLayout));
                OnClearKeyboard?.Invoke(this, EventArgs.Empty);
                if (_keyboardModel.SelectedLayout != null)
                {
                    OnDrawKeyboard?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The picked keyboard's layout, or null.
        /// </summary>
        public KeyboardLayout SelectKeyboardLayout
        {
            get { return _selectKeyboard == null ? null : _keyboardModel.SelectedLayout?.Layout; }
        }

        private string KeyboardsXmlPath(string projectName)
        {
            return Path.Combine(_projectsPath ?? string.Empty, projectName, BundleService.KeyboardsFolder, KeyboardManager.KEYBOARDS_XML);
        }

        /// <summary>
        /// The folder name of the open project (its BasePath's last part), or null.
        /// </summary>
        private static string CurrentProjectFolderName()
        {
            var project = ProjectManager.Instance.CurrentProject;
            if (project == null)
            {
                return null;
            }
            return string.IsNullOrEmpty(project.BasePath) ? project.Name : Path.GetFileName(project.BasePath.TrimEnd('\\', '/'));
        }
    }
}
