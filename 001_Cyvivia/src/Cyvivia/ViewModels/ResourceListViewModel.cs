/*
 * Lists a project's resources and lets the user add or delete them. The entries come from two
 * sources: the file resources held in `_resources`, and the resources of each script in the
 * current project. `ResourcesData` builds a new list on every read. Each add or delete therefore
 * changes the underlying lists, sets the project-changed flag and raises the `ResourcesData`
 * change notification so bindings read the list again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Models;
using NUglify.Helpers;
using Dorvoza.ScriptFramework;

namespace Cyvivia.ViewModels
{
    public class ResourceListViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds whatever collection `WebResourceListInfo` returned when this view model was
        /// created; later adds and removes go to that collection object.
        /// </summary>
        ObservableCollection<FileDescription> _resources = ProjectManager.Instance.CurrentProject.WebResourceListInfo;
        private ICommand _addResourcesCommand;
        private ICommand _deleteResourcesCommand;

        /// <summary>
        /// Because each read returns a new collection, the view only refreshes when "ResourcesData"
        /// change is raised.
        /// </summary>
        public ObservableCollection<IResourceDescription> ResourcesData => GetResourcesData();

        /// <summary>
        /// File resources come first in their stored order, then each script's resources in script
        /// order; e.g. two files plus one script with three resources give five entries.
        /// </summary>
        private ObservableCollection<IResourceDescription> GetResourcesData()
        {
            // show web resources and script resources
            return new ObservableCollection<IResourceDescription>(
                _resources.Select(resource => new FileResourceDescription(resource.Name, resource.Path)).Concat<IResourceDescription>(
                    ProjectManager.Instance.CurrentProject.Scripts.SelectMany(
                        script => script.Resources,
                        (script, resource) => new ScriptResourceDescription(resource.FileName, script.DisplayName))
                        ));
        }

        private void ProjectChanged()
        {
            ProjectManager.Instance.ProjectChanged = true;
        }

        public ICommand AddResourcesCommand
        {
            get
            {
                // Created once on first read; a parameter that is not an `IEnumerable<string>`
                // reaches `AddReplaceResources` as null.
                if (_addResourcesCommand == null)
                    _addResourcesCommand = new RelayCommand(r => AddReplaceResources(r as IEnumerable<string>));
                return _addResourcesCommand;
            }
        }

        public ICommand DeleteResourcesCommand
        {
            get
            {
                if (_deleteResourcesCommand == null)
                {
                    // Items are passed untyped and cast to `IResourceDescription` inside
                    // `DeleteResources`; an item of another type makes `Cast` throw.
                    _deleteResourcesCommand = new RelayCommand(
                        r => DeleteResources(r as IEnumerable));
                }

                return _deleteResourcesCommand;
            }
        }

        void AddReplaceResources(IEnumerable<string> resources)
        {
            foreach (var resource in resources)
            {
                var fileDesc = new FileDescription
                {
                    Name = Path.GetFileName(resource),
                    Path = resource
                };
                // Matching is by file name, ignoring case, so adding "D:\img\Logo.png" while
                // "logo.png" exists replaces that entry. The new entry goes to the end, not the
                // old position.
                var existedFileDesc = _resources.FirstOrDefault(x => string.Compare(x.Name, fileDesc.Name, true) == 0);
                if (existedFileDesc != null)
                    _resources.Remove(existedFileDesc);
                _resources.Add(fileDesc);
            }

            ProjectChanged();
            OnPropertyChanged("ResourcesData");
        }

        void DeleteResources(IEnumerable resources)
        {
            // Each description removes itself, so file and script resources are both deleted
            // through their own `RemoveFromList`.
            resources.Cast<IResourceDescription>().ForEach(obj=>obj.RemoveFromList());
            ProjectChanged();
            OnPropertyChanged("ResourcesData");
        }
    }
}
