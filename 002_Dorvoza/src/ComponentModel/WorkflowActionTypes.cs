namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// The kinds of workflow action. The order is the index shown in the workflow editor.
    /// </summary>
    public enum WorkflowActionTypes
    {
        Speak,
        Listen,
        Logic,
        Control,
        Data
    }
}
