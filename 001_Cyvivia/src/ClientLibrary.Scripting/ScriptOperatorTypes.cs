namespace ClientLibrary.Scripting
{
    /// <summary>
    /// The configured actions that ScriptCore.CreateScriptOperator turns into event handlers.
    /// </summary>
    public enum ScriptOperatorTypes
    {
        OnAllKeys,
        OnKey,
        OnLoaded,
        OnStartup,
        ScanNavigate,
        ScanProcessed
    }
}
