/*
 * Exposes a Session object to scripts as a global. Init builds it over the core's engine and
 * publishes it, after which script code can call Session.disconnect().
 */
using Jurassic;
using Jurassic.Library;
using log4net;
using Dorvoza.Script;



namespace Script_Shared
{
    public class SessionFunctions : ObjectInstance
    {
	    private static readonly ILog log = LogManager.GetLogger("velocity.scripting.LogFunctions");

        public SessionFunctions(ScriptEngine engine) : base(engine)
        {
            // Registers each JSFunction-marked method as a property of this object under its given
            // name.
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            var sessionFunctions = new SessionFunctions(scriptCore.ScriptEngine);
            // Replaces any earlier global of that name.
            scriptCore.ScriptEngine.SetGlobalValue("Session", sessionFunctions);
        }

        [JSFunction(Name = "disconnect")]
        public void Disconnect()
        {
        }
    }
}
