/*
 * Exercises ScriptCore, the JavaScript core built from the eventFramework.js file in the test
 * output folder. Scripts register handlers through WLEvent.on, the tests raise events with
 * TriggerEvent, and they read script state back through Evaluate or GetObject. Each test builds
 * its own core through CreateCore, which shares the class's RecordingLogger, so logged lines can
 * be checked afterwards. Handlers receive C# objects such as ParseScreenFunctions or a string
 * dictionary, and the tests check what the handlers change in them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClientLibrary.Scripting;
using ClientLibrary.Scripting.Interfaces;
using Cyvivia.Tests.Dorvoza;
using Dorvoza.ComponentModel;
using Dorvoza.Parser;
using Velocity.Scripting;
using Xunit;

namespace Cyvivia.Tests.Scripting
{
    public class ScriptCoreTests
    {
        /// <summary>
        /// Records what the core logs.
        /// </summary>
        private class RecordingLogger : IScriptLogger
        {
            /// <summary>
            /// Each entry is prefixed with the first letter of its level, so tests can find error
            /// lines by the prefix "E ".
            /// </summary>
            public readonly List<string> Lines = new List<string>();
            public void Verbose(string tag, string message) => Lines.Add("V " + message);
            public void Debug(string tag, string message) => Lines.Add("D " + message);
            public void Info(string tag, string message) => Lines.Add("I " + message);
            public void Warn(string tag, string message, Exception e = null) => Lines.Add("W " + message);
            public void Error(string tag, string message, Exception e = null) => Lines.Add("E " + message);
        }

        private readonly RecordingLogger _logger = new RecordingLogger();

        /// <summary>
        /// Runs the test script with exceptions, so an error in it fails the test at once. The
        /// framework file stream is disposed when this method returns.
        /// </summary>
        private ScriptCore CreateCore(string script)
        {
            using (var framework = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "eventFramework.js")))
            {
                var core = ScriptCore.CreateCore(framework, _logger);
                core.ExecuteWithExceptions(script);
                return core;
            }
        }

        [Fact]
        public void ParseScreenHandlerGivesTheComponentsItCreates()
        {
            var core = CreateCore(
                "WLEvent.on('ParseScreen', function (screen) {" +
                "  screen.add(screen.createHeader(0, 2, screen.getTextAt(0, 2, 9)));" +
                "  screen.add(screen.createButton(3, 0, 'OK', '{Enter}'));" +
                "  ModernScreen.disablePredictive('Menu');" +
                "});");
            // The screen text starts with two spaces, so getTextAt(0, 2, 9) reads the nine
            // characters MAIN MENU from row 0, column 2.
            var parseScreen = new ParseScreenFunctions(core, RenderTests.Screen("  MAIN MENU"), ScannerParams.MakeParams());

            Assert.True(core.TriggerEvent(ScriptEvent.ParseScreen, parseScreen));

            var components = parseScreen.Components.ToList();
            Assert.Equal("MAIN MENU", ((HeaderComponent)components[0]).Value);
            // The button is the second component the handler creates and is given no id by the
            // script; the test expects it to get the id prebuilt_2.
            Assert.Equal(("OK", "{Enter}", "prebuilt_2"), (((ButtonComponent)components[1]).Value, ((ButtonComponent)components[1]).OnClick, ((ButtonComponent)components[1]).Id));
            // disablePredictive('Menu') is expected to switch off menu prediction in the core's
            // predictive settings.
            Assert.False(core.PredictiveConfig.PredictMenus);
        }

        [Fact]
        public void TerminalReadyHandlerChangesAreCopiedBack()
        {
            // The handler changes one property and adds another on the object built from the
            // dictionary. The test expects both changes to be copied back, with the number 5
            // stored as the string "5".
            var core = CreateCore("WLEvent.on('TerminalReady', function (meta) { meta.user = meta.user.toUpperCase(); meta.added = 5; });");
            var values = new Dictionary<string, string> { { "user", "smith" } };

            Assert.True(core.TriggerEvent(ScriptEvent.TerminalReady, values));

            Assert.Equal("SMITH", values["user"]);
            Assert.Equal("5", values["added"]);
        }

        [Fact]
        public void FunctionCallsAddedByAScriptRunWithTheirArguments()
        {
            var core = CreateCore(
                "var total = 0; function addUp(a, b) { total = a + b; }" +
                "WLEvent.on('ParseScreen', function (screen) { screen.addFunctionCall('addUp', [2, 3]); });");
            var parseScreen = new ParseScreenFunctions(core, RenderTests.Screen(), ScannerParams.MakeParams());
            // addFunctionCall only records a FunctionRef in ScriptComponents. addUp does not run
            // until each reference is passed to CallFunction below, which gives total = 2 + 3 = 5.
            core.TriggerEvent(ScriptEvent.ParseScreen, parseScreen);

            foreach (FunctionRef functionRef in parseScreen.ScriptComponents)
            {
                core.CallFunction(functionRef);
            }

            Assert.Equal("5", core.Evaluate("total"));
            // The absence of error lines shows the arguments reached addUp without a script
            // failure.
            Assert.DoesNotContain(_logger.Lines, l => l.StartsWith("E "));
        }

        [Fact]
        public void KeyOperatorRunsItsActionOnTheKeyEvent()
        {
            var core = CreateCore("var beeps = 0; WLEvent.on('Beep', function (event) { beeps++; event.eventHandled = true; });");
            var scope = new ScriptScope("screen1");

            // Registers an OnKey operator for F1 in scope screen1 whose action raises the Beep
            // event; Execute runs that registration in the core.
            core.CreateScriptOperator(ScriptOperatorTypes.OnKey, scope, "ida:IDA_BEEP", "F1").Execute(core);
            core.EnterScope(scope);
            core.TriggerEvent(new ScriptEvent("OnKey<F1>"), new Dictionary<string, string>());
            core.ExitScope(scope);
            // This second trigger comes after leaving screen1. Since beeps ends at 1 after two
            // triggers, only one of them reached the Beep handler.
            core.TriggerEvent(new ScriptEvent("OnKey<F1>"), new Dictionary<string, string>());

            Assert.Equal("1", core.Evaluate("beeps"));
        }

        [Fact]
        public void DottedNameGivesTheMemberObjectItNames()
        {
            var core = CreateCore("var A = { b: { c: 1 } };");
            // A second core from the Dorvoza library, built with a null argument, checks that both
            // cores resolve a dotted path to the nested object.
            var dorvozaCore = new global::Dorvoza.Script.ScriptCore(null);
            dorvozaCore.ScriptEngine.Execute("var A = { b: { c: 1 } };");

            Assert.True(((Jurassic.Library.ObjectInstance)core.GetObject("A.b")).HasProperty("c"));
            Assert.True(dorvozaCore.GetObject("A.b").HasProperty("c"));
        }

        [Fact]
        public void ParametersLeftUnsetInsertNothing()
        {
            var parameters = new Script_Shared.ScriptParameters("onScan(\"%s\", %d)");
            parameters[0] = "x";

            // Index 1 is never set, so its %d placeholder is replaced by nothing, which leaves the
            // comma and space before the closing parenthesis.
            Assert.Equal("onScan(\"x\", )", parameters.Build());
        }

        [Fact]
        public void ScriptErrorReachesTheCallerAsAJavaScriptException()
        {
            var core = CreateCore("");

            Assert.ThrowsAny<Jurassic.JavaScriptException>(() => core.ExecuteWithExceptions("undefinedFunction();"));
            core.Execute("undefinedFunction();");
            Assert.Contains(_logger.Lines, l => l.EndsWith("Error on line: 1> undefinedFunction();"));
        }
    }
}
