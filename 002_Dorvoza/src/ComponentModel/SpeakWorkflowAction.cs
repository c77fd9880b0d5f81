namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Represents a speak clause in a JSON file.
    /// </summary>
    public class SpeakWorkflowAction : WorkflowAction
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SpeakWorkflowAction"/>
        /// </summary>
        public SpeakWorkflowAction() : base(WorkflowActionTypes.Speak) { }
        /// <summary>
        /// Copy constructor that makes a copy of a <see cref="SpeakWorkflowAction"/>.
        /// </summary>
        /// <param name="speakWorkflowAction">The action to copy.</param>
        protected SpeakWorkflowAction(SpeakWorkflowAction speakWorkflowAction) : base(WorkflowActionTypes.Speak)
        {
            // Only these three properties are carried over. Type is copied as well, so a changed
            // Type survives the copy instead of being reset to Speak.
            RunScript = speakWorkflowAction.RunScript;
            SendText = speakWorkflowAction.SendText;
            Type = speakWorkflowAction.Type;
        }

        #region Copy
        /// <summary>
        /// Create and return a copy of this class and its children.
        /// </summary>
        /// <returns></returns>
        public override IComponent CopyComponent()
        {
            return new SpeakWorkflowAction(this);
        }
        #endregion
    }
}
