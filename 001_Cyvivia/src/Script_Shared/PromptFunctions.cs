/*
 * Registers a "Prompt" global for scripts once Init runs. prompt and promptOptions return false
 * for any input and never call resultDelegate, so a script gets no answer through the callback.
 */
using System;
using Jurassic;
using Jurassic.Library;

using log4net;

using Dorvoza.Parser;
using Dorvoza.Script;
using Dorvoza.Screen;
using Dorvoza.ComponentModel;

namespace Script_Shared
{
    public class PromptFunctions : ObjectInstance
    {
        private static readonly ILog logger = LogManager.GetLogger("velocity.scripting.PromptFunctions");

        /// <summary>
        /// PopulateFunctions maps each JSFunction-marked method to a script property named by its
        /// Name, e.g. Prompt becomes prompt.
        /// </summary>
        public PromptFunctions(ScriptEngine engine)
            : base(engine)
        {
            this.PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            PromptFunctions promptFunctions = new PromptFunctions(scriptCore.ScriptEngine);
            scriptCore.ScriptEngine.SetGlobalValue("Prompt", promptFunctions);
        }

        [JSFunction(Name = "prompt")]
        public bool Prompt(String title, String message, String defaultValue, String format, FunctionInstance resultDelegate)
        {
            return false;
        }

        [JSFunction(Name = "promptOptions")]
        public bool PromptOptions(String title, String message, String options, FunctionInstance resultDelegate)
        {
            return false;
        }
    }
}
