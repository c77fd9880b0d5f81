/*
 * Registers a Screen script object whose getText overloads and getCursorPosition return null for
 * every call. Init builds the object and sets it as the global "Screen" on the script core's
 * engine.
 */
using Jurassic;
using Jurassic.Library;

using ClientLibrary.Scripting.Interfaces;

namespace Velocity.Scripting
{
    internal class ScreenFunctions : ObjectInstance, IScriptableObject
    {
        public string Name { get { return "Screen"; } }

        public ScreenFunctions(ScriptEngine engine) : base(engine)
        {
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            ScreenFunctions screenFunctions = new ScreenFunctions(scriptCore.GetScriptEngine<ScriptEngine>());
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Screen", screenFunctions);
        }

        /// <summary>
        /// Both getText overloads share one script name and differ only by the optional length
        /// argument.
        /// </summary>
        [JSFunction(Name = "getText")]
        public string GetText(int nRow, int nColumn)
        {
            return null;
        }

        [JSFunction(Name = "getText")]
        public string GetText(int nRow, int nColumn, int nLength)
        {            
            return null;
        }

        [JSFunction(Name = "getCursorPosition")]
        public object GetCursorPosition()
        {
            return null;
        }
    }

}
