/*
 * Edits a spoken workflow step's Description as rich text in which brace markup such as
 * {pause:short} or {id:...} appears as combo boxes. On load, PhraseTokenizer splits the
 * Description into tokens, PhraseParser turns them into a Paragraph of Runs and combo containers,
 * and that paragraph replaces the RichTextBox content. Each text edit, and each combo selection
 * change relayed through a static delegate, runs UpdateProject, where PhraseWriter flattens the
 * document back into the view model's string. DropDownItems, the index constants and
 * PhraseWriter.MarkupList are parallel arrays that together define the markup round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cyvivia.ViewModels;
using Cyvivia.Resources.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for WorkflowItemControl.xaml
    /// </summary>
    public partial class WorkflowItemControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Order is the contract here. Each position equals the constant of the same value below,
        /// the index Parse passes to CreateDropDown, and the entry of
        /// PhraseWriter.MarkupList that gets written back. Reordering or inserting changes which
        /// markup a saved selection produces.
        /// </summary>
        public static string[] DropDownItems = new []
        {
            "Reset",
                "Read as sentence",
                "Read as characters",
                "Read 50% speed",
                "Read 75% speed",
                "Read 100% speed",
                "Read 150% speed",
                "Read 200% speed",
                "Pause 1/4 second",
                "Pause 1/2 second",
                "Pause 1 second"
        };

        /// <summary>
        /// These are indices into DropDownItems and PhraseWriter.MarkupList; Parse passes them to
        /// CreateDropDown.
        /// </summary>
        public const int Reset = 0;
        public const int ReadSentence = 1;
        public const int ReadCharacters = 2;
        public const int ReadSlowest = 3;
        public const int ReadSlower = 4;
        public const int ReadNormal = 5;
        public const int ReadFaster = 6;
        public const int ReadFastest = 7;
        public const int PauseQuarterSecond = 8;
        public const int PauseHalfSecond = 9;
        public const int PauseOneSecond = 10;

        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Takes the name from a lambda such as () =&gt; RTBDocument; a null expression, or a body
        /// that is not a plain member access, raises nothing.
        /// </summary>
        public virtual void OnPropertyChanged<T>(Expression<Func<T>> expression)
        {
            if (expression != null)
            {
                var body = expression.Body as MemberExpression;
                if (body != null)
                {
                    OnPropertyChanged(body.Member.Name);
                }
            }
        }

        public WorkflowItemControl()
        {
            InitializeComponent();
            // This field is static and every loaded control adds its UpdateProject, so every
            // markup or component combo reaches each control, and the one holding focus writes.
            Loaded += (s, e) => { comboBoxChangedDel -= UpdateProject; comboBoxChangedDel += UpdateProject; };
            // Unsubscribing on unload stops the static delegate from calling a control that has
            // left the tree. The Loaded handler removes before adding, so a control loaded more
            // than once is registered only once.
            Unloaded += (s, e) => comboBoxChangedDel -= UpdateProject;
        }

        /// <summary>
        /// Re-serialized through ToXaml on each read; WorkflowStep_OnTextChanged raises its change
        /// notification so bindings re-read it after every edit.
        /// </summary>
        public string RTBDocument => WorkflowStep.ToXaml(true, null);

        public void WorkflowStep_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is ComboBox))
                return;
        }

        /// <summary>
        /// Existing blocks are cleared first, so without a SpeakWorkflowViewModel as DataContext
        /// the editor stays empty. Example: Description "Hi {pause:short}" becomes a Run "Hi "
        /// followed by a combo box with "Pause 1/4 second" (index 8) selected.
        /// </summary>
        void WorkflowItemControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            var flowDoc = WorkflowStep.Document;

            flowDoc.Blocks.Clear();

            var vm = this.DataContext as SpeakWorkflowViewModel;
            if (vm == null)
                return;

            var roundtrip = new PhraseParser();
            roundtrip.Parse(vm.Description);
            flowDoc.Blocks.Add(roundtrip.Parent);
        }

        /// <summary>
        /// Every loaded control receives each combo change, so the keyboard-focus check limits the
        /// write to the control the user is working in. The whole document is re-serialized, so
        /// Description is replaced rather than patched.
        /// </summary>
        private void UpdateProject()
        {
            if (!IsInitialized)
                return;

            if (!this.IsKeyboardFocusWithin)
                return;

            var flowDoc = WorkflowStep.Document;

            var vm = this.DataContext as SpeakWorkflowViewModel;
            if (vm == null)
                return;

            var writer = new PhraseWriter();
            var description = writer.Write(flowDoc);
            vm.Description = description;
        }

        private void WorkflowStep_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateProject();
            OnPropertyChanged(nameof(RTBDocument));
        }


        /// <summary>
        /// When this step's editor takes focus, the enclosing ListBox selects this step's data
        /// item; with no ListBox ancestor nothing changes.
        /// </summary>
        private void WorkflowStep_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var parent = FindParent<ListBox>(this);
            if (parent != null)
                parent.SelectedItem = DataContext;
        }

        /// <summary>
        /// Tests the starting element itself first, then its visual parents. It returns null at the
        /// tree root or at the first parent that is not a FrameworkElement.
        /// </summary>
        private static T FindParent<T>(DependencyObject visualObject) where T : class
        {
            var element = visualObject as FrameworkElement;
            if (element != null)
            {
                var parent = element as T;
                if (parent != null)
                    return parent;

                return FindParent<T>(VisualTreeHelper.GetParent(visualObject));
            }

            return null;
        }

        private void InsertComponentMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (WorkflowStep == null)
                return;

            PhraseParser.CreateComponentDropDown(null, WorkflowStep.CaretPosition);
        }

        private void InsertMarkupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (WorkflowStep == null)
                return;

            // Inserts a markup combo at the caret with Reset (index 0) preselected.
            PhraseParser.CreateDropDown(Reset, WorkflowStep.CaretPosition);
        }

        /// <summary>
        /// Shared by all instances; it holds the UpdateProject of every loaded control.
        /// </summary>
        private static Action comboBoxChangedDel;
        /// <summary>
        /// The combo factories are static and have no control instance to attach to, so all combos
        /// use this one handler. It fans each change out through comboBoxChangedDel and does
        /// nothing when no control is loaded.
        /// </summary>
        private static void SpeakableComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            comboBoxChangedDel?.Invoke();
        }

        /// <summary>
        /// The selected index doubles as the index into PhraseWriter.MarkupList;
        /// PhraseParser.CreateDropDown adds the items.
        /// </summary>
        public static ComboBox CreateMarkupComboBox(int selectedIndex)
        {
            var combo = new ComboBox
            {
                FontSize = 12,
                Margin = new Thickness(2.5, 1, 2.5, 1),
                MinWidth = 50,
                VerticalAlignment = VerticalAlignment.Center,
                SelectedIndex = selectedIndex
            };
            combo.SelectionChanged += SpeakableComboBox_SelectionChanged;
            return combo;
        }

        public static ComboBox CreateSpeakableComboBox()
        {
            var combo = new ComboBox
            {
                FontSize = 12,
                Margin = new Thickness(2.5, 1, 2.5, 1),
                MinWidth = 50,
                VerticalAlignment = VerticalAlignment.Center,
                SelectedValuePath = "Key",
                DisplayMemberPath = "Value",
            };
            combo.SelectionChanged += SpeakableComboBox_SelectionChanged;
            return combo;
        }
    }

    // roundtrip xaml format provider
    class PhraseParser
    {
        private string _property;

        /// <summary>
        /// Replaced by each Parse call; the caller adds it to a FlowDocument.
        /// </summary>
        public Paragraph Parent { get; private set; }

        /// <summary>
        /// LeftBrace, Colon, PropertyValue, Comma and RightBrace tokens add nothing here; a
        /// Property token pulls in the tokens after it. Unrecognized properties become literal
        /// Runs, so {foo:bar} is written back unchanged as "{foo:bar}".
        /// </summary>
        internal void Parse(string text)
        {
            Parent = new Paragraph();
            var tokenizer = new PhraseTokenizer(text);

            for (var tok = tokenizer.Next(); tok != null; tok = tokenizer.Next())
            {
                switch (tok.Type)
                {
                case TokenTypes.Text:
                    Parent.Inlines.Add(new Run(tok.Value));
                    continue;
                case TokenTypes.Property:
                    break;
                default:
                    continue;
                }
                _property = tok.Value;

                // Peek ahead, we need to check if the next token is a ':'
                // and if the one after that is a PropertyValue token
                tok = tokenizer.Next();
                // Property tokens come only from a fully scanned object, and a property name ends
                // at ':' or '}'. So the next token is a Colon or a RightBrace, never null, and a
                // Colon is always followed by a PropertyValue.
                if (tok.Type == TokenTypes.Colon)
                {
                    tok = tokenizer.Next();
                    if (tok.Type == TokenTypes.PropertyValue)
                    {
                        // For readmode, cadence and pause, a value outside the exact,
                        // case-sensitive set adds no inline, so that markup is absent from the
                        // next written Description.
                        if (_property == "readmode")
                        {
                            InsertReadMode(tok.Value);
                        }
                        else if (_property == "cadence")
                        {
                            InsertCadence(tok.Value);
                        }
                        else if (_property == "pause")
                        {
                            InsertPause(tok.Value);
                        }
                        else if (_property == "id")
                        {
                            InsertComponentRef(_property, tok.Value);
                        }
                        else
                        {
                            var markupText = "{" + _property + ":" + tok.Value + "}";
                            Parent.Inlines.Add(new Run(markupText));
                        }
                    }
                }
                else if (_property == "reset")
                {
                    InsertReset();
                }
                else
                {
                    // A valueless property other than reset, for example {foo}, is kept as the
                    // literal text "{foo}".
                    var markupText = "{" + _property + "}";
                    Parent.Inlines.Add(new Run(markupText));
                }
            }

        }

        private void InsertReset()
        {
            Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.Reset));
        }

        private void InsertReadMode(string propertyValue) //("sentence") 
        {
            if (propertyValue == "sentence")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadSentence));
            }
            if (propertyValue == "character")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadCharacters));
            }
        }
        /// <summary>
        /// Example: "150%" selects ReadFaster (6), which PhraseWriter writes back as MarkupList[6],
        /// "{cadence:150%}".
        /// </summary>
        private void InsertCadence(string propertyValue)
        {
            if (propertyValue == "50%")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadSlowest));
            }
            if (propertyValue == "75%")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadSlower));
            }
            if (propertyValue == "100%")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadNormal));
            }
            if (propertyValue == "150%")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadFaster));
            }
            if (propertyValue == "200%")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.ReadFastest));
            }
        }

        private void InsertPause(string propertyValue)
        {
            if (propertyValue == "short")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.PauseQuarterSecond));
            }
            if (propertyValue == "medium")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.PauseHalfSecond));
            }
            if (propertyValue == "long")
            {
                Parent.Inlines.Add(CreateDropDown(WorkflowItemControl.PauseOneSecond));
            }
        }

        private void InsertComponentRef(string property, string propertyValue)
        {
            Parent.Inlines.Add(CreateComponentDropDown(propertyValue));
        }

        /// <summary>
        /// Adds every DropDownItems string, so item positions equal the index constants. Parse
        /// passes no caret and places the returned container itself; the markup menu passes the
        /// caret position on to InlineElementContainer.
        /// </summary>
        public static Inline CreateDropDown(int selectedIndex, TextPointer caretPosition = null)
        {
            var combo = WorkflowItemControl.CreateMarkupComboBox(selectedIndex);
            foreach (var item in WorkflowItemControl.DropDownItems)
            {
                var comboItem = new ComboBoxItem();
                comboItem.Content = item;
                combo.Items.Add(comboItem);
            }

            if (caretPosition == null)
                return new InlineElementContainer(combo);

            return new InlineElementContainer(combo, caretPosition);
        }

        /// <summary>
        /// Selects the item whose Key equals selectedId. Each match overwrites SelectedIndex, so
        /// with duplicate keys the last one stays selected.
        /// </summary>
        public static Inline CreateComponentDropDown(string selectedId, TextPointer caretPosition = null)
        {
            var combo = WorkflowItemControl.CreateSpeakableComboBox();

            foreach (var item in SpeakWorkflowViewModel.GetSpeakableComponents())
            {
                var comboItem = new ComboBoxItem();
                comboItem.Content = item;
                combo.Items.Add(comboItem);

                if (!string.IsNullOrWhiteSpace(selectedId) &&
                    item.Key == selectedId)
                {
                    var idx = combo.Items.IndexOf(comboItem);
                    combo.SelectedIndex = idx;
                }
            }

            // An empty id selects the first entry. An id with no match leaves nothing selected,
            // and PhraseWriter skips such a combo, so that reference disappears from the next
            // written Description.
            if (string.IsNullOrWhiteSpace(selectedId))
            {
                combo.SelectedIndex = 0;
            }
            else if (combo.SelectedItem == null)
            {
                combo.SelectedIndex = -1;
            }

            if (combo.Items.Count == 0)
            {
                // Need a placeholder so user can still edit markup
                var placeholder = new ComboBoxItem();
                // If this placeholder is the selected item, PhraseWriter writes it as {id:0}.
                placeholder.Content = new SpeakableKeyValuePair("0", "None");
                combo.Items.Add(placeholder);
            }

            if (caretPosition == null)
                return new InlineElementContainer(combo);

            return new InlineElementContainer(combo, caretPosition);
        }

    }

    /// <summary>
    /// Next first drains the queue of a scanned object. Otherwise it tries to scan a whole brace
    /// object at _index, and falls back to a Text token that runs up to the next '{' that starts a
    /// valid object. An object is '{', then properties separated by ',', each a name optionally
    /// followed by ':' and a value, then '}'. A name ends only at ':' or '}', so only the last
    /// property may lack a value, and values may not contain ':' or '{'.
    /// </summary>
    public class PhraseTokenizer
    {
        private readonly string _text;
        /// <summary>
        /// Start of the text not yet turned into tokens; only a Text Consume or a successful
        /// ScanObject in Next advances it.
        /// </summary>
        private int _index;
        private readonly StringBuilder _sbuf = new StringBuilder();
        private Queue<PhraseToken> _queue = new Queue<PhraseToken>();

        public PhraseTokenizer(string text)
        {
            _text = text;
            _index = 0;
        }

        private string GetValue()
        {
            var value = _sbuf.ToString();
            _sbuf.Clear();
            return value;
        }

        /// <summary>
        /// Example for "Hi {reset}": the first call sees a '{' ahead, but ScanObject starts at 0
        /// and fails, so the Text token "Hi " is returned and _index becomes 3. The next call scans
        /// from 3 and returns LeftBrace; Property "reset" and RightBrace follow from the queue,
        /// then null at the end.
        /// </summary>
        public PhraseToken Next()
        {
            // Find next token or consume text from current position to 
            // token of interest
            if (_queue.Count > 0)
            {
                return _queue.Dequeue();
            }

            if (LookAhead(_index, TokenTypes.LeftBrace) != null)
            {
                if (ScanObject(ref _index))
                {
                    // ScanObject consumes each accepted look ahead token
                    // it finds by enqueing it, so if it works dequeue it 
                    return (_queue.Count > 0) ? _queue.Dequeue() : null;
                }
                // A failed scan may have queued part of the object, so those tokens are dropped
                // and the characters are read again as text. _index is unchanged, because
                // ScanObject writes the position back only on success.
                _queue.Clear();
            }

            var tok = LookAhead(_index, TokenTypes.Text);
            Consume(tok, ref _index, false);
            return tok;
        }

        // The next token is a '{', so we got here because
        // we found one. Scan through the tokens making sure it
        // hasn't been pulled out from under us.
        private bool ScanObject(ref int startPosition, bool consumeTokens = true)
        {
            // The scan works on a copy of the position, so a failure leaves the caller's position
            // untouched. With consumeTokens false nothing is queued; LookAhead uses that mode to
            // test whether a '{' inside text starts a valid object.
            var pos = startPosition;

            // Must start with a left curely brace
            var tok = LookAhead(pos, TokenTypes.LeftBrace);
            if (tok == null) return false;
            // This adds one, which matches only when the '{' sits at pos. If text comes first, the
            // property lookahead then meets the '{' and the scan fails, as in Next's "Hi " case.
            Consume(tok, ref pos, consumeTokens);

            // Process 1 or more properties
            // - each ends with a right curely brace
            // - properies will be separated by a comma
            while (true)
            {
                tok = LookAhead(pos, TokenTypes.Property);

                if (tok == null) return false;
                Consume(tok, ref pos, consumeTokens);

                // Will be a colon if there is a defined value
                tok = LookAhead(pos, TokenTypes.Colon);
                if (tok != null)
                {
                    Consume(tok, ref pos, consumeTokens);

                    tok = LookAhead(pos, TokenTypes.PropertyValue);
                    if (tok == null) return false;
                    Consume(tok, ref pos, consumeTokens);
                }

                // Expect a comma or right curely brace 
                tok = LookAhead(pos, TokenTypes.Comma);
                if (tok != null)
                {
                    Consume(tok, ref pos, consumeTokens);
                    continue;
                }

                break;
            }

            // Last token should be a '}'
            tok = LookAhead(pos, TokenTypes.RightBrace);
            if (tok == null) return false;
            Consume(tok, ref pos, consumeTokens);

            if (consumeTokens) startPosition = pos;

            return true;
        }

        /// <summary>
        /// Text, Property and PropertyValue advance by their value length, the single-character
        /// tokens by one. A null token is ignored, so Next can pass an empty Text lookahead at the
        /// end of input.
        /// </summary>
        private void Consume(PhraseToken token, ref int startPosition, bool queueToken = true)
        {
            if (token == null) return;

            if (queueToken) _queue.Enqueue(token);

            switch (token.Type)
            {
                case TokenTypes.PropertyValue:
                case TokenTypes.Text:
                case TokenTypes.Property:
                    startPosition += token.Value.Length;
                    break;
                case TokenTypes.RightBrace:
                case TokenTypes.LeftBrace:
                case TokenTypes.Comma:
                case TokenTypes.Colon:
                    startPosition++;
                    break;
            }
        }

        /// <summary>
        /// Moves no position: ordinary characters collect in a local buffer, and each delimiter
        /// either completes the requested token or ends the search with null. For structural
        /// requests, preceding ordinary characters are skipped. In Text mode delimiters are kept as
        /// text, except a '{' that ScanObject accepts. Example in "{pause:short}": a Property
        /// request from 1 returns "pause" at ':', and a PropertyValue request from 7 returns
        /// "short" at '}'.
        /// </summary>
        private PhraseToken LookAhead(int startPosition, TokenTypes tokenType)
        {
            var sbuf = new StringBuilder();

            for (var i = startPosition; i < _text.Length; i++)
            {
                var c = _text[i];

                if (c == '{')
                {
                    if (tokenType == TokenTypes.LeftBrace)
                    {
                        return new PhraseToken { Type = TokenTypes.LeftBrace };
                    }
                    if (tokenType != TokenTypes.Text)
                    {
                        // Expected token was something else
                        return null;
                    }

                    // Test if we have hit a component token
                    // if we did need to process that
                    if (tokenType == TokenTypes.Text && ScanObject(ref i, false))
                    {
                        // Stop, we have a value we need
                        break;
                    }
                }
                if (c == '}')
                {
                    if (tokenType == TokenTypes.RightBrace)
                    {
                        return new PhraseToken { Type = TokenTypes.RightBrace };
                    }
                    // A name needs at least one character, so "{}" fails to scan and stays text.
                    if (tokenType == TokenTypes.Property && sbuf.Length > 0)
                    {
                        return new PhraseToken { Type = TokenTypes.Property, Value = sbuf.ToString() };
                    }
                    if (tokenType == TokenTypes.PropertyValue && sbuf.Length > 0)
                    {
                        return new PhraseToken { Type = TokenTypes.PropertyValue, Value = sbuf.ToString() };
                    }
                    if (tokenType != TokenTypes.Text)
                    {
                        // Expected token was something else
                        return null;
                    }
                }
                if (c == ':')
                {
                    if (tokenType == TokenTypes.Colon)
                    {
                        return new PhraseToken { Type = TokenTypes.Colon };
                    }
                    if (tokenType == TokenTypes.Property && sbuf.Length > 0)
                    {
                        return new PhraseToken { Type = TokenTypes.Property, Value = sbuf.ToString() };
                    }
                    if (tokenType != TokenTypes.Text)
                    {
                        // Expected token was something else
                        return null;
                    }

                    // colons not currently expected in text, but here for completeness
                }
                if (c == ',')
                {
                    if (tokenType == TokenTypes.Comma)
                    {
                        return new PhraseToken { Type = TokenTypes.Comma };
                    }
                    if (tokenType == TokenTypes.PropertyValue && sbuf.Length > 0)
                    {
                        return new PhraseToken { Type = TokenTypes.PropertyValue, Value = sbuf.ToString() };
                    }
                    if (tokenType != TokenTypes.Text)
                    {
                        // Expected token was something else
                        return null;
                    }
                }

                sbuf.Append(c);
            }

            // Only Text may run to the end of input; an unclosed object yields null for its next
            // part.
            if (sbuf.Length > 0 && tokenType == TokenTypes.Text)
            {
                return new PhraseToken { Type = TokenTypes.Text, Value = sbuf.ToString() };
            }

            return null;
        }
    }

    public class PhraseToken
    {
        public TokenTypes Type { get; set; }

        public string Value { get; set; }
    }

    class PhraseWriter
    {
        /// <summary>
        /// Entry i is the markup for DropDownItems[i] and is looked up by the combo's
        /// SelectedIndex, so both arrays need the same length and order.
        /// </summary>
        internal static string[] MarkupList = {
            "{reset}", "{readmode:sentence}", "{readmode:character}", "{cadence:50%}",
            "{cadence:75%}", "{cadence:100%}", "{cadence:150%}", "{cadence:200%}",
            "{pause:short}", "{pause:medium}", "{pause:long}"
        };

        /// <summary>
        /// Paragraphs are joined with no separator. Non-Paragraph blocks, inlines other than Run or
        /// InlineElementContainer, and combos with no selected item add nothing.
        /// </summary>
        public string Write(FlowDocument document)
        {
            var sb = new StringBuilder();

            foreach (var blockElement in document.Blocks)
            {
                var pg = blockElement as Paragraph;
                if (pg == null)
                    continue;

                foreach (var inline in pg.Inlines)
                {
                    var run = inline as Run;
                    if (run != null)
                    {
                        sb.Append(run.Text);
                        continue;
                    }

                    var inlineCont = inline as InlineElementContainer;
                    if (inlineCont == null)
                        continue;

                    var combo = inlineCont.Child as ComboBox;
                    if (combo == null || !(combo.SelectedItem is ComboBoxItem))
                        continue;

                    var comboItem = (ComboBoxItem)combo.SelectedItem;
                    if (comboItem.Content is string)
                    {
                        // Markup items hold plain strings, which tells them apart from component
                        // items; for example, "Pause 1 second" at index 10 writes "{pause:long}".
                        var markup = MarkupList[combo.SelectedIndex];
                        sb.Append(markup);
                    }
                    else if (comboItem.Content is SpeakableKeyValuePair)
                    {
                        var component = (SpeakableKeyValuePair)comboItem.Content;
                        sb.Append("{id:");
                        sb.Append(component.Key);
                        sb.Append('}');
                    }
                }
            }

            return sb.ToString();
        }
    }
}
