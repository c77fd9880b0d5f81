/*
 * Declares the callback type that runs on each matching call node.
 */
using NUglify;
using NUglify.JavaScript;
using NUglify.JavaScript.Syntax;
using NUglify.JavaScript.Visitors;

namespace Dorvoza.ScriptFramework
{
    internal delegate void FunctionFixup(CallExpression node);
}
