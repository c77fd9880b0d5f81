/*
 * Base for script operators: it stores the scope and content given at construction, shares one
 * logger across subclasses, and offers an overridable Execute that does nothing by default plus a
 * case-insensitive "Javascript:" prefix check.
 */
using log4net;
using Dorvoza.Script;
using Dorvoza.TE.Util;

namespace Script_Shared
{
    public abstract class AbstractScriptOperator : IScriptOperator
    {
        protected static readonly ILog log = LogManager.GetLogger("velocity.scripting.ScriptOperator");

        public string Content { get; private set; }

        public string Scope { get; private set;}

        protected AbstractScriptOperator(string scope, string content)
        {
            Scope = scope;
            Content = content;
        }

        public virtual void Execute(ScriptCore scriptCore) 
        {
        }

        protected bool IsJavaScript(string s)
        {
            return s.StartsWith("Javascript:", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
