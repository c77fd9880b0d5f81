/*
 * Publishes a Settings global whose set and get methods scripts call by those JSFunction names.
 * Init must run on a core's engine before script code references Settings.
 */
using Jurassic;
using Jurassic.Library;
using log4net;
using Dorvoza.Script;


namespace Script_Shared
{
	public class SettingsFunctions : ObjectInstance
	{
		private static readonly ILog log = LogManager.GetLogger("velocity.scripting.SettingsFunctions");

        public SettingsFunctions(ScriptEngine engine) : base(engine)
        {
            // Registers each JSFunction-marked method as a property of this object, so scripts see
            // them as Settings.set and Settings.get.
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            var settingsFunctions = new SettingsFunctions(scriptCore.ScriptEngine);
            scriptCore.ScriptEngine.SetGlobalValue("Settings", settingsFunctions);
        }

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
