namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Top of the tree. The shared ContextMenu is created under it.
    /// </summary>
    public class Root : ListComponentContainer
    {
        public Root() : base(-1, -1) { }

        /// <summary>
        /// A deep copy: children are copied and re-parented to the new root.
        /// </summary>
        public override IComponent CopyComponent()
        {
            var root = new Root();
            foreach (IComponent component in List)
            {
                var copy = component.CopyComponent();
                copy.Parent = root;
                root.List.Add(copy);
            }
            return root;
        }
    }
}
