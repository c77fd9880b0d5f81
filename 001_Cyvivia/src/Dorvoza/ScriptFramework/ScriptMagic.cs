/*
 * Parses a JavaScript source into an NUglify syntax tree, then queries or edits calls to a named
 * function in that tree and prints it back as text. Parse must run first, because every other
 * instance method walks the stored block. Each query or edit builds a FindFunctionCall, which
 * visits every call expression and hands the ones that MatchProperty accepts to a lambda that
 * reads or rewrites the call. The static helpers convert between a script name and its call text
 * and look a script up by function name.
 */
using System;
using System.Collections.Generic;
using NUglify;
using NUglify.JavaScript;
using NUglify.JavaScript.Syntax;
using NUglify.JavaScript.Visitors;

namespace Dorvoza.ScriptFramework
{
    public class ScriptMagic
    {
        /// <summary>
        /// Tree produced by the last Parse call; the edits below change it in place, and GetScript
        /// prints its current state.
        /// </summary>
        private BlockStatement _codeBlock;

        public void Parse(string javaScript)
        {
            var parser = new JSParser();
            _codeBlock = parser.Parse(javaScript);
        }

        /// <summary>
        /// The lambda overwrites value on each match, so the result comes from the last matching
        /// call whose argument there is a constant, or null if there is none.
        /// </summary>
        public string GetParameter(string functionName, int argumentPosition)
        {
            string value = null;

            new FindFunctionCall(functionName, node =>
                {
                    var constantWrapper = node.Arguments[argumentPosition] as ConstantWrapper;

                    if (constantWrapper != null)
                        value = Convert.ToString(constantWrapper.Value);
                }).Visit(_codeBlock);

            return value;
        }

        /// <summary>
        /// Replaces the argument with a new string constant only where an argument already exists
        /// at that position; the source context holds the escaped text of the value.
        /// </summary>
        public void UpdateParameter(string functionName, int argumentPosition, object value)
        {
            new FindFunctionCall(functionName, node =>
                {
                    if (node.Arguments[argumentPosition] != null)
                    {
                        var context = new SourceContext(new DocumentContext(ConstantWrapper.EscapeString(value as string, false, false, false)));
                        AstNode wrapper = new ConstantWrapper(value, PrimitiveType.String, context);
                        node.Arguments[argumentPosition] = wrapper;
                    }
                }).Visit(_codeBlock);
        }

        /// <summary>
        /// Each matching call is detached by replacing it with null in its parent; a call without a
        /// parent is left in place.
        /// </summary>
        public void RemoveFunctionCall(string functionName)
        {
            new FindFunctionCall(functionName, node =>
                {
                    var parent = node.Parent;
                    if (parent != null)
                        parent.ReplaceChild(node, null);
                }).Visit(_codeBlock);
        }

        /// <summary>
        /// Only a callee that is a plain name is renamed, so a call made through a member such as
        /// a.b() keeps its callee.
        /// </summary>
        public void UpdateFunctionCall(string oldName, string newName)
        {
            new FindFunctionCall(oldName, node =>
                {
                    var context = new SourceContext(new DocumentContext(ConstantWrapper.EscapeString(newName, false, false, false)));
                    var lookup = node.Function as LookupExpression;
                    if (lookup != null)
                        node.Function = new LookupExpression(context)
                        {
                            Name = newName,
                            RefType = ReferenceType.Function
                        };
                }).Visit(_codeBlock);
        }

        /// <summary>
        /// The "*" mask matches only calls through a bare name that is not bound to a declared
        /// field, so this lists each such call, once per call site, in visit order.
        /// </summary>
        public List<string> ListFunctionCalls()
        {
            var calls = new List<string>();
            new FindFunctionCall("*", node =>
                {
                    var lookup = node.Function as LookupExpression;
                    if (lookup != null)
                        calls.Add(lookup.Name);
                }).Visit(_codeBlock);

            return calls;
        }

        /// <summary>
        /// Prints readable, unminified, multi-line code with local and function names kept, so the
        /// output can be edited by hand again.
        /// </summary>
        public string GetScript()
        {
            var settings = new CodeSettings {
                MinifyCode = false,
                LocalRenaming = LocalRenaming.KeepAll,
                OutputMode = OutputMode.MultipleLines,
                Format = JavaScriptFormat.Normal,
                SourceMode = JavaScriptSourceMode.Program,
                PreserveFunctionNames = true,
                PreserveImportantComments = true
            };

            return OutputVisitor.Apply(_codeBlock, settings);
        }

