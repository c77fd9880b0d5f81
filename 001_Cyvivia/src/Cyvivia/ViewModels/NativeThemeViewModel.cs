/*
 * A pager view model that only supplies its localized display name from the app resources; its
 * Load method and constructor do nothing.
 */
namespace Cyvivia.ViewModels
{
    using Properties = AppResources.Properties;

    public class NativeThemeViewModel : ViewModelBase, IPagerViewModel
    {
        public string Name
        {
            get
            {
                return Properties.Resources.NativeTheme;
            }
        }

        public void Load()
        {
            
        }

        public NativeThemeViewModel()
        {
        }
    }
}
