/*
 * Code-behind for a script editing control built on an AvalonEdit text editor. It sets up the line
 * number gutter and the default scope choices. It forwards double-clicks and button clicks to
 * ScriptViewModel commands, after checking CanExecute each time. Typing in the editor marks the
 * current script dirty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ScriptScope = ClientLibrary.Scripting.ScriptScope;
using Cyvivia.ViewModels;
using Dorvoza.ScriptFramework;


namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ScriptEditDialog.xaml
    /// </summary>
    public partial class ScriptEditDialog : UserControl
    {
        public ScriptEditDialog()
        {
            InitializeComponent();
            SetUpTextBoxLineNumbers();
            SetDefaultScopeComboBoxOptions();
        }

        /// <summary>
        /// Builds the editor's left gutter in order: a dotted separator, gray line numbers, another
        /// dotted separator, then a DottedLine margin.
        /// </summary>
        void SetUpTextBoxLineNumbers()
        {
            textEditor.TextArea.LeftMargins.Add(ICSharpCode.AvalonEdit.Editing.DottedLineMargin.Create());
            textEditor.TextArea.LeftMargins.Add(new ICSharpCode.AvalonEdit.Editing.LineNumberMargin());
            // The line number margin is the last margin added, so Last() returns it.
            var lineNumbers = textEditor.TextArea.LeftMargins.Last();
            lineNumbers.SetValue(ForegroundProperty, new SolidColorBrush(Colors.Gray)); //color of line numbers
            textEditor.TextArea.LeftMargins.Add(ICSharpCode.AvalonEdit.Editing.DottedLineMargin.Create());
            textEditor.TextArea.LeftMargins.Add(DottedLine.Create());
        }

        private void ParameterListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var vm = DataContext as ScriptViewModel;
            if (vm != null && vm.EditParameterCommand.CanExecute(null))
            {
                vm.EditParameterCommand.Execute(null);
            }
        }

        private void ResourceSaveAs_Click(object sender, MouseButtonEventArgs e)
        {
            var vm = (ScriptViewModel)DataContext;
            if (!vm.SaveResourceCommand.CanExecute(null)) return;
            vm.SaveResourceCommand.Execute(null);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The editor text is copied into the script first, so that CanExecute and Execute see
            // what the user typed.
            var vm = (ScriptViewModel)DataContext;
            vm.Script.ScriptText = textEditor.Text;
            if (!vm.OkCommand.CanExecute(null)) return;
            vm.OkCommand.Execute(null);
        }

        private void SetDefaultScopeComboBoxOptions()
        {
            // Only the Session and BeforeSession scopes are offered, in a read-only list.
            DefaultScopeCombo.ItemsSource = new ReadOnlyCollection<string>(new List<string>
            {
                ScriptScope.Session.Name,
                ScriptScope.BeforeSession.Name
            });
        }

        private void TextEditor_OnTextChanged(object sender, System.EventArgs e)
        {
            // Any edit in the text editor marks the current script as dirty in the shared
            // ScriptTracker.
            ScriptTracker.Instance.SetCurrentScriptIsDirty(true);
        }
    }
}
