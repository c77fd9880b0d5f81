/*
 * Gives scripts a global "Logger" object whose five methods forward a message to the supplied
 * IScriptLogger under one fixed tag. Init builds the object and registers it with the engine. When
 * the logger is null, every method does nothing.
 */
using Jurassic;
using Jurassic.Library;
using ClientLibrary.Scripting.Interfaces;

namespace Velocity.Scripting
{
    internal class LogParameters
    {
        public ScriptEngine ScriptEngine { get; set; }
        public IScriptLogger Logger { get; set; }
    }

    internal class LogFunctions : ObjectInstance, IScriptableObject
    {
        private const string LoggerTag = "JavaScript Log";

        private IScriptLogger _logger;

        public string Name => "Logger";

        /// <summary>
        /// PopulateFunctions binds the JSFunction-marked methods so scripts can call them.
        /// </summary>
        internal LogFunctions(ScriptEngine scriptEngine, IScriptLogger logger)
            : base(scriptEngine)
        {
            PopulateFunctions();
            _logger = logger;
        }

        public static void Init(ScriptEngine scriptEngine, IScriptLogger logger)
        {
            var logFunctions = new LogFunctions(scriptEngine, logger);
            scriptEngine.SetGlobalValue("Logger", logFunctions);
        }

        [JSFunction(Name = "verbose")]
        public void Verbose(string message)
        {
            _logger?.Verbose(LoggerTag, message);
        }

        [JSFunction(Name = "debug")]
        public void Debug(string message)
        {
            _logger?.Debug(LoggerTag, message);
        }

        [JSFunction(Name = "info")]
        public void Info(string message)
        {
            _logger?.Info(LoggerTag, message);
        }

        [JSFunction(Name = "warning")]
        public void Warning(string message)
        {
            // The script-side name "warning" maps onto the logger's Warn method.
            _logger?.Warn(LoggerTag, message);
        }

        [JSFunction(Name = "error")]
        public void Error(string message)
        {
            _logger?.Error(LoggerTag, message);
        }
    }
}
