/*
 * Registers the content as the OnStartup handler for its scope, using the same one-argument
 * function wrapper as the OnLoaded operator: parsed actions become the body, and unparsed content
 * becomes a View.navigate target.
 */
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;
using Dorvoza.TE.Util;

namespace Script_Shared
{
    public class OnStartupOperator : AbstractScriptOperator
    {
        public OnStartupOperator(string scope, string content) : base(scope, content) { }

        public override void Execute(ScriptCore scriptCore)
        {
            string script = null;
            ActionParser parser = new ActionParser();
            IActionScript actionScript = parser.Parse(Content);
            if (null != actionScript)
            {
                // {{ and }} are escaped braces, so the result reads (function (event){ ...built
                // actions... }).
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
                scriptCore.OnEvent(Scope, "OnStartup", funcInstance);
            }
            catch (JavaScriptException jse)
            {
                // Only JavaScriptException is caught; other exceptions from evaluation or OnEvent
                // reach the caller.
                log.Error("Scripting Error", jse);
            }
        }
    }
}