        /// <summary>
        /// For example "init" becomes "init();".
        /// </summary>
        public static String GetFunctionCall(String scriptName)
        {
            if(String.IsNullOrEmpty(scriptName))
                return null;
            
            return scriptName + "();";
        }

        /// <summary>
        /// "init();" gives "init", since "()" is found at index 4; text that has no "()", or has it
        /// at index 0, is returned unchanged.
        /// </summary>
        public static String GetFunctionName(String functionCall)
        {
            if(String.IsNullOrEmpty(functionCall))
                return null;

            var index = functionCall.IndexOf("()");
            if (index > 0)
                return functionCall.Substring(0, index);

            return functionCall;
        }

        /// <summary>
        /// Compares names with ordinal, case-sensitive equality and returns the first hit, or null.
        /// </summary>
        public static ScriptWithScope FindScript(List<ScriptWithScope> scripts, string functionName)
        {
            if (String.IsNullOrEmpty(functionName))
                return null;

            foreach (ScriptWithScope aScript in scripts)
                if (aScript.FunctionName == functionName)
                    return aScript;
            return null;
        }
    }

    /// <summary>
    /// Walks the whole tree and runs the callback on each call whose callee matches the dotted name
    /// or mask.
    /// </summary>
    class FindFunctionCall : TreeVisitor
    {
        private readonly FunctionFixup _functionFixup;
        private readonly MatchProperty _matchName;

        public FindFunctionCall(string functionName, FunctionFixup functionFixup)
        {
            _functionFixup = functionFixup;
            _matchName = new MatchProperty(functionName);
        }

        public override void Visit(CallExpression node)
        {
            if(_matchName.Match(node))
                _functionFixup(node);

            // The callback runs before the call's children are visited, so nested calls such as b
            // in a(b()) are also checked.
            base.Visit(node);
        }
    }

    /// <summary>
    /// Checks whether a call's callee spells a dotted name by walking it from the last part to the
    /// first. For "console.log", m_index starts at 1: the member "log" equals m_parts[1], so the
    /// index drops to 0 and the root lookup "console" must equal m_parts[0]. A lone "*" matches any
    /// bare-name callee that is not bound to a declared field.
    /// </summary>
    class MatchProperty : TreeVisitor
    {
        private readonly String[] m_parts;
        private int m_index;
        private bool m_isMatch;

        /// <summary>
        /// m_parts is set only when every part before any "*" is a valid JavaScript identifier.
        /// </summary>
        public MatchProperty(String identifier)
        {
            var parts = identifier.Split('.');

            var valid = true;

            foreach (var part in parts)
            {
                // we manually validate the mask
                if ("*".Equals(part))
                    break;

                if (!JSScanner.IsValidIdentifier(part))
                {
                    valid = false;
                    break;
                }
            }

            if (valid)
                m_parts = parts;
        }

        public bool Match(AstNode node)
        {
            // Match resets its state on each call, so a single instance can test many nodes in
            // turn.
            m_index = m_parts.Length - 1;
            m_isMatch = false;

            if (node != null)
                node.Accept(this);

            return m_isMatch;
        }

        public override void Visit(CallExpression node)
        {
            if (node != null)
                node.Function.Accept(this);
        }

        public override void Visit(MemberExpression node)
        {
            if ((node != null) && (m_index > 0))
            {
                // A mismatch stops the walk here, so m_isMatch stays false.
                if (string.CompareOrdinal(node.Name, m_parts[m_index--]) == 0)
                    node.Root.Accept(this);
            }
        }

        public override void Visit(LookupExpression node)
        {
            if ((node != null) && (0 == m_index))
            {
                // A member chain reaches this point only after all its names have matched, so "*"
                // with index 0 can match only a callee that is a single bare name.
                if ("*".Equals(m_parts[0]) && (node.VariableField == null || node.VariableField.FieldType == FieldType.UndefinedGlobal))
                {
                    m_isMatch = true;
                    return;
                }

                if (string.CompareOrdinal(node.Name, m_parts[0]) == 0)
                {
                    var field = node.VariableField;
                    // Only names that resolve to globals, or to nothing, count, so a call to a
                    // locally declared function with the same name is not matched.
                    if (field == null || field.FieldType == FieldType.UndefinedGlobal || field.FieldType == FieldType.Global)
                        m_isMatch = true;
                }
            }
        }

        /// <summary>
        /// Looks through parentheses, so (f)() matches like f().
        /// </summary>
        public override void Visit(GroupingOperator node)
        {
            if (node != null && node.Operand != null) 
                node.Operand.Accept(this);
        }
    }
}
