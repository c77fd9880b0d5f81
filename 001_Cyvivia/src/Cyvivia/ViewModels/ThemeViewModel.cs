/*
 * Pager page for the modern theme; its name comes from the app resources, and Load does nothing.
 */
using AppResources;
using Cyvivia.Classes;

namespace Cyvivia.ViewModels
{
    public class ThemeViewModel : ViewModelBase, IPagerViewModel
    {
        public ThemeViewModel() { }

        public string Name
        {
            get
            {
                return AppResources.Properties.Resources.ModernTheme;
            }
        }
        public void Load()
        {
        }
    }
}
