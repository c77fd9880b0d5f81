/*
 * A view model for a workflow step that speaks text aloud. The text is not stored on the action
 * itself: it lives inside a project script, and the action's RunScript holds only a call to that
 * script's function. The Description getter reads the text back by parsing the first argument of
 * Voice.speak. The setter creates or rewrites that script through BuildTextToSpeechScript and then
 * refreshes the screen template. The commands open dropdowns at a RichTextBox caret, and
 * GetSpeakableComponents lists the current screen's text components with their present text. All
 * of this relies on the shared ProjectManager.Instance.CurrentProject and ScreenService.Service.
 */
using Cyvivia.Classes;
using Cyvivia.Models;
using Dorvoza.Screen;
using Cyvivia.Views;
using Dorvoza.ComponentModel;
using Dorvoza.ScriptFramework;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;
using Dorvoza.TE.Util;

namespace Cyvivia.ViewModels
{
	public class SpeakWorkflowViewModel : WorkflowItemViewModel
    {
        public SpeakWorkflowViewModel()
        {
            this.Action = new SpeakWorkflowAction();
        }
        
        public void Init()
        {
            string functionName = BuildTextToSpeechScript("", null);
            this.Action.RunScript = ScriptMagic.GetFunctionCall(functionName);
        }

        public bool AllowDebugMode
        {
            get
            {
                return App.AllowDebugMode();
            }
        }
        /// <summary>
        /// Yields an empty string unless the action is a SpeakWorkflowAction whose called function
        /// matches a project script.
        /// </summary>
        public string Description
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                SpeakWorkflowAction workflowAction = this.Action as SpeakWorkflowAction;
                if (workflowAction != null)
                {
                    string functionName = ScriptMagic.GetFunctionName(workflowAction.RunScript);
                    // Scripts are matched by FunctionName against the name taken back out of the
                    // stored call.
                    ScriptWithScope script = ProjectManager.Instance.CurrentProject.Scripts.Find(s => s.FunctionName == functionName);

                    if (script != null)
                    {
                        ScriptMagic scriptMagic = new ScriptMagic();
                        scriptMagic.Parse(script.ScriptText);
                        // Reads the first argument of the Voice.speak call in the parsed script
                        // text.
                        string speakText = scriptMagic.GetParameter("Voice.speak", 0);

                        sb.Append(speakText );
                    }
                }

