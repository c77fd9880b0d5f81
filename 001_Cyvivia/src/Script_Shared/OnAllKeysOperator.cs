using System;
using Jurassic;
using Jurassic.Library;
using log4net;
using Dorvoza.Script;
using Dorvoza.TE;
using Dorvoza.TE.Util;

namespace Script_Shared
{
	/// <summary>
	///   Handle all keys and possibly override their default functionality.
	/// </summary>
	public class OnAllKeysOperator : AbstractScriptOperator
	{
		/// <summary>
		/// Create this operator with a scope and function.
		/// </summary>
		/// <param name="scope">The scope for this operator.</param>
		/// <param name="content">The function to invoke when this operator is used.</param>
		public OnAllKeysOperator(string scope, string content) : base(scope, content)
		{
		}

		/// <summary>
		/// When the event is triggered execution of this operator will take place.
		/// </summary>
		/// <param name="scriptCore">The scripting engine.</param>
		public override void Execute(ScriptCore scriptCore)
		{
			string javaScript = null;
			if (javaScript == null)
			{
				// Script content is not run here. It is passed as a string to
				// View.executeOnAllKeys, which fills its placeholders with the key id when the
				// event fires.
				if (IsJavaScript(Content))
				{
					// The event object is forwarded as the first argument so that
					// View.executeOnAllKeys can read its "keyCode" property.
					javaScript = String.Format("(function (event) {{ View.executeOnAllKeys(event, {0}); }})", JavaScriptUtil.EncodeJsString(Content, true, false));
				}
				else
				{
					javaScript = String.Format("(function (event){{ View.navigate({0}); }})", JavaScriptUtil.EncodeJsString(Content, true, false));
				}
			}

			try
			{
				log.Debug("Evaluating script: " + javaScript);
				// A syntax error is caught as JavaScriptException and only logged, so no handler
				// is registered for the "Key" event.
				var function = scriptCore.ScriptEngine.Evaluate<FunctionInstance>(javaScript);
				// All-keys handlers are registered under the single id "Key", while per-key
				// handlers use "OnKey<code>".
				scriptCore.OnEvent(Scope, "Key", function);
			}
			catch (JavaScriptException jSe)
			{
				log.Error("Scripting Error", jSe);
			}
		}
	}
}
