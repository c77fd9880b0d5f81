/*
 * Registers a "Screen" global once Init runs, offering getText with and without a length plus
 * getCursorPosition; all three return null whatever the arguments.
 */
using System;
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;

namespace Script_Shared
{
    public class ScreenFunctions : ObjectInstance
    {
        public ScreenFunctions(ScriptEngine engine)
            : base(engine)
        {
            this.PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            ScreenFunctions screenFunctions = new ScreenFunctions(scriptCore.ScriptEngine);
            scriptCore.ScriptEngine.SetGlobalValue("Screen", screenFunctions);
        }

        [JSFunction(Name = "getText")]
        public string GetText(int nRow, int nColumn)
        {
            return null;
        }

        /// <summary>
        /// Shares the getText name with the two-argument form; the number of arguments a script
        /// passes selects the overload.
        /// </summary>
        [JSFunction(Name = "getText")]
        public string GetText(int nRow, int nColumn, int nLength)
        {
            return null;
        }

        [JSFunction(Name = "getCursorPosition")]
        public Object GetCursorPosition()
        {
            return null;
        }
    }
}
