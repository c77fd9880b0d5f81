/*
 * Registers a Prompt script object on the Jurassic engine, with prompt and promptOptions functions
 * that each return false to the calling script. Init builds the object and sets it as the global
 * "Prompt".
 */
using log4net;
using Jurassic;
using Jurassic.Library;
using ClientLibrary.Scripting.Interfaces;

namespace Velocity.Scripting
{
    internal class PromptFunctions : ObjectInstance, IScriptableObject
    {
        static readonly ILog logger = LogManager.GetLogger("velocity.scripting.PromptFunctions");

        public string Name { get { return "Prompt"; } }

        public PromptFunctions(ScriptEngine engine) : base(engine)
        {
            PopulateFunctions();
        }

        /// <summary>
        /// Setting the global again replaces any earlier Prompt object on the same engine.
        /// </summary>
        public static void Init(ScriptCore scriptCore)
        {
            PromptFunctions promptFunctions = new PromptFunctions(scriptCore.GetScriptEngine<ScriptEngine>());
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Prompt", promptFunctions);
        }

        /// <summary>
        /// Returns false for every call, whatever the arguments.
        /// </summary>
        [JSFunction(Name = "prompt")]
        public bool Prompt(string title, string message, string defaultValue, string format, FunctionInstance resultDelegate)
        {
            return false;
        }

        [JSFunction(Name = "promptOptions")]
        public bool PromptOptions(string title, string message, string options, FunctionInstance resultDelegate)
        {
            return false;
        }
    }
}
