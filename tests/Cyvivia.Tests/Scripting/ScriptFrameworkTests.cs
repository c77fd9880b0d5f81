/*
 * Tests the script framework that turns ScriptWithScope definitions into JavaScript and saves
 * them. Generated session scripts are run in a ScriptCore, ScriptMagic edits calls in script text,
 * ScriptLibrary and KeyboardSet files are written and read back, and script names are validated.
 * RunSessionScriptAndBeep is the shared path: it writes the wrapper script for the given
 * definitions, runs it after the test's variable declarations, enters the session scope and raises
 * Beep. Scripts scoped to the session and to the Beep event have therefore both run before the
 * asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ClientLibrary.Scripting;
using Dorvoza.Keyboard;
using Dorvoza.ScriptFramework;
using Velocity.Scripting;
using Xunit;
using FrameworkScope = Dorvoza.ScriptFramework.ScriptScope;

namespace Cyvivia.Tests.Scripting
{
    public class ScriptFrameworkTests
    {
        /// <summary>
        /// Builds a script with one string parameter, who, whose default is you, and a session
        /// scope whose value Ann "A" holds double quotes. The generated code must carry those
        /// quotes through intact for the greeting to match. CombinedTags is later checked as split
        /// Tags.
        /// </summary>
        private static ScriptWithScope Greet()
        {
            var script = new ScriptWithScope
            {
                FunctionName = "greet",
                DisplayName = "Greet",
                ScriptText = "greeting = 'hello ' + who;",
                CombinedTags = "speech, demo"
            };
            script.Parameters.Add(new ScriptParameter { VariableName = "who", StringType = true, DefaultValue = "you" });
            script.Scopes.Add(new FrameworkScope { ScopeIdentifier = "session", ParameterValues = { "Ann \"A\"" } });
            return script;
        }

        /// <summary>
        /// Runs the session script of the scripts in the core, enters the session scope and
        /// raises the Beep event.
        /// </summary>
        private static ScriptCore RunSessionScriptAndBeep(string variables, params ScriptWithScope[] scripts)
        {
            // WrapperScriptList writes the generated JavaScript for all the given scripts into
            // this writer, whose text is appended after the variables below.
            var writer = new StringWriter();
            global::Dorvoza.ScriptIO.ScriptIO.WrapperScriptList(scripts.ToList(), writer);
            ScriptCore core;
            using (var framework = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "eventFramework.js")))
            {
                // A null logger is passed, and these tests read results only through Evaluate.
                core = ScriptCore.CreateCore(framework, null);
            }
            // The variable declarations run first, so counters such as beeps start at 0 before the
            // generated scripts touch them. The whole text runs before EnterScope and the Beep
            // trigger below.
            core.ExecuteWithExceptions(variables + "\n" + writer);
            core.EnterScope(ClientLibrary.Scripting.ScriptScope.Session);
            core.TriggerEvent(new ScriptEvent("Beep"), new Dictionary<string, string>());
            return core;
        }

        [Fact]
        public void SessionScriptRegistersScopesAndEventsThatRunInTheCore()
        {
            // Parameters is set to null to check that a script with no parameter list still
            // generates. The !Beep scope ties the script to the Beep event, where it counts the
            // beep and marks the event handled.
            var beep = new ScriptWithScope { FunctionName = "onBeep", DisplayName = "Beep", ScriptText = "beeps++; eventObject.eventHandled = true;", Parameters = null };
            beep.Scopes.Add(new FrameworkScope { ScopeIdentifier = "!Beep" });
            var core = RunSessionScriptAndBeep("var greeting = '', beeps = 0;", Greet(), beep);

            Assert.Equal("hello Ann \"A\"", core.Evaluate("greeting"));
            Assert.Equal("1", core.Evaluate("beeps"));
        }

        [Fact]
        public void ParametersThatAScopeHasNoValueForGetTheirDefaults()
        {
            var greet = new ScriptWithScope { FunctionName = "greetTwo", DisplayName = "Greet two", ScriptText = "greetings.push(who + mark);" };
            greet.Parameters.Add(new ScriptParameter { VariableName = "who", StringType = true, DefaultValue = "you" });
            greet.Parameters.Add(new ScriptParameter { VariableName = "mark", StringType = true, DefaultValue = "!" });
            // Each scope gives a value only for who, so mark falls back to its default !. The
            // session scope runs when the session is entered and the !Beep scope when Beep is
            // raised, which gives Ann! and then Bo!.
            greet.Scopes.Add(new FrameworkScope { ScopeIdentifier = "session", ParameterValues = { "Ann" } });
            greet.Scopes.Add(new FrameworkScope { ScopeIdentifier = "!Beep", ParameterValues = { "Bo" } });
            var core = RunSessionScriptAndBeep("var greetings = [];", greet);

            Assert.Equal("Ann!,Bo!", core.Evaluate("greetings.join()"));
        }

        [Fact]
        public void ScriptMagicEditsTheCallsOfAScript()
        {
            var magic = new ScriptMagic();
            // Parses a small function so that the calls in it can be found by name and edited.
            magic.Parse("function onScreen() {\n  Voice.speak('old', 1);\n  beep();\n  var beep2 = 1;\n}\n");

            // Replaces argument 0 of Voice.speak and deletes the beep() call; GetScript then
            // rebuilds the text.
            magic.UpdateParameter("Voice.speak", 0, "new");
            magic.RemoveFunctionCall("beep");

            var script = magic.GetScript();
            // Quotes are normalized before the check, so it passes whichever quote style the
            // rebuilt script uses for the new argument.
            Assert.Contains("Voice.speak(\"new\", 1)", script.Replace("'", "\""));
            Assert.DoesNotContain("beep()", script);
            Assert.Equal("new", magic.GetParameter("Voice.speak", 0));
            // GetFunctionCall and GetFunctionName are expected to round-trip a function name.
            Assert.Equal("onBeep", ScriptMagic.GetFunctionName(ScriptMagic.GetFunctionCall("onBeep")));
        }

        [Fact]
        public void ScriptLibraryFileSavesAndLoadsItsScripts()
        {
            var library = new ScriptLibrary();
            // The Script built from a ScriptWithScope is stored as a plain Script, while the
            // second entry keeps the derived type. The asserts check that XmlSerializer reads each
            // one back as the type it was written as.
            library.Scripts.Add(new Script(Greet()));
            library.Scripts.Add(Greet());
            var serializer = new XmlSerializer(typeof(ScriptLibrary));
            var file = new StringWriter();
            serializer.Serialize(file, library);

            var loaded = (ScriptLibrary)serializer.Deserialize(new StringReader(file.ToString()));

            Assert.IsNotType<ScriptWithScope>(loaded.Scripts[0]);
            var scoped = Assert.IsType<ScriptWithScope>(loaded.Scripts[1]);
            // CombinedTags "speech, demo" comes back split on the comma, with the space trimmed.
            Assert.Equal(new[] { "speech", "demo" }, scoped.Tags);
            Assert.Equal(("who", "you"), (loaded.Scripts[0].Parameters[0].VariableName, loaded.Scripts[0].Parameters[0].DefaultValue));
            Assert.Equal("Ann \"A\"", scoped.Scopes.Single().ParameterValues.Single());
        }

        [Fact]
        public void IdentifiersAreCheckedForScriptNames()
        {
            string reason;
            Assert.True(ScriptValidators.ValidateIdentifier("speak_1", out reason));
            Assert.False(ScriptValidators.ValidateIdentifier("1speak", out reason));
            // reason is a format string whose placeholder takes the caller's label, here Name.
            Assert.Equal("Name must start with a letter, _ or $ and hold only letters, digits, _ and $.", string.Format(reason, "Name"));
            // A JavaScript reserved word is rejected even though all its characters are valid.
            Assert.False(ScriptValidators.ValidateIdentifier("function", out reason));
        }

        [Fact]
        public void KeyboardSetMigratesOldKeyCodesAndSavesTheCurrentVersion()
        {
            // With no version attribute this is a version 0 keyboard set, so loading passes it
            // through the key-code upgrade steps.
            const string version0 =
                "<keyboards><layout name='main'><button x='0' y='0' h='1' w='1'>" +
                "<key modifier='normal' content='Euro' value='{hex:CE36}'><longPressKey value='{hex:4100}' /></key>" +
                "</button></layout><layout name='other' /></keyboards>";
            var set = KeyboardSet.Load(new StringReader(version0));
            var path = Path.GetTempFileName();

            // Saving to a temporary file and loading from that path checks that the upgraded
            // values and the current version are what gets written. The file is deleted before the
            // asserts run.
            set.SaveToFile(path);
            var reloaded = KeyboardSet.Load(path);
            File.Delete(path);

            var key = reloaded.GetLayout("main").Buttons[0].Keys[0];
            Assert.Equal(KeyboardSet.Current_Version, reloaded.Version);
            Assert.Equal(("{hex:20AC}", "{hex:E041}"), (key.Value, key.LongPressKeys[0].Value));
            // RemoveLayout is expected to return 1 for the one layout named other, after which
            // GetLayout gives null.
            Assert.Equal(1, reloaded.RemoveLayout("other"));
            Assert.Null(reloaded.GetLayout("other"));
        }
    }
}
