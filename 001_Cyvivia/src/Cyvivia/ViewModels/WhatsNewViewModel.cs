namespace Cyvivia.ViewModels
{
    /// <summary>
    /// The What's New page shows a static screen, so its view model holds nothing.
    /// </summary>
    public class WhatsNewViewModel : ViewModelBase
    {
    }
}
