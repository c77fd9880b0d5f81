namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// The kind of a component, as Component.GetComponentType reports it.
    /// </summary>
    public enum ComponentType
    {
        Empty,
        Template,
        Workflow,
        SpanGroup,
        Table,
        Logo,
        Header,
        Footer,
        DataLabel,
        DataValue,
        Field,
        MenuItem,
        Button,
        Shortcut,
        Image,
        ErrorMessage,
        WarningMessage,
        InfoMessage
    }
}
