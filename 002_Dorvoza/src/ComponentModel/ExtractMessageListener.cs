/*
 * As an INodeListener for ComponentWalker, it counts visited nodes other than Layout,
 * ScreenTemplate and Root and remembers the last MessageComponent seen. GetMessage returns that
 * message only when it was the single counted node, and null otherwise.
 */
namespace Dorvoza.ComponentModel
{
    public class ExtractMessageListener : INodeListener
    {
        private MessageComponent _foundMessageComponent;
        private int _nodesVisited;

        public void ProcessNode(IComponent component)
        {
            if (component is Layout)
            {
                return;
            }
            if (component is ScreenTemplate)
            {
                return;
            }
            if (component is Root)
            {
                return;
            }
            if (component is MessageComponent)
            {
                _foundMessageComponent = component as MessageComponent;
            }
            ++_nodesVisited;
        }

        public MessageComponent GetMessage()
        {
            if (_nodesVisited != 1)
            {
                return null;
            }
            return _foundMessageComponent;
        }
    }
}
