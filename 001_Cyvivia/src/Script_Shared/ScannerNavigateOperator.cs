/*
 * Registers the content as the Scan handler for its scope. Parsed actions become the body of a
 * function(event) wrapper. Otherwise, content starting with "Javascript:" goes to
 * View.executeOnScan with the event, and anything else goes to View.navigate. On a
 * JavaScriptException the error is logged and the handler is not registered.
 */
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;
using Dorvoza.TE.Util;

namespace Script_Shared
{
    public class ScannerNavigateOperator : AbstractScriptOperator
    {
        public ScannerNavigateOperator(string scope, string content) : base(scope, content) { }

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
                if (IsJavaScript(Content))
                {
                    script = string.Format("(function (event){{ View.executeOnScan(event, {0}); }})", JavaScriptUtil.EncodeJsString(Content, true));
                }
                else
                {
                    script = string.Format("(function (event){{ View.navigate({0}); }})", JavaScriptUtil.EncodeJsString(Content, true));
                }
            }
            try
            {
                log.Debug("Evaluating script: " + script);
                // The as cast yields null for a result that is not a function, and that null is
                // still passed to OnEvent instead of raising an error here.
                FunctionInstance funcInstance = scriptCore.ScriptEngine.Evaluate(script) as FunctionInstance;
                scriptCore.OnEvent(Scope, "Scan", funcInstance);
            }
            catch (JavaScriptException jse)
            {
                log.Error("Scripting Error", jse);
            }
        }
    }
}
