using System;
using Jurassic;
using Jurassic.Library;
using log4net;
using Dorvoza.Script;
using Dorvoza.TE.Util;

namespace Script_Shared
{
	/// <summary>
	///   Handle a specific key and possibly override its default functionality.
	/// </summary>
	public class OnKeyOperator : AbstractScriptOperator
	{
		/// <summary>
		/// Keycode as given to the constructor. It is embedded unchanged in the event id, so it
		/// must match the id the key event is raised with.
		/// </summary>
		private readonly string _keycode;

		/// <summary>
		/// Create this operator with a scope and function.
		/// </summary>
		/// <param name="scope">The scope for this operator.</param>
		/// <param name="content">The function to invoke when this operator is used.</param>
		/// <param name="keycode">The keycode from the Velocity keys.xml file.</param>
		public OnKeyOperator(string scope, string content, string keycode) : base(scope, content)
		{
			_keycode = keycode;
		}

		/// <summary>
		/// When the event is triggered execution of this function will take place.
		/// </summary>
		/// <param name="scriptCore">The scripting engine.</param>
		public override void Execute(ScriptCore scriptCore)
		{
			string javaScript = null;
			if (javaScript == null)
			{
				var parser = new ActionParser();
				// Action text takes precedence. Only when the parser returns null is the content
				// treated as a navigation target.
				var actionScript = parser.Parse(Content);
				if (actionScript != null)
				{
					// The built action script becomes the body of a one-argument function, so the
					// statements can refer to the key event as "event".
					javaScript = String.Format("(function (event){{ {0} }})", actionScript.Build());
				}
				else if (IsJavaScript(Content))
				{
					// The content is encoded as a quoted JavaScript string literal, so quotes in
					// it cannot end the literal early.
					javaScript = String.Format("(function (event) {{ View.navigate({0}); }})", JavaScriptUtil.EncodeJsString(Content, true, false));
				}
				else
				{
					javaScript = String.Format("(function (event){{ View.navigate({0}); }})", JavaScriptUtil.EncodeJsString(Content, true, false));
				}
			}

			try
			{
				log.Debug("Evaluating script: " + javaScript);
				// Evaluating a parenthesised function expression returns the function object
				// itself. A syntax error raises JavaScriptException, which is logged, and no
				// handler is registered.
				var function = scriptCore.ScriptEngine.Evaluate<FunctionInstance>(javaScript);
				// The event id is built as "OnKey<" + keycode + ">", for example "OnKey<F1>" for
				// keycode "F1".
				scriptCore.OnEvent(Scope, "OnKey<" + _keycode + ">", function);
			}
			catch (JavaScriptException jSe)
			{
				log.Error("Scripting Error", jSe);
			}
		}
	}
}
