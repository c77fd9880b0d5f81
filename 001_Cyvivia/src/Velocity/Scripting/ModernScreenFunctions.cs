/*
 * Gives scripts a global "ModernScreen" object, mainly so they can switch off parts of predictive
 * screen building. Init passes the script core's PredictiveConfig into the object.
 * disablePredictive then changes flags on that config object itself. A script can only turn
 * features off through this class; nothing here turns them back on.
 */
using System;
using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;
using Dorvoza.ComponentBuilder;

namespace Velocity.Scripting
{
    /// <summary>
    /// A more accessible and future-compatible, and more feature-rich fork of ScreenFunctions.
    /// </summary>
    internal class ModernScreenFunctions : ObjectInstance, IScriptableObject
    {
        public string Name => "ModernScreen";

        public PredictiveConfig _predictiveConfig;

        /// <summary>
        /// predictiveConfig is optional. When it is null, disablePredictive has no effect.
        /// </summary>
        public ModernScreenFunctions(ScriptEngine engine, PredictiveConfig predictiveConfig = null)
            : base(engine)
        {
            _predictiveConfig = predictiveConfig;
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            var modernScreenFunctions = new ModernScreenFunctions(scriptCore.GetScriptEngine<ScriptEngine>(), scriptCore.PredictiveConfig);
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("ModernScreen", modernScreenFunctions);
        }

        [JSFunction(Name = "getTextById")]
        public string GetTextById(string elementId)
        {
			return null;
        }

		[JSFunction(Name = "getWebTextById")]
		public void GetWebTextById(string elementId, FunctionInstance resultDelegate)
		{
		}

        

        #region Predictive Input


        /// <summary>
        /// Feature names are matched case-insensitively. For example, "menu" or "MENU" sets
        /// PredictMenus to false. "All" sets SkipPredict without changing the per-feature flags.
        /// </summary>
        const string Builder = "All";
        const string MenuBuilder = "Menu";
        const string MessageBuilder = "Message";
        const string ButtonBuilder = "Button";
        const string HeaderBuilder = "Header";
        const string FooterBuilder = "Footer";
        [JSFunction(Name = "disablePredictive")]
        public void DisablePredictive(string engineFeature)
        {
            // Any unrecognised string is ignored. A null name is ignored too, because
            // string.Equals with a null argument returns false for every branch.
            if (_predictiveConfig != null)
            {
                if (Builder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                    _predictiveConfig.SkipPredict = true;
                else if (MenuBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                    _predictiveConfig.PredictMenus = false;
                else if (MessageBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                    _predictiveConfig.PredictMessages = false;
                else if (ButtonBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                    _predictiveConfig.PredictButtons = false;
                else if (HeaderBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                    _predictiveConfig.PredictHeaders = false;
            }
        }

        #endregion

    }
}
