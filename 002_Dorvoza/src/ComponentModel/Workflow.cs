using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Represents a flow chart logic in the JSON file.
    /// </summary>
    public class Workflow : ListComponentContainer
    {
        /// <summary>
        /// Copy constructor that makes a copy of a Workflow component and all of its children.
        /// </summary>
        /// <param name="workflow">The Workflow component to copy.</param>
        protected Workflow(Workflow workflow) : base(-1, -1)
        {
            // The list is rebuilt so the copy and the source never share a child list.
            List = new List<IComponent>();
            foreach (IComponent comp in workflow.List)
            {
                // Each child is copied deeply and reparented to the new workflow.
                IComponent copy = comp.CopyComponent();
                copy.Parent = this;
                List.Add(copy);
            }
        }
        /// <summary>
        /// Initializes a Workflow component.
        /// </summary>
        public Workflow() : base(-1, -1) { }

        #region Copy
        /// <summary>
        /// Create and return a copy of this class and its children.
        /// </summary>
        /// <returns></returns>
        public override IComponent CopyComponent()
        {
            return new Workflow(this);
        }
        #endregion
    }
}
