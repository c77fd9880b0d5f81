using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Cyvivia.Classes;
using Cyvivia.Models;
using Cyvivia.Util;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One node of the import tree (ModelBuilder.BuildApplicationImportSelector): the project at
    /// the root, one child per part that the exported project file (a zip) holds.
    /// ImportProjectFilter imports the parts whose node is Selected.
    /// Every node starts selected, so the whole file is imported unless the user unticks parts.
    /// Ticking or unticking a node does the same to the nodes below it; a node is ticked exactly
    /// when all the nodes below it are.
    /// </summary>
    public class ImportHeaderViewModel : ViewModelBase
    {
        private FileDescription _file = new FileDescription();
        private bool _selected = true;
        private bool _isExpanded = true;
        private ImportHeaderViewModel _parent;
        private bool _settingChildren;

        public ImportHeaderViewModel()
        {
            Children.CollectionChanged += Children_CollectionChanged;
        }

        /// <summary>
        /// Reads an exported project file and builds its import tree. Throws when the file cannot
        /// be read, has no manifest, or holds a project of another type than the open project.
        /// </summary>
        public static ImportHeaderViewModel BuildImportSelector(string pathToArchiveFile)
        {
            using (var stream = new FileStream(pathToArchiveFile, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                var projectType = FileHelper.GetProjectTypeFromZip(archive);
                var currentType = ProjectManager.Instance.CurrentProject?.Manifest?.Type;
                if (currentType != null && !string.Equals(projectType, currentType, StringComparison.Ordinal))
                {
                    throw new InvalidDataException("The project file holds a \"" + projectType +
                        "\" project; the open project is of type \"" + currentType + "\".");
                }
                return ModelBuilder.BuildApplicationImportSelector(archive, projectType);
            }
        }

        /// <summary>
        /// Imports the parts ticked in this tree (this node is the root) from the exported project
        /// file into the open project, which then needs saving.
        /// </summary>
        public void ImportToCurrentProject(string pathToArchiveFile)
        {
            var projectManager = ProjectManager.Instance;
            var project = projectManager.CurrentProject;
            if (project == null)
            {
                throw new InvalidOperationException("No project is open to import into.");
            }
            BundleService.ImportProject(project, pathToArchiveFile, new ImportProjectFilter(project, this));
            projectManager.ProjectChanged = true;
        }

        /// <summary>
        /// The part: File.Name is the label shown (and looked up by the filters), File.Path the
        /// project file it stands for (empty at the root).
        /// </summary>
        public FileDescription File
        {
            get { return _file; }
            set
            {
                _file = value ?? new FileDescription();
                OnPropertyChanged();
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Name => _file.Name;

        public ObservableCollection<ImportHeaderViewModel> Children { get; } = new ObservableCollection<ImportHeaderViewModel>();

        public ImportHeaderViewModel Parent => _parent;

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged();
                _settingChildren = true;
                try
                {
                    foreach (var child in Children)
                    {
                        child.Selected = value;
                    }
                }
                finally
                {
                    _settingChildren = false;
                }
                _parent?.UpdateFromChildren();
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Ticked when every child is, unticked when one is not; the children are left as they
        /// are.
        /// </summary>
        private void UpdateFromChildren()
        {
            if (_settingChildren || Children.Count == 0)
            {
                return;
            }
            var allSelected = Children.All(child => child.Selected);
            if (_selected != allSelected)
            {
                _selected = allSelected;
                OnPropertyChanged(nameof(Selected));
                _parent?.UpdateFromChildren();
            }
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ImportHeaderViewModel child in e.OldItems)
                {
                    if (child._parent == this)
                    {
                        child._parent = null;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (ImportHeaderViewModel child in e.NewItems)
                {
                    child._parent = this;
                }
            }
            UpdateFromChildren();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
