namespace Dorvoza.Script
{
    /// <summary>
    /// A configured action that registers its handler in this script core.
    /// </summary>
    public interface IScriptOperator
    {
        void Execute(ScriptCore scriptCore);
    }
}
