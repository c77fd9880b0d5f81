/*
 * Exposes a script global named Action whose functions turn JavaScript intent objects into
 * JavascriptIntent values and hand them to an IScriptLaunchAction sink, which launches them,
 * starts services, sends broadcasts or runs executables. Init builds the instance for an engine
 * and registers it as a global; after that, scripts call the JSFunction methods directly. Each
 * call first reports its dotted API name to the optional apiCalled delegate, then parses the
 * intent, then forwards it to the sink. When no sink was supplied, the call logs a warning
 * instead. Results and exit codes from the sink are routed back into script functions.
 */
using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;
using System;


namespace Velocity.Scripting
{

    /// <summary>
    /// Inherits ObjectInstance so Jurassic can expose the [JSFunction] methods below as properties
    /// of the script object.
    /// </summary>
    internal class ActionFunctions : ObjectInstance, IScriptableObject
    {
        #region Private fields
        /// <summary>
        /// Serves both as the global name scripts see and as the source tag in warning logs, so
        /// renaming it changes the script API.
        /// </summary>
        private const string EngineReferenceName = "Action";

        private IScriptLogger _logger;
        private IScriptLaunchAction _launchAction;
        /// <summary>
        /// Optional hook that receives strings such as "Action.launch". It is invoked with
        /// BeginInvoke, so the script call does not wait for it.
        /// </summary>
        private Action<string> _apiCalled;

        public string Name => EngineReferenceName;
        #endregion

        internal ActionFunctions(ScriptEngine scriptEngine, IScriptLogger logger, IScriptLaunchAction launchAction, Action<string> apiCalled = null) : base(scriptEngine)
        {
            _launchAction = launchAction;
            // PopulateFunctions adds the [JSFunction] methods as properties. It runs before the
            // logger and hook are stored, which does not matter because no function is called
            // during registration.
            PopulateFunctions();
            _logger = logger;
            _apiCalled = apiCalled;
        }


        public static void Init(IScriptCore scriptCore, IScriptLogger logger, IScriptLaunchAction launchAction, Action<string> apiCalled = null)
        {
            ActionFunctions actionFunctions = new ActionFunctions(scriptCore.GetScriptEngine<ScriptEngine>(), logger, launchAction, apiCalled);
            // The instance is bound to the core's engine and published under the global name
            // Action; SetGlobalValue overwrites any existing global of that name.
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue(EngineReferenceName, actionFunctions);
        }

        #region Public methods

        [JSFunction(Name = "launch")]
        public void Launch(ObjectInstance intent)
        {
            _apiCalled?.BeginInvoke("Action.launch", null, null);
            // The intent is parsed before the sink is checked, so any error raised by the parser
            // surfaces even when no sink is configured.
            JavascriptIntent jsIntent = JavascriptIntent.ParseObjectInstanceAsIntent(intent);

            if (_launchAction != null)
            {
                // Passing null as the callback is what separates a plain launch from
                // launchForResult, which supplies one.
                _launchAction.LaunchAction(jsIntent, null);
            }
            else
            {
                _logger.Warn(EngineReferenceName, "unable to launch, null sink", null);
            }
        }


        [JSFunction(Name = "launchForResult")]
        public void LaunchForResult(ObjectInstance intent, FunctionInstance resultDelegate)
        {
            _apiCalled?.BeginInvoke("Action.launchForResult", null, null);
            JavascriptIntent jsIntent = JavascriptIntent.ParseObjectInstanceAsIntent(intent);

            if (_launchAction != null)
            {
                // This lambda runs when the sink delivers a result intent. It converts that intent
                // back into a script object and calls resultDelegate with this object as its this
                // value.
                _launchAction.LaunchAction(jsIntent, (setResultIntent) =>
                {
                    try
                    {
                        // Convert Intent to ObjectInstance
                        ObjectInstance jsIntentInstance = JavascriptIntent.ConstructObjectInstanceFromJSIntent(Engine, setResultIntent);
                        resultDelegate.Call(this, jsIntentInstance);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the conversion or from the script callback are logged
                        // here rather than propagating back into the sink that delivered the
                        // result.
                        _logger.Error("ActionFunctions", "Error in javascript callback:", ex);
                    }
                });
            }
            else
            {
                _logger.Warn(EngineReferenceName, "unable to launchForResult, null sink", null);
            }
        }

        [JSFunction(Name = "startService")]
        public void StartService(ObjectInstance intent)
        {
            _apiCalled?.BeginInvoke("Action.startService", null, null);
            JavascriptIntent jsIntent = JavascriptIntent.ParseObjectInstanceAsIntent(intent);

            if (_launchAction != null)
            {
                _launchAction.StartService(jsIntent);
            }
            else
            {
                _logger.Warn(EngineReferenceName, "unable to startService, null sink", null);
            }
        }

        [JSFunction(Name = "sendBroadcast")]
        public void SendBroadcast(ObjectInstance intent)
        {
            _apiCalled?.BeginInvoke("Action.sendBroadcast", null, null);
            JavascriptIntent jsIntent = JavascriptIntent.ParseObjectInstanceAsIntent(intent);

            if (_launchAction != null)
            {
                _launchAction.SendBroadcast(jsIntent);
            }
            else
            {
                _logger.Warn(EngineReferenceName, "unable to sendBroadcast, null sink", null);
            }
        }

        [JSFunction(Name = "run")]
        public void Run(string executable, string parameters = "", FunctionInstance callback = null)
        {
            _apiCalled?.BeginInvoke("Action.run", null, null);
            if (_launchAction != null)
            {
                // Without a script callback the sink gets null and no exit code comes back; with
                // one, the exit code the sink reports is passed to the script function as is.
                if (callback == null)
                {
                    _launchAction.Run(executable, parameters, null);
                }
                else
                {
                    _launchAction.Run(executable, parameters, (exitCode) =>
                    {
                        callback.Call(this, exitCode);
                    });
                }
            }
            else
            {
                _logger.Warn(EngineReferenceName, "unable to run executable", null);
            }
        }
        #endregion
    }
}
