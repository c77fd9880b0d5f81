/*
 * Turns the operator's content into a JavaScript function of one event argument and registers it
 * as the OnLoaded handler for its scope. Content the ActionParser understands is built into the
 * body; anything else is treated as a navigation target passed to View.navigate. Script errors are
 * logged and swallowed, and the handler is then not registered.
 */
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;
using Dorvoza.TE.Util;

namespace Script_Shared
{
    public class OnLoadedOperator : AbstractScriptOperator
    {
        public OnLoadedOperator(string scope, string content) : base(scope, content) { }

        public override void Execute(ScriptCore scriptCore)
        {
            string script = null;
            ActionParser parser = new ActionParser();
            IActionScript actionScript = parser.Parse(Content);
            if (null != actionScript)
            {
                script = string.Format("(function (event){{ {0} }})", actionScript.Build());
            }
            else
            {
                script = string.Format("(function (event){{ View.navigate({0}); }})", JavaScriptUtil.EncodeJsString(Content, true));
            }
            try
            {
                log.Debug("Evaluating script: " + script);
                FunctionInstance funcInstance = scriptCore.ScriptEngine.Evaluate<FunctionInstance>(script);
                scriptCore.OnEvent(Scope, "OnLoaded", funcInstance);
            }
            catch (JavaScriptException jse)
            {
                log.Error("Scripting Error", jse);
            }
        }
    }
}
