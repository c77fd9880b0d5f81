/*
 * Gives the resources pager page its display name from the localized resource string.
 */
using ClientLibrary.Scripting;
using Cyvivia.Classes;
using Cyvivia.Models;
using Symbology_Shared;
using System.Windows;

namespace Cyvivia.ViewModels
{
    public class ResourceViewModel : ViewModelBase, IPagerViewModel
    {
        public string Name => AppResources.Properties.Resources.Resources_;
    }
}