                return sb.ToString();
            }
            set
            {
                SpeakWorkflowAction workflowAction = this.Action as SpeakWorkflowAction;
                if (workflowAction != null)
                {
                    // On the first edit there is no script yet, so one is created and its call is
                    // stored. Later edits rewrite that same script in place, so RunScript keeps
                    // its value.
                    if (string.IsNullOrEmpty(workflowAction.RunScript))
                    {
                        string functionName = BuildTextToSpeechScript(value, null);
                        workflowAction.RunScript = ScriptMagic.GetFunctionCall(functionName);
                    }
                    else
                    {
                        string functionName = ScriptMagic.GetFunctionName(workflowAction.RunScript);
                        BuildTextToSpeechScript(value, functionName);
                    }

                    // Refreshes the screen template so it reflects the changed script.
                    ScreenService.Service.UpdateScreenTemplate(false);
                }
            }
        }

        /// <summary>
        /// Returns null when the action is not a SpeakWorkflowAction.
        /// </summary>
        public string ScriptFunction
        {
            get
            {
                SpeakWorkflowAction workflowAction = this.Action as SpeakWorkflowAction;
                if (workflowAction != null)
                {
                    return ScriptMagic.GetFunctionName(workflowAction.RunScript);
                }

                return null;
            }
        }


		/// <summary>
		/// Each read builds a new RelayCommand, and the command parameter is expected to be the
		/// target RichTextBox.
		/// </summary>
		public ICommand InsertMarkupCommand
        {
            get
            {
                return new RelayCommand(InsertMarkupControl);
            }
        }

        /// <summary>
        /// Ignores any parameter that is not a RichTextBox; otherwise it opens the markup dropdown
        /// at the caret.
        /// </summary>
        static void InsertMarkupControl(object parameter)
        {
            RichTextBox textbox = parameter as RichTextBox;
            if (textbox == null)
                return;

            PhraseParser.CreateDropDown(WorkflowItemControl.Reset, textbox.CaretPosition);
        }

        /// <summary>
        /// The insert-component option is enabled only when a screen template is loaded and it
        /// contains a TextComponent.
        /// </summary>
        public bool InsertComponentEnabled
        {
            get
            {
                var screenTemplate = ScreenService.Service.CurrentScreenTemplate;
                if(screenTemplate != null)
                    return screenTemplate.FindAny<TextComponent>(true);

                return false;
            }
        }

		public ICommand InsertComponentCommand
        {
            get
            {
                return new RelayCommand(InsertComponentControl);
            }
        }

        /// <summary>
        /// Works the same way as InsertMarkupControl, but opens the component dropdown and passes
        /// null where the markup version passes WorkflowItemControl.Reset.
        /// </summary>
        static void InsertComponentControl(object parameter)
        {
            RichTextBox textbox = parameter as RichTextBox;
            if (textbox == null)
                return;

            PhraseParser.CreateComponentDropDown(null, textbox.CaretPosition);
        }

        /// <summary>
        /// Returns null when no project is open. When functionName is null or empty, it adds a new
        /// auto-named script and returns that name. Otherwise it updates the named script's speak
        /// text and returns the given name, even if no script with that name was found.
        /// </summary>
        public static string BuildTextToSpeechScript(string text, string functionName)
        {
            Project project = ProjectManager.Instance.CurrentProject;
            if (project == null)
                return null;

            if (string.IsNullOrEmpty(functionName))
            {
                // auto generate
                functionName = GetNextAutoGeneratedScriptName();

                // build the script
                string scriptText = GetScreenVoiceJavaScript(text);

                var script = new Script()
                {
                    FunctionName = functionName,
                    DisplayName = functionName,
                    Description = "Speak Auto-generated",
                    Modified = DateTime.Now,
                    ScriptText = scriptText, 
                    Autogenerated = true,
                    IgnoreScope = true
                };
                var scopedScript = new ScriptWithScope(script);
                // The new script is scoped to "screen".
                scopedScript.Scopes.Add(new ScriptScope() { ScopeIdentifier = "screen" });

                project.Scripts.Add(scopedScript);
            }
            else
            {
                // find and replace
                var script = ScriptMagic.FindScript(project.Scripts, functionName);
                if (script != null)
                {
                    var scriptMagic = new ScriptMagic();
                    scriptMagic.Parse(script.ScriptText);

                    // Only the first argument of Voice.speak is replaced; the rest of the script
                    // is kept and regenerated by GetScript.
                    scriptMagic.UpdateParameter("Voice.speak", 0, text);

                    script.ScriptText = scriptMagic.GetScript();
                    script.Modified = DateTime.Now;
                }
            }

            return functionName;
        }

        /// <summary>
        /// Builds a three-line script that loads the global dictionary and the default properties,
        /// then calls Voice.speak with them. The text is passed through EncodeJsString so it is
        /// embedded as a JavaScript string literal.
        /// </summary>
        private static string GetScreenVoiceJavaScript(string value)
        {
            StringBuilder scriptText = new StringBuilder();
            scriptText.AppendLine("var dict = Voice.getGlobalDictionary();");
            scriptText.AppendLine("var properties = Voice.getDefaultProperties();");
            scriptText.AppendLine("Voice.speak(" + JavaScriptUtil.EncodeJsString(value, true, false) + ", dict, properties);");
            return scriptText.ToString();
        }

        /// <summary>
        /// Produces one entry per text component, keyed by component Id, and returns an empty list
        /// when no screen template is loaded.
        /// </summary>
        public static List<SpeakableKeyValuePair> GetSpeakableComponents()
        {
            List<SpeakableKeyValuePair> list = new List<SpeakableKeyValuePair>();
            ScreenTemplate screenTemplate = ScreenService.Service.CurrentScreenTemplate;
            if( screenTemplate != null)
            {
                var components = screenTemplate.FindComponents<Dorvoza.ComponentModel.TextComponent>(true);
                foreach (var component in components)
                {
                    string textComponentValue = "";
                    // A non-empty CopyValue is parsed as a screen location, and the text at that
                    // spot in the current screen data is read and trimmed. Otherwise the
                    // component's own Value is used, and if that is null the entry gets an empty
                    // string.
                    if (!String.IsNullOrEmpty(component.CopyValue ))
                    {
                        ScreenReader reader = new ScreenReader(ScreenService.Service.CurrentScreenData);
                        ScreenLocation location = ScreenLocation.Parse(component.CopyValue);
                        textComponentValue = reader.GetText(location, false).Trim();
                    }
                    else if (component.Value != null)
                    {
                        textComponentValue = component.Value;
                    }
                    list.Add(new SpeakableKeyValuePair(component.Id, textComponentValue));
                }

            }

            return list;
        }
    }

	/// <summary>
	/// Pairs a component Id with its text. ToString returns the text, so list controls show the
	/// text rather than the Id.
	/// </summary>
	public class SpeakableKeyValuePair
    {
        /// <summary>
        /// The parameterless constructor starts both Key and Value as empty strings instead of
        /// null.
        /// </summary>
        public SpeakableKeyValuePair()
        {
            this.Key = "";
            this.Value = "";
        }
        public SpeakableKeyValuePair(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
        public string Key
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
        public override string ToString()
        {
            return this.Value;
        }
        
	}
}
