namespace ClientLibrary.Scripting.Interfaces
{
    /// <summary>
    /// A configured action that registers its handler in a script core.
    /// </summary>
    public interface IScriptOperator
    {
        void Execute(IScriptCore scriptCore);
    }

    public interface IScriptCoreFactory
    {
        IScriptCore CreateScriptCore(IOCRegistry.Client.Interfaces.IPlatformContext platformContext, IScriptLogger logger);
    }
}
