namespace ClientLibrary.Scripting
{
    /// <summary>
    /// A named scope: entering it runs what scripts registered for it, and leaving it drops the
    /// handlers registered in it.
    /// </summary>
    public class ScriptScope
    {
        public static readonly ScriptScope Session = new ScriptScope("session");
        public static readonly ScriptScope BeforeSession = new ScriptScope("beforeSession");

        public ScriptScope(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
