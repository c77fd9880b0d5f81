namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Visitor called by ComponentWalker for each component.
    /// </summary>
    public interface INodeListener
    {
        void ProcessNode(IComponent component);
    }
}
