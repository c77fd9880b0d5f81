using System.Collections.Generic;
using Dorvoza.ComponentModel;

namespace ClientLibrary.Scripting.Interfaces
{
    /// <summary>
    /// An object that scripts reach as the global Name.
    /// </summary>
    public interface IScriptableObject
    {
        string Name { get; }
    }

    /// <summary>
    /// A scriptable object that collects the components and function calls that scripts add.
    /// </summary>
    public interface IScriptableObjectWithComponents : IScriptableObject
    {
        IEnumerable<IComponent> Components { get; }
        IEnumerable<IScriptComponent> ScriptComponents { get; }
    }
}
