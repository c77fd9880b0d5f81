using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Cyvivia.Models;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// A node of a tree of project parts that the user ticks, shared by the export and import
    /// trees. Every node starts selected. Ticking or unticking a node does the same to the nodes
    /// below it; a node is ticked exactly when all the nodes below it are.
    /// </summary>
    public abstract class SelectionTreeNode<TNode> : ViewModelBase where TNode : SelectionTreeNode<TNode>
    {
        private FileDescription _file = new FileDescription();
        private bool _selected = true;
        private bool _isExpanded = true;
        private TNode _parent;
        private bool _settingChildren;

        protected SelectionTreeNode()
        {
            Children.CollectionChanged += Children_CollectionChanged;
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

        public ObservableCollection<TNode> Children { get; } = new ObservableCollection<TNode>();

        public TNode Parent => _parent;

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
                foreach (TNode child in e.OldItems)
                {
                    if (child._parent == this)
                    {
                        child._parent = null;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (TNode child in e.NewItems)
                {
                    child._parent = (TNode)this;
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
