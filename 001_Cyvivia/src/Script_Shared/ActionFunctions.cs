using Jurassic.Library;
using System;
using Dorvoza.Script;
using ClientLibrary.Scripting.Interfaces;

namespace Script_Shared
{
    /// <summary>
    /// This class implements the global Action object functions.
    /// </summary>
    public class ActionFunctions : ObjectInstance
    {
        /// <summary>
        /// String constant for referencing the Action object in javascript.
        /// </summary>
        private const string EngineReferenceName = "Action";

        //  Logger used for generating log traces.
        private IScriptLogger _logger;

        /// <summary>
        /// GUI object used for launching intents and activity.
        /// </summary>
        private IScriptLaunchAction _launchAction;

        /// <summary>
        /// Only the launch sink is stored before PopulateFunctions; the logger is assigned
        /// afterwards, so nothing called during population may log.
        /// </summary>
        private ActionFunctions(Jurassic.ScriptEngine scriptEngine, IScriptLogger logger, IScriptLaunchAction launchAction)
            : base(scriptEngine)
        {
             _launchAction = launchAction;
            PopulateFunctions();
            _logger = logger;
        }

        /// <summary>
        /// Initalize the class with a script engine instance and associate it
        /// with the constant reference name used in javascript.
        /// </summary>
        /// <param name="scriptEngine">Script engine for adding the class type.</param>
        /// <param name="logger">Javascript logger for generating log traces.</param>
        /// <param name="launchAction">User-interface object for generating application launches.</param>
        public static void Init(Jurassic.ScriptEngine scriptEngine, IScriptLogger logger, IScriptLaunchAction launchAction)
        {
            // The instance is bound to the engine as a global, so scripts reach these functions as
            // Action.launch, Action.startService and so on.
            ActionFunctions obj = new ActionFunctions(scriptEngine, logger, launchAction);
            scriptEngine.SetGlobalValue(EngineReferenceName, obj);
        }

        #region Action Functions

        /// <summary>
        /// Launch an activity ot service via a javascript intent.
        /// </summary>
        /// <param name="intent">Javascript intent.</param>
        [JSFunction(Name = "launch")]
        public void Launch(Jurassic.Library.ObjectInstance intent)
        {
            // The intent is parsed before the sink is checked, so a malformed intent object fails
            // here even when no sink exists.
            JavascriptIntent jsIntent = JavascriptIntent.ParseObjectInstanceAsIntent(intent);
            if (_launchAction != null)
            {
                _launchAction.LaunchAction(jsIntent, null);
            }
            else
            {
                // With no sink the call is a no-op for the script; only a warning is logged.
                _logger.Warn(EngineReferenceName, "unable to launch, null sink", null);
            }
        }

        /// <summary>
        /// Launches an intent and later calls resultDelegate with the result intent converted back
        /// to a javascript object.
        /// </summary>
        [JSFunction(Name = "launchForResult")]
        public void LaunchForResult(Jurassic.Library.ObjectInstance intent, Jurassic.Library.FunctionInstance resultDelegate)
        {
            JavascriptIntent jsIntent = JavascriptIntent.ParseObjectInstanceAsIntent(intent);
            if (_launchAction != null)
            {
                // The callback runs whenever the sink reports a result, possibly after this method
                // has returned.
                _launchAction.LaunchAction(jsIntent, (JavascriptIntent resultIntent) => {
                    try
                    {
                        // Exceptions thrown by the script callback are caught and logged, so a
                        // faulty handler never propagates into the sink that raised the result.
                        resultDelegate.Call(this, JavascriptIntent.ConstructObjectInstanceFromJSIntent(Engine, resultIntent));
                    }
                    catch (Exception callbackException)
                    {
                        _logger.Error(nameof(ActionFunctions), "Error in javascript callback:", callbackException);
                    }
                });
            }
            else
            {
                _logger.Warn(EngineReferenceName, "unable to launchForResult, null sink", null);
            }
        }

        /// <summary>
        /// Start a background service via javascript intent.
        /// </summary>
        /// <param name="intent">Javascript intent.</param>
        [JSFunction(Name = "startService")]
        public void StartService(Jurassic.Library.ObjectInstance intent)
        {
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
        #endregion

        /// <summary>
        /// Sends the intent as a broadcast through the sink; nothing is returned to the script.
        /// </summary>
        [JSFunction(Name = "sendBroadcast")]
        public void SendBroadcast(Jurassic.Library.ObjectInstance intent)
        {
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
    }
}
