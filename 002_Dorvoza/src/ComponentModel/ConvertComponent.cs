using Dorvoza.Screen;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Builds a component of another kind from the original and the screen it was read from.
    /// </summary>
    public delegate IComponent ConvertComponent(IComponent original, IScreenData screenData);
}
