/*
 * Writes scripts out as JavaScript text. Each script becomes a function declaration holding its
 * parameter names and body. Unless IgnoreScope is set, this is followed by one registration call
 * per scope. Scopes whose identifier starts with "!" are event handlers and go through WLEvent.on.
 * All other scopes go through WLEvent.registerScope. Argument values are taken from the scope or
 * from parameter defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorvoza.ScriptFramework;

namespace Dorvoza.ScriptIO
{
    public static class ScriptIO
    {
        /// <summary>
        /// The eventObject parameter depends only on the scopes, so it is declared even when
        /// IgnoreScope suppresses registration.
        /// </summary>
        public static void WrapperScriptList(List<ScriptWithScope> scripts, TextWriter output)
        {
            foreach (ScriptWithScope scriptWithScope in scripts)
            {
                output.Write("function ");
                output.Write(scriptWithScope.FunctionName);
                output.Write("(");
                if (scriptWithScope.Parameters != null)
                    for (var i = 0; i < scriptWithScope.Parameters.Count; i++)
                    {
                        output.Write("{0}", scriptWithScope.Parameters[i].VariableName);
                        if (i + 1 != scriptWithScope.Parameters.Count)
                            output.Write(",");
                    }

                // Event handlers pass the event object as a trailing argument, so the declaration
                // gains a matching parameter whenever any scope is an event; it is the only one
                // when the script has no parameters.
                if (scriptWithScope.Scopes.Any(s => s.ScopeIdentifier.StartsWith("!")))
                    output.Write(scriptWithScope.Parameters?.Count > 0 ? ", eventObject" : "eventObject");

                output.WriteLine(") {");
                output.WriteLine(scriptWithScope.ScriptText);
                output.WriteLine("}");

                // Declarations for all scripts come before their registrations, so every
                // registration names a function that has already been written.
                if (!scriptWithScope.IgnoreScope)
                    foreach (ScriptScope scope in scriptWithScope.Scopes)
                    {
                        if (scope.ScopeIdentifier.StartsWith("!"))
                            RegisterEvent(scriptWithScope, scope, output);
                        else
                            RegisterScope(scriptWithScope, scope, output);
                    }
            }
        }

        /// <summary>
        /// For scope "!click" and one argument 5, this writes WLEvent.on("click",
        /// function(eventObject){fn(5, eventObject);});. The name comes after the "!" is stripped,
        /// and the event object is passed last.
        /// </summary>
        private static void RegisterEvent(ScriptWithScope script, ScriptScope scope, TextWriter output)
        {
            output.Write("WLEvent.on(\"" + scope.ScopeIdentifier.Substring(1) + "\", function(eventObject){" +
                         script.FunctionName + "(");
            WriteParameters(script, scope, output);
            output.Write(script.Parameters?.Count > 0 ? ", eventObject);});" : "eventObject);});");
        }

        /// <summary>
        /// Writes WLEvent.registerScope("id",fn,null,[args]); on one line, with the arguments from
        /// WriteParameters.
        /// </summary>
        private static void RegisterScope(ScriptWithScope script, ScriptScope scope, TextWriter output)
        {
            output.Write("WLEvent.registerScope(\"");
            output.Write(scope.ScopeIdentifier);
            output.Write("\",");
            output.Write(script.FunctionName);
            output.Write(",");
            output.Write("null");
            output.Write(",[");
            WriteParameters(script, scope, output);
            output.WriteLine("]);");
        }

        /// <summary>
        /// Values come from the scope by position; a parameter with no matching scope value writes
        /// its DefaultValue.
        /// </summary>
        private static void WriteParameters(ScriptWithScope script, ScriptScope scope, TextWriter output)
        {
            // With parameters a and b, scope values ["1"], b's default "x", and b a string type,
            // this writes 1,"x".
            for (var i = 0; i < (script.Parameters?.Count ?? 0); i++)
            {
                ScriptParameter parameter = script.Parameters[i];
                var actualValue =
                    (scope.ParameterValues.Count > i) ? scope.ParameterValues[i] : parameter.DefaultValue;
                if (parameter.StringType)
                    WriteQuotedString(actualValue, output);
                else
                    output.Write(actualValue);
                if (i != script.Parameters.Count - 1)
                    output.Write(",");
            }
        }

        /// <summary>
        /// Wraps the text in double quotes, escaping only double quotes and backslashes with a
        /// backslash; all other characters are written unchanged.
        /// </summary>
        private static void WriteQuotedString(string str, TextWriter output)
        {
            output.Write("\"");
            foreach (var c in str)
                if (c == '"')
                    output.Write("\\\"");
                else if (c == '\\')
                    output.Write("\\\\");
                else
                    output.Write(c);
            output.Write("\"");
        }
    }
}
