/*
 * Builds the handler the same way as the Scan operator but registers it as the AfterScan handler.
 * Parsed actions form the function body, "Javascript:" content in any case goes with the event to
 * View.executeOnScan, and other content goes to View.navigate.
 */
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;
using Dorvoza.TE.Util;

namespace Script_Shared
{
    public class ScannerProcessedOperator : AbstractScriptOperator
    {
        public ScannerProcessedOperator(string scope, string content) : base(scope, content) { }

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
                // The prefix test runs only when ActionParser returns null, so content it can
                // parse is never checked for the prefix.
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
                FunctionInstance funcInstance = scriptCore.ScriptEngine.Evaluate(script) as FunctionInstance;
                scriptCore.OnEvent(Scope, "AfterScan", funcInstance);
            }
            catch (JavaScriptException jse)
            {
                // Only script errors are caught and logged; the AfterScan handler is then left
                // unregistered.
                log.Error("Scripting Error", jse);
            }
        }
    }
}
