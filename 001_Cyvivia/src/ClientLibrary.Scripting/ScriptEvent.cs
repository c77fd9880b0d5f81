namespace ClientLibrary.Scripting
{
    /// <summary>
    /// An event that scripts handle with WLEvent.on(Name, handler).
    /// </summary>
    public class ScriptEvent
    {
        /// <summary>
        /// Raised when the host screen is ready, with the screen's values as the event.
        /// </summary>
        public static readonly ScriptEvent TerminalReady = new ScriptEvent("TerminalReady");

        /// <summary>
        /// Raised before a screen is predicted, with the ParseScreen object as the event.
        /// </summary>
        public static readonly ScriptEvent ParseScreen = new ScriptEvent("ParseScreen");

        public ScriptEvent(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
