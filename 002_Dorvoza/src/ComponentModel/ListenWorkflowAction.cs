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

        /// <summary>
        /// Initializes a new instance of <see cref="ListenWorkflowAction"/> with no grammars.
        /// </summary>
        public ListenWorkflowAction() : base(WorkflowActionTypes.Listen)
        {
            Grammars = new List<string>();
        }

        /// <summary>
        /// Copy constructor. The copy gets its own list of grammars.
        /// </summary>
        protected ListenWorkflowAction(ListenWorkflowAction action) : base(WorkflowActionTypes.Listen)
        {
            Type = action.Type;
            RunScript = action.RunScript;
            SendText = action.SendText;
            OnListenStarted = action.OnListenStarted;
            OnListenFinished = action.OnListenFinished;
            Grammars = new List<string>(action.Grammars);
        }

        #region Copy
        /// <summary>
        /// Create and return a copy of this class and its children.
        /// </summary>
        /// <returns></returns>
        public override IComponent CopyComponent()
        {
            return new ListenWorkflowAction(this);
        }
        #endregion
    }
}
