// Stand-in for Odysseus.EL.Util (an expression language library that no registry serves): a context
// that holds the variables and the functions an expression may name.
using System.Collections.Generic;
using System.Reflection;
using Javax.EL;

namespace Odysseus.EL.Util
{
    public class SimpleContext : ELContext
    {
        private readonly Dictionary<string, MethodInfo> _functions = new Dictionary<string, MethodInfo>();
        private readonly Dictionary<string, ValueExpression> _variables = new Dictionary<string, ValueExpression>();

        /// <summary>
        /// Maps prefix:localName to a static method; a null prefix maps the bare name.
        /// </summary>
        public void setFunction(string prefix, string localName, MethodInfo method)
        {
            _functions[(prefix ?? "") + ":" + localName] = method;
        }

        public void setVariable(string name, ValueExpression expression)
        {
            _variables[name] = expression;
        }

        internal MethodInfo GetFunction(string prefix, string localName)
        {
            MethodInfo method;
            return _functions.TryGetValue((prefix ?? "") + ":" + localName, out method) ? method : null;
        }

        internal ValueExpression GetVariable(string name)
        {
            ValueExpression expression;
            return _variables.TryGetValue(name, out expression) ? expression : null;
        }
    }
}
