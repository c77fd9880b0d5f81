using Dorvoza.Screen;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A component whose shown text may be read from the screen.
    /// </summary>
    public interface IDisplayValue
    {
        string GetDisplayValue(ScreenReader screenReader);
    }
}
