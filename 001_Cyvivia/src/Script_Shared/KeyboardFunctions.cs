/*
 * Exposes a "Keyboard" object to scripts once Init stores it as a global of the core's script
 * engine. Its enable and toggleVisible entries take a flag and do nothing, and changeKeyboard
 * reports true for any keyboard name.
 */
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;

namespace Script_Shared
{
    public class KeyboardFunctions : ObjectInstance
    {
        public KeyboardFunctions(ScriptEngine engine)
               : base(engine)
        {
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            KeyboardFunctions keyboardFunctions = new KeyboardFunctions(scriptCore.ScriptEngine);
            scriptCore.ScriptEngine.SetGlobalValue("Keyboard", keyboardFunctions);
        }

        [JSFunction(Name = "enable")]
        public void Enable(bool enable)
        {

        }

        [JSFunction(Name = "toggleVisible")]
        public void ToggleVisible(bool visible)
        {

        }

        [JSFunction(Name = "changeKeyboard")]
        public bool ChangeKeyboard(string keyboardName)
        {
            return true;
        }
    }
}
