using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using AppResources;
using NUglify.JavaScript;
using NUglify.JavaScript.Syntax;
using NUglify.JavaScript.Visitors;

namespace Dorvoza.ScriptFramework
{
    /// <summary>
    /// Process-wide singleton that holds the editor's open and unsaved state used when leaving the
    /// scripting editor.
    /// </summary>
    public sealed class ScriptTracker
    {
        private static readonly ScriptTracker _instance = new ScriptTracker();

        private ScriptTracker()
        {
        }
        public static ScriptTracker Instance
        {
            get { return _instance; }
        }

        /// <summary>
        ///     True if state of editor is open.
        /// </summary>
        public bool ScriptOpen { get; set; }
        /// <summary>
        ///     True if current script had been changed.
        /// </summary>
        public bool CurrentScriptIsDirty { get; private set; }
        /// <summary>
        ///     True if the parameter on the edit screen has been changed
        /// </summary>
        public bool CurrentScriptParameterIsDirty { get; set; }

        /// <summary>
        /// Method to allow user to signify when the script has changed.
        /// </summary>
        /// <param name="isDirty">True if Script is modified</param>
        public void SetCurrentScriptIsDirty(bool isDirty)
        {
            // Dirty marks are ignored while no script is open, but clearing is always accepted.
            if (!ScriptOpen && isDirty)
                return;
            CurrentScriptIsDirty = isDirty;
        }

        /// <summary>
        /// Returns false only when a script is open with unsaved script or parameter changes and
        /// the user declines; in every other case all flags are reset and leaving proceeds.
        /// </summary>
        public bool TryLeaveScripting()
        {
            if (ScriptOpen)
                if (CurrentScriptParameterIsDirty || CurrentScriptIsDirty)
                {
                    var confirm = ConfirmExit();
                    if (confirm == false)
                        return false;
                }
            CurrentScriptIsDirty = false;
            CurrentScriptParameterIsDirty = false;
            ScriptOpen = false;
            return true;
        }

        /// <summary>
        /// Shows a modal Yes/No box on the calling thread; only Yes counts as consent to discard
        /// changes.
        /// </summary>
        public bool ConfirmExit()
        {
            var result = MessageBox.Show(AppResources.Properties.Resources.YouHaveUnsavedChangesOnTheCurrentPage,
                AppResources.Properties.Resources.UnsavedChanges, MessageBoxButton.YesNo);
            return result == MessageBoxResult.Yes;
        }
    }
    /// <summary>
    /// Walks a statement to decide whether it must be wrapped in braces; visiting any BlockStatement sets
    /// the result.
    /// </summary>
    public class EncloseBlockVisitor : TreeVisitor
    {
        private EncloseBlockVisitor(EncloseBlockType blockType)
        {
            _blockType = blockType;
        }

        /// <summary>
        /// Each call uses a new visitor, so no result carries over between expressions.
        /// </summary>
        public static bool NeedsBlock(AstNode expression, EncloseBlockType blockType)
        {
            var visitor = new EncloseBlockVisitor(blockType);
            expression.Accept(visitor);
            return visitor._needsBlock;
        }
        private readonly EncloseBlockType _blockType;
        private bool _needsBlock;

        /// <summary>
        /// Any block reached while descending forces an enclosing block, and the walk does not go
        /// below it.
        /// </summary>
        public override void Visit(BlockStatement node)
        {
            _needsBlock = true;
        }

        public override void Visit(ForInStatement node)
        {
            if (node.Body != null)
                node.Body.Accept(this);
        }

        public override void Visit(ForStatement node)
        {
            // Empty for-loop bodies are skipped so they do not count as a block.
            if (node.Body != null && node.Body.Count > 0)
                node.Body.Accept(this);
        }

        /// <summary>
        /// The else branch is checked before the blockType test and the then branch after it.
        /// </summary>
        public override void Visit(IfStatement node)
        {
            if (node.FalseBlock != null)
                if ((node.FalseBlock.ForceBraces || node.FalseBlock.Count > 0))
                    node.FalseBlock.Accept(this);

            // With EncloseBlockType.False, any if statement needs an enclosing block.
            if (_blockType == EncloseBlockType.False)
                _needsBlock = true;

            if (node.TrueBlock != null)
                node.TrueBlock.Accept(this);
        }

        public override void Visit(LabeledStatement node)
        {
            if (node.Statement != null)
                node.Statement.Accept(this);
        }

        public override void Visit(WhileStatement node)
        {
            if (node.Body != null)
                node.Body.Accept(this);
        }

        public override void Visit(WithStatement node)
        {
            if (node.Body != null)
                node.Body.Accept(this);
        }
    }
    /// <summary>
    /// Duplicate checks, field validation and XML load and save for script libraries.
    /// </summary>
    public class ScriptLogic
    {
        private static readonly string FunctionNameAlreadyExists = AppResources.Properties.Resources.FunctionNameAlreadyExists;
        private static readonly string DisplayNameAlreadyExists = AppResources.Properties.Resources.DisplayNameAlreadyExists;

