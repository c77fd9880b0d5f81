namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The view model of a StylePropertyGroup; the group's controls read nothing from it yet.
    /// </summary>
    public class PropertyGroupViewModel : ViewModelBase
    {
    }
}
