using ClientLibrary.Scripting;
using IOCClientInterfaces;
using Cyvivia.Classes;
using Cyvivia.Helper;
using Cyvivia.Models;
using Cyvivia.Models.Resources;
using Cyvivia.ViewModels.RepositorySources;
using Cyvivia.Views.Repository;
using Cyvivia.Views.Repository.Controls;
using Mechanisms;
using Symbology_Shared;
using Symbology_Shared.CommonSettings;
using Symbology_Shared.TaskNodes.ControlNodes;
using System.Windows;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// A pager page whose title comes from the application resources.
    /// </summary>
    public class ResourceViewModel : ViewModelBase, IPagerViewModel
    {
        public string Name => AppResources.Properties.Resources.Resources_;
    }
}
