using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;



using Jurassic;
using Jurassic.Library;

using Script_Shared;
using Dorvoza.ComponentBuilder;
using Dorvoza.ComponentModel;
using ClientLibrary.Scripting.Interfaces;

namespace Dorvoza.Script
{
    /// <summary>
    /// Encapsulates the operation of the Javascript engine.  This class is
    /// responsible for initializing the javascript engine and handing
    /// commands to run or stop a script.
    /// </summary>
    public class ScriptCore
    {
        private readonly IScriptLogger _logger;
        private ObjectInstance _wlEvent;

        /// <summary>
        /// Retrieve the logger used for this script core.
        /// </summary>
        public IScriptLogger Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// Retrieve the script engine used for this script core.
        /// </summary>
        public ScriptEngine ScriptEngine { get; private set; }

        /// <summary>
        /// Configuration information for predictive actions.
        /// </summary>
        public PredictiveConfig PredictiveConfig { get; private set; }

        /// <summary>
        /// Initialize the script core with an asynchronous script engine.
        /// </summary>
        /// <param name="logger">An interface that will be called when information, warning or error information needs to be logged.</param>
        public ScriptCore(IScriptLogger logger)
        {
            ScriptEngine = new ScriptEngine();
            PredictiveConfig = new PredictiveConfig();
            _logger = logger;
        }

        /// <summary>
        /// Create the script core with the provided input stream to the javascript engine.
        /// </summary>
        /// <param name="eventFramework">A stream for event framework.</param>
        /// <param name="logger">An interface that will be called when information, warning or error information needs to be logged.</param>
        /// <returns>A new script core or null if there was a critical error while constructing</returns>
        /// <exception cref="InvalidOperationException">May be thrown if required framework is missing.</exception>
        public static ScriptCore CreateCore(Stream eventFramework, IScriptLogger logger)
        {
            // Log and screen functions are registered before the framework script runs, so the
            // framework can call them while loading.
            var scriptCore = new ScriptCore(logger);
            LogFunctions.Init(scriptCore.ScriptEngine, logger);
            ModernScreenFunctions.Init(scriptCore);

            if (eventFramework != null)
            {
                // The framework stream is read as UTF-8 and is left open. A null stream skips
                // loading, but WLEvent must then already exist.
                var code = new StreamReader(eventFramework, Encoding.UTF8).ReadToEnd();
                scriptCore.ScriptEngine.Execute(code);
            }

            // Every event and scope method depends on WLEvent, so a missing object fails creation
            // here instead of on first use.
            scriptCore._wlEvent = scriptCore.ScriptEngine.GetGlobalValue<ObjectInstance>("WLEvent");
            if (scriptCore._wlEvent == null)
            {
                throw new InvalidOperationException("Cannot find WLEvent object");
            }

            return scriptCore;
        }

        /// <summary>
        /// Execute the javascript from the provided stream.
        /// </summary>
        /// <param name="stream">The input stream.</param>
        public void ExecuteFromStream(Stream stream)
        {
            string code;
            // Disposing the reader also closes the caller's stream.
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                code = reader.ReadToEnd();
            }

            Execute(code);
        }

