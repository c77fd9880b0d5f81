/*
 * Exposes a script global named Session whose methods come from the [JSFunction] members of this
 * ObjectInstance. PopulateFunctions in the constructor turns those members into script properties.
 * Init builds the object on the core's engine and installs it, replacing any existing Session
 * global.
 */
using ClientLibrary.Scripting;
using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;
using log4net;

namespace Velocity.Scripting
{
    internal class SessionFunctions : ObjectInstance, IScriptableObject
    {
        private static readonly ILog log = LogManager.GetLogger("velocity.scripting.LogFunctions");

        public string Name => "Session";

        public SessionFunctions(ScriptEngine engine)
            : base(engine)
        {
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            var sessionFunctions = new SessionFunctions(scriptCore.GetScriptEngine<Jurassic.ScriptEngine>());
            scriptCore.GetScriptEngine<Jurassic.ScriptEngine>().SetGlobalValue("Session", sessionFunctions);
        }

        [JSFunction(Name = "disconnect")]
        public void Disconnect()
        {
        }
    }
}
