/*
 * Exposes a script global named Settings with get and set methods, generated from the [JSFunction]
 * members by PopulateFunctions in the constructor.
 */
using ClientLibrary.Scripting;
using Jurassic;
using Jurassic.Library;
using log4net;

namespace Velocity.Scripting
{
    internal class SettingsFunctions : ObjectInstance, ClientLibrary.Scripting.Interfaces.IScriptableObject
    {
        private static readonly ILog log = LogManager.GetLogger("velocity.scripting.SettingsFunctions");

        public string Name => "Settings";

        public SettingsFunctions(ScriptEngine engine)
            : base(engine)
        {
            PopulateFunctions();
        }

        /// <summary>
        /// Builds the object on the core's engine and overwrites any global already named Settings;
        /// scripts can only call Settings.get or Settings.set after this has run.
        /// </summary>
        public static void Init(ScriptCore scriptCore)
        {
            var settingsFunctions = new SettingsFunctions(scriptCore.GetScriptEngine<ScriptEngine>());
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Settings", settingsFunctions);
        }

        /// <summary>
        /// Called from script as Settings.set(name, value); the engine converts the script
        /// arguments to the declared string parameters.
        /// </summary>
        [JSFunction(Name = "set")]
        public bool Set(string setting, string value)
        {
            return false;
        }

        [JSFunction(Name = "get")]
        public string Get(string setting)
        {
            return null;
        }
    }
}
