/*
 * Walks a component tree bottom up and hands each node to the listener after all its children.
 * Only ListComponentContainer children are entered, so the cells of other containers are not
 * visited. With a null listener the walk has no effect.
 */
namespace Dorvoza.ComponentModel
{
    public class ComponentWalker
    {
        private readonly INodeListener _nodeListener;

        public ComponentWalker(INodeListener nodeListener)
        {
            _nodeListener = nodeListener;
        }

        public void WalkComponents(IComponent component)
        {
            if (component == null)
            {
                return;
            }
            if (component is ListComponentContainer)
            {
                foreach (IComponent child in component as ListComponentContainer)
                {
                    WalkComponents(child);
                }
            }
            if (_nodeListener != null)
            {
                _nodeListener.ProcessNode(component);
            }
        }
    }
}
