namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Abstract class representing logic, control, and data actions.
    /// </summary>
    public abstract class WorkflowAction : Component
    {
        /// <summary>
        /// The action type: Speak, Listen, Logic, Control, Data.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Script to be run by commander.
        /// </summary>
        public string RunScript { get; set; } = "";
        /// <summary>
        /// CWL to be sent hostly by commander.
        /// </summary>
        public string SendText { get; set; } = "";

        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowAction"/>.
        /// </summary>
        /// <param name="type">Type of this WorkflowAction</param>
        public WorkflowAction(WorkflowActionTypes type) : base(-1, -1)
        {
            // Type is stored as the enum's name, so the action type is kept as text.
            Type = type.ToString();
        }
    }
}
