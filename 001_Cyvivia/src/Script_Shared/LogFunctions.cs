/*
 * Gives scripts a global "Logger" whose verbose, debug, info, warning and error functions forward
 * the message to the host's IScriptLogger under one fixed tag. Init builds the object and
 * registers it on the engine; with a null logger each call is silently skipped.
 */
using System.Diagnostics;
using Jurassic;
using Jurassic.Library;

using Dorvoza.Script;

using log4net;
using ClientLibrary.Scripting.Interfaces;

namespace Script_Shared
{
    public class LogFunctions : ObjectInstance
    {
        private IScriptLogger _logger;
        private const string LoggerTag = "JavaScript Log";

        public LogFunctions(ScriptEngine engine, IScriptLogger logger)
            : base(engine)
        {
            // Binds the JSFunction-marked methods as script properties named by their Name values,
            // e.g. Verbose becomes verbose.
            this.PopulateFunctions();
            _logger = logger;
        }

        public static void Init(ScriptEngine scriptEngine, IScriptLogger logger)
        {
            LogFunctions logFunctions = new LogFunctions(scriptEngine, logger);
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
            // The third argument is always null here, since the script side supplies only text.
            _logger?.Warn(LoggerTag, message, null);
        }

        [JSFunction(Name = "error")]
        public void Error(string message)
        {
            _logger?.Error(LoggerTag, message, null);
        }
    }
}
