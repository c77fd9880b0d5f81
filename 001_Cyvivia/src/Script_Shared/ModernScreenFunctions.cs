/*
 * Registers a "ModernScreen" global that lets scripts turn off parts of predictive screen
 * building. Init hands the new object the core's PredictiveConfig, so disablePredictive changes
 * that same object in place and anything that later reads it sees the change. getTextById returns
 * null and getWebTextById does not call its delegate.
 */
using System;
using Jurassic;
using Jurassic.Library;

using log4net;

using Dorvoza.Script;
using Dorvoza.ComponentBuilder;

namespace Script_Shared
{
    public class ModernScreenFunctions : ObjectInstance
    {
        private const string Builder = "All";
        private const string MenuBuilder = "Menu";
        private const string MessageBuilder = "Message";
        private const string ButtonBuilder = "Button";
        private const string HeaderBuilder = "Header";
        private const string FooterBuilder = "Footer";

        /// <summary>
        /// May be null when built without a config; disablePredictive then ignores every call.
        /// </summary>
        public PredictiveConfig _predictiveConfig;

        public ModernScreenFunctions(ScriptEngine engine, PredictiveConfig predictiveConfig = null)
            : base(engine)
        {
            this._predictiveConfig = predictiveConfig;
            this.PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            ModernScreenFunctions functions = new ModernScreenFunctions(scriptCore.ScriptEngine, scriptCore.PredictiveConfig);
            scriptCore.ScriptEngine.SetGlobalValue("ModernScreen", functions);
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

        [JSFunction(Name = "disablePredictive")]
        public void DisablePredictive(string engineFeature)
        {
            if (null != _predictiveConfig)
            { 
                // Feature names match without regard to case: "all" sets SkipPredict, while
                // "menu", "message", "button" and "header" each clear one Predict flag. Any other
                // name, including null, changes nothing.
                if (Builder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                {
                    // Sets the global skip flag without clearing the individual Predict flags.
                    _predictiveConfig.SkipPredict = true;
                }
                else if (MenuBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                {
                    _predictiveConfig.PredictMenus = false;
                }
                else if (MessageBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                {
                    _predictiveConfig.PredictMessages = false;
                }
                else if (ButtonBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                {
                    _predictiveConfig.PredictButtons = false;
                }
                else if (HeaderBuilder.Equals(engineFeature, StringComparison.OrdinalIgnoreCase))
                {
                    _predictiveConfig.PredictHeaders = false;
                }
            }
        }        
    }
}
