/*
 * Groups project items under one heading in the project list. Index is the heading text (a first
 * letter, company, type or date), and ProjectViewModelList holds the items under it.
 */
using System;
using System.Collections.ObjectModel;
using Cyvivia.Util;
using Cyvivia.ViewModels;

namespace Cyvivia.Classes
{
    public class ProjectItemsViewModel: ViewModelBase
    {
        private string _index;
        private ObservableCollection<ProjectItemViewModel> _projectViewModelList;

        public string Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        public ObservableCollection<ProjectItemViewModel> ProjectViewModelList
        {
            get
            {
                return _projectViewModelList;
            }
            set
            {
                _projectViewModelList = value;
                OnPropertyChanged("ProjectViewModelList");
            }
        }

        /// <summary>
        /// Starts with an empty list; the list view model replaces it with its own collection when
        /// it builds a group.
        /// </summary>
        public ProjectItemsViewModel()
        {
            _projectViewModelList = new ObservableCollection<ProjectItemViewModel>();
        }
    }
}
