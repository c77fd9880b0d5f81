// Stand-in for the Javax.EL expression language API (a port of Java EL), which no registry serves.
// Only the members that the project calls are here; Odysseus.EL.ExpressionFactoryImpl does the work.
using System;

namespace Javax.EL
{
    /// <summary>
    /// The context an expression is evaluated in: its variables and functions.
    /// </summary>
    public abstract class ELContext
    {
    }

    /// <summary>
    /// A parsed expression that gives a value of its expected type.
    /// </summary>
    public abstract class ValueExpression
    {
        public abstract object getValue(ELContext context);
    }

    public abstract class ExpressionFactory
    {
        public static ExpressionFactory newInstance()
        {
            return new Odysseus.EL.ExpressionFactoryImpl();
        }

        /// <summary>
        /// Parses "${...}" text, or plain text taken as a literal, into an expression whose value is
        /// coerced to expectedType.
        /// </summary>
        public abstract ValueExpression createValueExpression(ELContext context, string expression, Type expectedType);

        /// <summary>
        /// Wraps a fixed value, coerced to expectedType.
        /// </summary>
        public abstract ValueExpression createValueExpression(object instance, Type expectedType);
    }

    public class ELException : Exception
    {
        public ELException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
