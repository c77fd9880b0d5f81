/*
 * A node listener that sets HasInterface to true once any processed component is an instance of
 * the type given at construction. ProcessNode never clears the flag, so it records whether any
 * match has happened.
 */
using System;

namespace Dorvoza.ComponentModel
{
    public class MyNodeListener : INodeListener
    {
        public bool HasInterface { get; set; }
        private readonly Type _typedef;

        public MyNodeListener(Type typedef)
        {
            _typedef = typedef;
        }

        public void ProcessNode(IComponent component)
        {
            if (CheckForInterface(component))
            {
                HasInterface = true;
            }
        }

        public bool CheckForInterface(IComponent component)
        {
            return _typedef.IsInstanceOfType(component);
        }
    }
}
