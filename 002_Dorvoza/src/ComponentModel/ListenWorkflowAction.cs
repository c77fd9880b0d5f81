using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A class for the Listen JSON action.
    /// </summary>
    public partial class ListenWorkflowAction : WorkflowAction
    {
        /// <summary>
        /// List of grammars to turn off when listening
        /// </summary>
        public List<string> Grammars;

        /// <summary>
        /// Script to execute when listening has started.
        /// </summary>
        public string OnListenStarted { get; set; }
        /// <summary>
        /// Script to execute when listening has finished.
        /// </summary>
        public string OnListenFinished { get; set; }

        #region Copy
        /// <summary>
        /// Create and return a copy of this class and its children.
        /// </summary>
        /// <returns></returns>
        public override IComponent CopyComponent()
        {
            // This calls the protected copy constructor of ListenWorkflowAction, which is defined
            // in another part of this partial class.
            return new ListenWorkflowAction(this);
        }
        #endregion
    }
}