        /// <summary>
        /// This function will determine if a script already exists with the same function name or 
        /// display name.
        /// </summary>
        /// <param name="script">Script to test</param>
        /// <param name="ignore">Script to not be included into the test, typically the same script as the one passed in.</param>
        /// <param name="scripts">List of scripts to compare</param>
        /// <param name="msg">Empty msg if not found.</param>
        public static bool Exists(Script script, ScriptWithScope ignore, IList<ScriptWithScope> scripts, out string msg)
        {
            // Overload for callers that do not need the matching script.
            ScriptWithScope found = null;
            msg = string.Empty;
            return Exists(script, ignore, scripts, out found, out msg);
        }
        /// <summary>
        /// This function will determine if a script already exists with the same function name or 
        /// display name.
        /// </summary>
        /// <param name="script">Script to test</param>
        /// <param name="ignore">Script to not be included into the test, typically the same script as the one passed in.</param>
        /// <param name="scripts">List of scripts to compare</param>
        /// <param name="found">The script that is found that matches the duplication, or null</param>
        /// <param name="msg">Empty msg if not found.</param>
        public static bool Exists(Script script, ScriptWithScope ignore, IList<ScriptWithScope> scripts, out ScriptWithScope found, out string msg)
        {
            found = null;
            msg = string.Empty;
            if (script != null)
            {
                // Function names are compared before display names, so when both clash the message
                // reports the function name. Comparisons are ordinal and case-sensitive.
                foreach (var existingScript in scripts)
                {
                    // Reference comparison, so passing the script being edited lets it keep its
                    // own names.
                    if (existingScript != ignore)
                    {
                        if (existingScript.FunctionName.Equals(script.FunctionName))
                        {
                            found = existingScript;
                            msg = string.Format("{0}:\n{1}", FunctionNameAlreadyExists,
                                script.FunctionName);
                            return true;
                        }
                        if (existingScript.DisplayName.Equals(script.DisplayName))
                        {
                            found = existingScript;
                            msg = string.Format("{0}:\n{1}", DisplayNameAlreadyExists,
                                script.DisplayName);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Validates the function name, display name and description of a script.
        /// </summary>
        /// <param name="functionName">Function name to validate</param>
        /// <param name="displayName">Display name to validate.</param>
        /// <param name="description">Description to validate.</param>
        /// <param name="reason">Null if validate is successful, otherwise a message to display.</param>
        public static bool Validate(string functionName, string displayName, string description, out string reason)
        {
            // Checks run in order and stop at the first failure, so only one reason is reported.
            if (string.IsNullOrEmpty(functionName))
            {
                reason = AppResources.Properties.Resources.PleaseEnterFunctionName + ".";
                return false;
            }

            string validationText;
            if (!ScriptValidators.ValidateIdentifier(functionName, out validationText))
            {
                // The validator's text is a format string whose placeholder receives the field
                // label.
                reason = string.Format(validationText, AppResources.Properties.Resources.FunctionName);
                return false;
            }

            if (string.IsNullOrEmpty(displayName))
            {
                reason = AppResources.Properties.Resources.PleaseEnterDisplayName + ".";
                return false;
            }
            if (string.IsNullOrEmpty(description))
            {
                reason = AppResources.Properties.Resources.PleaseEnterDescription + ".";
                return false;
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Saves the scripts into the library.
        /// </summary>
        /// <param name="directory">Directory of the file</param>
        /// <param name="fileName">Name of the file</param>
        public static void SerializeLibrary(ScriptLibrary library, string directory, string fileName)
        {
            Cyvivia.Util.XmlSerialize.SerializeToFile(library, directory, fileName);
        }
        /// <summary>
        /// Saves the scripts into the library using a library path for both the directory
        /// and the filename.
        /// </summary>
        public static void SerializeLibrary(ScriptLibrary library, string filePath)
        {
            var filename = Cyvivia.Util.FileHelper.GetFileName(filePath);
            var directory = Cyvivia.Util.FileHelper.GetFolder(filePath);

            SerializeLibrary(library, directory, filename);
        }

        public static void SerializeScriptsToLibrary(IEnumerable<Script> scripts, string filePath)
        {
            var library = new ScriptLibrary();
            library.Scripts.AddRange(scripts);
            SerializeLibrary(library, filePath);
        }

        /// <summary>
        /// Loads an existing library given the library path.
        /// </summary>
        public static ScriptLibrary DeserializeLibrary(string libraryPath)
        {
            return Cyvivia.Util.XmlSerialize.DeserializeFromFile<ScriptLibrary>(libraryPath);
        }

        public static IEnumerable<Script> DeserializeLibraryToList(string libraryPath)
        {
            ScriptLibrary library = DeserializeLibrary(libraryPath);
            // Keeps the null from the loader rather than returning an empty list.
            if (library == null)
                return null;
            return library.Scripts;
        }

        public static ScriptLibrary GetInstalledScriptLibrary()
        {
            return Cyvivia.Util.XmlSerialize.DeserializeFromResource<ScriptLibrary>(Cyvivia.Properties.Resources.ScriptLibrary);
        }
    }
}
