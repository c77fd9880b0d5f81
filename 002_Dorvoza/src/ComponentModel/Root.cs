namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Top of the tree. The shared ContextMenu is created under it.
    /// </summary>
    public class Root : ListComponentContainer
    {
        public Root() : base(-1, -1) { }
    }
}