        /// <summary>
        /// Send an event to the script layer.
        /// </summary>
        /// <param name="eventName">The name of the event to trigger.</param>
        /// <param name="eventValues">The values that should be sent in the event.</param>
        /// <returns>The result of the operations.</returns>
        public bool TriggerEvent(string eventName, Dictionary<string, string> eventValues)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }
            var sw = new Stopwatch();
            sw.Start();

            var eventObj = ScriptEngine.Object.Construct();
            // Values are copied into a new script object, so handlers never see the dictionary
            // itself.
            foreach (var key in eventValues.Keys)
            {
                eventObj[key] = eventValues[key];
            }

            try
            {
                _wlEvent.CallMemberFunction("trigger", eventName, eventObj);

                // Update event values from javascript.
                foreach (var prop in eventObj.Properties)
                {
                    // The value's string form overwrites the entry, so a handler that stores a
                    // number or object turns it into text.
                    eventValues[(string)prop.Key] = prop.Value.ToString();
                }
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[TriggerEvent] Scripting Error", e);
                return false;
            }
            if (_logger != null) _logger.Debug("TriggerEvent", string.Format("Script for '{0}' took {1}ms", eventName, sw.ElapsedMilliseconds));
            return true;
        }

        public bool TriggerEvent(string eventName, ObjectInstance eventObject)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            var sw = new Stopwatch();
            sw.Start();

            try
            {
                // The script object is passed as it is, so handler changes to it are visible to
                // the caller without copying.
                _wlEvent.CallMemberFunction("trigger", eventName, eventObject);
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("TriggerEvent", "Scripting Error", e);
                return false;
            }
            sw.Stop();
            if (_logger != null) _logger.Debug("TriggerEvent", string.Format("Script for '{0}' took {1}ms", eventName, sw.ElapsedMilliseconds));
            return true;
        }

        /// <summary>
        /// Call a function from the given function reference.
        /// </summary>
        /// <param name="funcRef"></param>
        public void CallFunction(FunctionRef funcRef)
        {
            var func = GetFunction(funcRef.FunctionName);
            if (func != null)
            {
                try
                {
                    // Only an ArrayInstance is spread into arguments. Any other Args value results
                    // in a call with no arguments.
                    var args = funcRef.Args as ArrayInstance;
                    if (args != null)
                    {
                        var argValue = new object[args.Length];
                        for (uint i = 0; i < args.Length; i++)
                        {
                            argValue[i] = args[i];
                        }
                        // A null this-value is passed. Script errors are logged, not rethrown, and
                        // a name that does not resolve is ignored.
                        func.Call(Undefined.Value, argValue);
                    }
                    else
                    {
                        func.Call(Undefined.Value, new object[] {});
                    }
                }
                catch (Exception e)
                {
                    if (_logger != null) _logger.Error("CallFunction", "Scripting Error", e);
                }
            }
        }

        /// <summary>
        /// Execute a block of javascript code.
        /// </summary>
        /// <param name="code">The code to execute</param>
        public void Execute(string code)
        {
            try
            {
                ScriptEngine.Execute(code);
            }
            catch (JavaScriptException jse)
            {
                if (_logger != null) _logger.Error("ScriptCore", "[Execute] Scripting Error", jse);
                if (_logger == null) return;
                // Both CRLF and LF are split on, so JavaScriptException line numbers (1-based) map
                // to entries in this array.
                var lines = code.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                // Logs up to three lines on either side of the failing line. Offsets outside the
                // code are skipped by the bounds check.
                for (var i = -3; i <= 3; i++)
                {
                    if (jse.LineNumber + i >= 1 && jse.LineNumber + i - 1 < lines.Length)
                    {
                        if (i == 0)
                        {
                            _logger.Error("ScriptCore", string.Format("  Error on line: {0}> {1}", (jse.LineNumber + i), lines[jse.LineNumber + i - 1]), null);
                        }
                        else
                        {
                            _logger.Error("ScriptCore", string.Format("     Error near: {0}: {1}", (jse.LineNumber + i), lines[jse.LineNumber + i - 1]), null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Execute a function return its result.
        /// </summary>
        /// <param name="code">The code to execute</param>
        /// <returns>An object.</returns>
        public string Evaluate(string code)
        {
            // Unlike Execute, script errors propagate to the caller.
            return ScriptEngine.Evaluate(code).ToString();
        }

        /// <summary>
        /// Enter a particular scope and execute its startup operators.
        /// </summary>
        /// <param name="scopeName">The scope to enter.</param>
        /// <returns>True if the scope was entered. False otherwise.</returns>
        /// <exception cref="InvalidOperationException"></exception>
        public bool EnterScope(string scopeName)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            bool result;
            try
            {
                // The framework's return value is converted with JavaScript truthiness. A script
                // error gives false.
                result = TypeConverter.ToBoolean(_wlEvent.CallMemberFunction("enterScope", scopeName));
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[EnterScope] Scripting Error", e);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Exit a particular scope and execute its shutdown operators.
        /// </summary>
        /// <param name="scopeName">The scope to exit.</param>
        /// <returns>True if the scope was exited. False otherwise.</returns>
        /// <exception cref="InvalidOperationException"></exception>
        public bool ExitScope(string scopeName)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            bool result;
            try
            {
                result = TypeConverter.ToBoolean(_wlEvent.CallMemberFunction("exitScope", scopeName));
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[ExitScope] Scripting Error", e);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Retrieve the key code for a given key.
        /// </summary>
        /// <param name="keyName">The key name</param>
        /// <returns>The keycode.</returns>
        public int GetKeyCode(string keyName)
        {
            return 0;
        }

        /// <summary>
        /// Register a host method and function reference in the given scope.
        /// </summary>
        /// <param name="scope">The scope to use.</param>
        /// <param name="funcRef">The function reference to execute.</param>
        /// <param name="objectInstance">The host object containing the host method.</param>
        /// <param name="functionArguments">The arguments to be passed to the host method.</param>
        public void RegisterScope(string scope, FunctionInstance funcRef, ObjectInstance objectInstance, params object[] functionArguments)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            try
            {
                // Host arguments are wrapped in a script array so the framework receives them as a
                // single parameter.
                var args = ScriptEngine.Array.Construct(functionArguments);
                _wlEvent.CallMemberFunction("registerScope", scope, funcRef, objectInstance, args);
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[RegisterScope] Scripting Error", e);
            }
        }

        /// <summary>
        /// Clean the registry of all scripts registered to this scope.
        /// </summary>
        /// <param name="scope">Scope to remove from the registry.</param>
        public void CleanRegistry(string scope)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            try
            {
                _wlEvent.CallMemberFunction("cleanRegistry", scope);
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[CleanRegistry] Scripting Error", e);
            }
        }

        /// <summary>
        /// Register an event to be executed when it is triggered.
        /// </summary>
        /// <param name="scope">Scope to run when executing,</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="javaScript">The script to execute.</param>
        public void OnEvent(string scope, string eventId, string javaScript)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            try
            {
                // The string becomes the body of a new parameterless function built by the
                // Function constructor. Registration always appends, with addFirst false.
                var function = ScriptEngine.Function.Construct(javaScript);
                _wlEvent.CallMemberFunction("on", eventId, function, scope, false);
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[RegisterScope] Scripting Error", e);
            }
        }

        /// <summary>
        /// Register an event to be executed when it is triggered.
        /// </summary>
        /// <param name="scope">Scope to run when executing,</param>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="funcRef">The script to execute.</param>
        /// <param name="addFirst"></param>
        public void OnEvent(string scope, string eventId, FunctionInstance funcRef, bool addFirst = false)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            try
            {
                // addFirst is passed through to the framework's "on", which decides where the
                // handler goes in the order.
                _wlEvent.CallMemberFunction("on", eventId, funcRef, scope, addFirst);
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[OnEvent] Scripting Error", e);
            }
        }

        /// <summary>
        /// Retrieve the framework object.
        /// </summary>
        /// <returns>the framework object or null if it does not exist yet.</returns>
        public ObjectInstance GetFramework()
        {
            return _wlEvent;
        }

        /// <summary>
        /// Retrieve a function according to its "path" in the global object.
        /// </summary>
        /// <param name="functionName">The fully qualified path in the global object to the given function.</param>
        /// <returns>The function or null if it cannot be found.</returns>
        public FunctionInstance GetFunction(string functionName)
        {
            if (functionName == null) return null;

            // A global holding the whole name is tried first, so a global whose name contains a
            // dot takes precedence.
            FunctionInstance result = ScriptEngine.GetGlobalValue(functionName) as FunctionInstance;
            if (result == null)
            {
                // Get global object
                int idx = functionName.IndexOf(".");
                if (idx == -1)
                {
                    return null;
                }

                string objName = functionName.Substring(0, idx);
                var globalObj = ScriptEngine.GetGlobalValue(objName) as ObjectInstance;
                if (globalObj == null)
                {
                    return null;
                }

                // The name is split only at the first dot. "A.b.c" looks up the property "b.c" on
                // A and does not walk nested objects.
                string fName = functionName.Substring(idx + 1);
                if (globalObj.HasProperty(fName))
                {
                    result = globalObj.GetPropertyValue(fName) as FunctionInstance;
                }
            }
            return result;
        }

        /// <summary>
        /// Retrieve an object reference using the given a fully qualified identifier.
        /// </summary>
        /// <param name="identifier">An identifier into the global namespace.</param>
        /// <returns>The object referred to by the identifier.</returns>
        public ObjectInstance GetObject(string identifier)
        {
            if (identifier == null) return null;

            var result = ScriptEngine.GetGlobalValue(identifier) as ObjectInstance;
            if (result == null)
            {
                // Get global object
                int idx = identifier.IndexOf(".");
                if (idx == -1)
                {
                    return null;
                }
                string objName = identifier.Substring(0, idx);
                // As in GetFunction, "A.b" looks up the property "b" on the global A.
                result = (ScriptEngine.GetGlobalValue(objName) as ObjectInstance)?.GetPropertyValue(identifier.Substring(idx + 1)) as ObjectInstance;
            }
            return result;
        }

        /// <summary>
        /// Check to see if the named event exists.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <returns>True if the event has been registered false otherwise.</returns>
        public bool HasEvent(string eventName)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            bool result;
            try
            {
                result = TypeConverter.ToBoolean(_wlEvent.CallMemberFunction("hasEvent", eventName));
            }
            catch (Exception e)
            {
                if (_logger != null) _logger.Error("Session", "[HasEvent] Scripting Error", e);
                return false;
            }
            return result;
        }
    }
}
