using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;

namespace Velocity.Scripting
{
    internal class KeyboardFunctions : ObjectInstance, IScriptableObject
    {
        public string Name => "Keyboard";

        public KeyboardFunctions(ScriptEngine engine)
            : base(engine)
        {
            PopulateFunctions();
            CreateKeyState(engine);
        }

        public static void Init(ScriptCore scriptCore)
        {
            // The instance is registered as the global "Keyboard", so scripts call its methods as
            // Keyboard.enable(...) and the like.
            var keyboardFunctions = new KeyboardFunctions(scriptCore.GetScriptEngine<ScriptEngine>());
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Keyboard", keyboardFunctions);
        }

        /// <summary>
        /// Exposes a global KeyState object of read-only flag values that scripts combine by adding
        /// them. For example, shift + ctrlLeft = 1 + 8192 = 8193. The distinct powers of two keep
        /// any such sum unambiguous.
        /// </summary>
        private void CreateKeyState(ScriptEngine engine)
        {
            ObjectInstance keyState = engine.Object.Construct();
            // The Sealed attribute keeps scripts from overwriting or deleting these values.
            keyState.DefineProperty("none", new PropertyDescriptor(0, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("shift", new PropertyDescriptor(1, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("alt", new PropertyDescriptor(2, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("sym", new PropertyDescriptor(4, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("func", new PropertyDescriptor(8, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("altLeft", new PropertyDescriptor(16, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("altRight", new PropertyDescriptor(32, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("shiftLeft", new PropertyDescriptor(64, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("shiftRight", new PropertyDescriptor(128, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("ctrl", new PropertyDescriptor(4096, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("ctrlLeft", new PropertyDescriptor(8192, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("ctrlRight", new PropertyDescriptor(16384, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("meta", new PropertyDescriptor(65536, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("metaLeft", new PropertyDescriptor(131072, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("metaRight", new PropertyDescriptor(262144, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("capsLock", new PropertyDescriptor(1048576, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("numLock", new PropertyDescriptor(2097152, PropertyAttributes.Sealed), true);
            keyState.DefineProperty("scrollLock", new PropertyDescriptor(4194304, PropertyAttributes.Sealed), true);

            engine.SetGlobalValue("KeyState", keyState);
        }

        #region JavaScript Functions

        /// <summary>
        /// Enables or disables a keyboard.
        /// Note:   Java's keyboard is always disabled when it has focus.  This causes
        ///         several problems with logic in scripts using the Keyboard object.
        /// </summary>
        /// <param name="enable">True to enable a keyboard.</param>
        [JSFunction(Name = "enable")]
        public void Enable(bool enable)
        { }

        /// <summary>
        /// Enables your on screen keyboard to be visible if it supports selectively
        /// hiding the keyboard.
        /// </summary>
        /// <param name="visible">True to show the keyboard.</param>
        [JSFunction(Name = "toggleVisible")]
        public void ToggleVisible(bool visible)
        { }

        /// <summary>
        /// Changes the default keyboard.
        /// </summary>
        [JSFunction(Name = "changeKeyboard")]
        public bool ChangeKeyboard(string keyboardName)
        {
            // Always reports success, whatever keyboard name is given.
            return true;
        }

        /// <summary>
        /// Maps the scan code of a key on your keyboard to the scan code that
        /// the Velocity Client JavaScript will receive.  This effectively allows you to
        /// make new keys or remap the ENTER key.
        /// </summary>
        /// <param name="systemKeyCode">The scan code of the key you wish to remap.</param>
        /// <param name="filterKeyState">
        /// The meta key state, or combination of states that you can filter on.  To filter on more than one state
        /// pass in the addition of each state's code.
        /// </param>
        /// <param name="enabledKeyState">The meta key state for the new meta state mapping to be enabled.</param>
        /// <param name="velocityKeyCode">The scan code you would like the Velocity Client to receive.</param>
        [JSFunction(Name = "mapKeypress")]
        public void MapKeypress(int systemKeyCode, int filterKeyState, int enabledKeyState, int velocityKeyCode)
        { }

        #endregion JavaScript Functions
    }
}
