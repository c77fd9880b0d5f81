namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// Marks what a parse-screen script adds to a template besides its components.
    /// </summary>
    public interface IScriptComponent
    {
    }
}
