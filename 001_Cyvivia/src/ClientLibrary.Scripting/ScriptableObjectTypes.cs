namespace ClientLibrary.Scripting
{
    /// <summary>
    /// The kinds of scriptable object that a client creates; the console creates none.
    /// </summary>
    public enum ScriptableObjectTypes
    {
    }

    /// <summary>
    /// What a client passes when it creates a scriptable object.
    /// </summary>
    public interface ICreationParameters
    {
    }
}
