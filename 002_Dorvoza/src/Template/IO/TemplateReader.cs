/*
 * Turns template XML into the template object model. ReadTemplates parses a whole document into
 * groups of screen templates, while ReadTemplate parses only the first element as a single screen
 * template. Each Parse method starts with the reader on its element's start tag and reads that
 * element's attributes. Container readers then read forward to their own end tag, so the caller's
 * loop resumes after it, while leaf readers leave any children to the caller's loop. One XmlReader
 * is shared down the whole call chain, and after a full read, documents with a version below 3 are
 * migrated step by step up to 3.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Dorvoza.ComponentModel;
using Dorvoza.TE.Util;

namespace Dorvoza.Template.IO
{
    /// <summary>
    /// Has no fields and keeps no state between calls, so parse methods share only the reader
    /// passed down to them.
    /// </summary>
    public static class TemplateReader
    {
        /// <summary>
        /// Element names are compared with reader.Name by exact, case-sensitive equality, so a tag
        /// spelled with different case is not recognised.
        /// </summary>
        public const String ELEMENT_TEMPLATES = "templates";
        public const String ELEMENT_SCREEN_GROUP = "screen-group";
        public const String ELEMENT_SCREEN_TEMPLATE = "screen-template";
        public const String ELEMENT_LAYOUT_BLOCK = "layout-block";
        public const String ELEMENT_SHORTCUT_ITEM = "shortcut-item";
        public const String ELEMENT_CONTEXT_MENU = "context-menu";
        public const String ELEMENT_DISPLAY_TEXT = "display-text";
        public const String ELEMENT_INPUT_FIELD = "input-field";
        public const String ELEMENT_INPUT_LABEL = "input-label";
        public const String ELEMENT_INLINE_MESSAGE = "inline-message";
        public const String ELEMENT_MENU_ITEM = "menu-item";
        public const String ELEMENT_BUTTON = "button";
        public const String ELEMENT_LIST = "list";
        public const String ELEMENT_LIST_ITEMS = "list-item";
        public const String ELEMENT_INLINE_BLOCK = "inline-block";
        public const String ELEMENT_HEADER_COMPONENT = "header";
        public const String ELEMENT_FOOTER_COMPONENT = "footer";
        public const String ELEMENT_IMAGE_COMPONENT = "image";
        public const String ELEMENT_LOGO_COMPONENT = "logo";
        public const String ELEMENT_NEXTPAGE = "next-page";
        public const String ELEMENT_SPAN_GROUP = "span-group";
        public const String ELEMENT_TABLE_COMPONENT = "table";
        public const String ELEMENT_EMPTY_COMPONENT = "empty";
        public const String ELEMENT_PROMPT = "prompt";
        public const String ELEMENT_WORKFLOW = "workflow";
        public const String ELEMENT_WORKFLOW_ACTION = "workflow-action";
        public const String ELEMENT_WORKFLOW_GRAMMAR = "workflow-grammar";

        /// <summary>
        /// When an attribute is missing, the property keeps whatever the constructed object already
        /// holds. The exceptions are html-id, which gets a generated id, and
        /// start-row/start-column, which default to 0.
        /// </summary>
        public const String ATTR_VERSION = "version";
        public const String ATTR_NEXT_AUTO_NUMBER = "next-auto-number";
        public const String ATTR_HOST_PROFILE = "host-profile";
        public const String ATTR_NAME = "name";
        public const String ATTR_MATCH = "match";
        public const String ATTR_VALUE = "value";
        public const String ATTR_CONTENT = "content";
        public const String ATTR_ACCEPT = "accept";
        public const String ATTR_FIELD_WIDTH = "field-width";

        public const String ATTR_KEYBOARD_PORTRAIT = "keyboard-portrait";
        public const String ATTR_KEYBOARD_LANDSCAPE = "keyboard-landscape";
        public const String ATTR_KEYBOARD_DISPLAY = "keyboard-display";
        public const String ATTR_MAX_LENGTH = "max-length";
        public const String ATTR_COPY_VALUE = "copy-value";
        public const String ATTR_RETURN_KEY = "return-key";
        
        public const String ATTR_TITLE = "title";
        /// <summary>
        /// ATTR_ITEM_VALUE and ATTR_VALUE hold the same text, as do ATTR_ITEM_LABEL and ATTR_LABEL,
        /// so either constant of a pair finds the same attribute.
        /// </summary>
        public const String ATTR_ITEM_KEY = "key";
        public const String ATTR_ITEM_LABEL = "label";
        public const String ATTR_ITEM_VALUE = "value";
        /// <summary>
        /// start-row and start-column are 1-based in the XML and stored 0-based; see
        /// ParseRowColumnAttributes.
        /// </summary>
        public const String ATTR_START_ROW = "start-row";
        public const String ATTR_START_COL = "start-column";
        public const String ATTR_SPAN_ROWS = "span-rows";
        public const String ATTR_TYPE = "type";
        public const String ATTR_CHEVRON_CLASS = "chevron-class";
        public const String ATTR_BUTTON_CLASS = "button-class";
        public const String ATTR_ON_CLICK = "on-click";
        public const String ATTR_INSERT_MESSAGE = "insert-message";
        public const String ATTR_LABEL = "label";
        public const String ATTR_IMAGE_NAME = "image-name";
        public const String ATTR_IMAGE_REF = "image-ref";
        /// <summary>
        /// These flags are read with Convert.ToBoolean, which accepts "true" or "false" in any
        /// letter case; other text throws FormatException.
        /// </summary>
        public const String ATTR_ISHIDE = "ishide";
        public const String ATTR_ISGLOBAL = "isglobal";
        public const String ATTR_ISVOICEENABLED = "isvoiceenabled";
        public const String ATTR_COL_COUNT = "column-count";
        public const String ATTR_ROW_COUNT = "row-count";
        public const String ATTR_ALT_ROW_COLOR = "alt-row-color";
        public const String ATTR_TABLE_WIDTH = "table-width";
        /// <summary>
        /// Holds a comma-separated list of numbers in invariant-culture form, such as
        /// "30,40.5,29.5"; see ParseTableColumnWidths.
        /// </summary>
        public const String ATTR_TABLE_COL_WIDTHS = "table-column-widths";
        public const String ATTR_TABLE_IS_DYNAMIC = "is-dynamic";
        public const String ATTR_TABLE_SELECT_COMMAND = "select-cmd";
        public const String ATTR_TABLE_NAVIGATE_UP_COMMAND = "up-cmd";
        public const String ATTR_TABLE_NAVIGATE_DOWN_COMMAND = "down-cmd";
        public const String ATTR_ON_ENTER = "on-enter";
        public const String ATTR_ON_EXIT = "on-exit";
        public const String ATTR_ON_FOCUS = "on-focus";
        public const String ATTR_ON_BLUR = "on-blur";
        public const String ATTR_RUN_SCRIPT = "run-script";
        public const String ATTR_SEND_TEXT = "send-text";
        public const String ATTR_LISTEN_STARTED = "listen-started";
        public const String ATTR_LISTEN_FINISHED = "listen-finished";
        public const String ATTR_IMAGE_CMD = "image-cmd";
        public const String ATTR_VOICE_RECOGNITION_PHRASE = "voicephrase";
        /// <summary>
        /// Read by ParseHtmlAttributes for every component passed to it as an IHtmlTag.
        /// </summary>
        public const String ATTR_HTML_ID = "html-id";
        public const String ATTR_HTML_CLASS = "html-class";
        public const String ATTR_HTML_STYLE = "html-style";

        /// <summary>
        /// The stream stays owned by the caller, because XmlReader.Create's default settings do not
        /// close it. ParseTemplates swallows XmlException and returns what it read so far, so a
        /// truncated document yields a partial, unmigrated Templates rather than an error.
        /// </summary>
        public static Templates ReadTemplates(Stream inputStream)
        {
            return ParseTemplates(XmlReader.Create(inputStream));
        }

        /// <summary>
        /// Parses the first element of the stream as a screen template, whatever its name, and
        /// applies no version migration. It returns null when no element is found or an
        /// XmlException is raised, including one raised part way through the template, which
        /// discards what was already parsed.
        /// </summary>
        public static ScreenTemplate ReadTemplate(Stream inputStream)
        {
            var reader = XmlReader.Create(inputStream);
            try
            {
                // Skips the declaration, comments and whitespace that come before the first
                // element.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        return ParseScreenTemplate(reader);
                    }
                }
            }
            catch (XmlException)
            {
            }
            return null;
        }

        #region Parsing Methods

        #region Templates Parse Methods

        /// <summary>
        /// Walks the whole document once. The templates element supplies the version and counter,
        /// and each screen-group goes to ParseScreenGroup, which reads through its own end tag. The
        /// elements seen here are therefore only those outside any group, and all of them except
        /// templates and screen-group are ignored.
        /// </summary>
        private static Templates ParseTemplates(XmlReader reader)
        {
            // Version starts at 0, so a document without a version attribute is treated as the
            // oldest format and receives every migration step.
            var templates = new Templates {Version = 0};
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case ELEMENT_TEMPLATES:
                                if (reader.HasAttributes)
                                {
                                    // Convert.ToInt32 throws FormatException for non-numeric text.
                                    // That is not an XmlException, so it propagates out of this
                                    // method.
                                    if (reader.MoveToAttribute(ATTR_VERSION))
                                        templates.Version = System.Convert.ToInt32(reader.Value);
                                    if (reader.MoveToAttribute(ATTR_NEXT_AUTO_NUMBER))
                                        templates.NextAutoNumber = System.Convert.ToInt32(reader.Value);
                                }
                                break;
                            case ELEMENT_SCREEN_GROUP:
                                var group = ParseScreenGroup(reader);
                                templates.Add(group);
                                break;
                        }
                    }
                }

                // Migration runs only after the whole document is read, because each step walks
                // every group. Version 1 runs the 1→2 and 2→3 steps, while version 5 enters
                // UpdateTemplateVersion but matches no step and is left as read. An XmlException
                // jumps past this test, so a partial result is never migrated.
                if (templates.Version != 3)
                    UpdateTemplateVersion(templates);
            }
            catch (XmlException)
            {
            }
            return templates;
        }

        /// <summary>
        /// Steps run in ascending order, and each sets Version to its target, so later tests see
        /// the raised number. Each step expects the data in the shape the one before it produced.
        /// </summary>
        private static void UpdateTemplateVersion(Templates templates)
        {
            if (templates.Version < 1)
                UpdateTemplateFrom0To1(templates);
            if (templates.Version < 2)
                UpdateTemplateFrom1To2(templates);
            if (templates.Version < 3)
                UpdateTemplateFrom2To3(templates);
        }

        /// <summary>
        /// Applies the component rewrite to every template of every group, then records version 1.
        /// </summary>
        private static void UpdateTemplateFrom0To1(Templates templates)
        {
            foreach (var group in templates)
            {
                foreach (var template in group)
                {
                    UpdateTemplateFrom0To1Component(template);
                }
            }
            templates.Version = 1;
        }

        /// <summary>
        /// For a non-null menu value, "{AutoEnter}" is appended, so "1" becomes "1{AutoEnter}". A
        /// non-null shortcut key that is four characters long and accepted by KeyCodeUtil.IsHex
        /// once upper-cased is passed, as written rather than upper-cased, to
        /// MigrationHelper.MakeHexSequence. Any other key is wrapped in braces, so "F3" becomes
        /// "{F3}". A second pass over the same data would add a second suffix and second braces,
        /// which is why it runs only below version 1.
        /// </summary>
        private static void UpdateTemplateFrom0To1Component(IComponent component)
        {
            if (component is MenuItemComponent)
            {
                var menu = component as MenuItemComponent;
                if (menu.Value != null)
                    menu.Value += "{AutoEnter}";
            }
            if (component is ShortcutComponent)
            {
                var shortcut = component as ShortcutComponent;
                if (shortcut.Key != null)
                {
                    if (shortcut.Key.Length == 4 && KeyCodeUtil.IsHex(shortcut.Key.ToUpper()))
                    {
                        shortcut.Key = MigrationHelper.MakeHexSequence(shortcut.Key);
                    }
                    else
                    {
                        shortcut.Key = String.Format("{0}{1}{2}", "{",
                            shortcut.Key, "}");
                    }
                }
            }
            // Children are visited after the component itself, so items nested at any depth in
            // containers are converted too.
            if (component is ComponentContainer)
            {
                foreach (var child in (component as ComponentContainer))
                {
                    UpdateTemplateFrom0To1Component(child);
                }
            }
        }

        /// <summary>
        /// Applies the 1→2 component rewrite to every template of every group, then records version
        /// 2.
        /// </summary>
        private static void UpdateTemplateFrom1To2(Templates templates)
        {
            foreach (var group in templates)
            {
                foreach (var template in group)
                {
                    UpdateTemplateFrom1To2Component(template);
                }
            }
            templates.Version = 2;
        }

        /// <summary>
        /// Passes every menu value and shortcut key through
        /// MigrationHelper.UpdateToUnicodePrivateUse, recursing into containers the same way the
        /// 0→1 step does. A new helper is created for each component visited, so no helper state
        /// carries from one component to the next. There is no null test here, so null values reach
        /// the helper as they are.
        /// </summary>
        private static void UpdateTemplateFrom1To2Component(IComponent component)
        {
            var ansiToPuaHelper = new MigrationHelper();
            if (component is MenuItemComponent)
            {
                var menuItem = component as MenuItemComponent;
                menuItem.Value = ansiToPuaHelper.UpdateToUnicodePrivateUse(menuItem.Value);
            }
            if (component is ShortcutComponent)
            {
                var shortcut = component as ShortcutComponent;
                shortcut.Key = ansiToPuaHelper.UpdateToUnicodePrivateUse(shortcut.Key);
            }
            if (component is ComponentContainer)
            {
                foreach (var child in (component as ComponentContainer))
                {
                    UpdateTemplateFrom1To2Component(child);
                }
            }
        }

        /// <summary>
        /// Resets NextAutoNumber to 1 before renaming, so any counter read from the file is
        /// replaced and numbering restarts for this document. The template named exactly "global"
        /// keeps its name and gets Match "false". Every other template is renamed by calling
        /// GetNextAutoNumberTemplateName once each, in group order and then template order.
        /// </summary>
        private static void UpdateTemplateFrom2To3(Templates templates)
        {
            templates.NextAutoNumber = 1;
            foreach (var group in templates)
            {
                foreach (var template in group)
                {
                    if (template.Name.Equals("global"))
                    {
                        template.Match = "false";
                    }
                    else
                    {
                        template.Name = templates.GetNextAutoNumberTemplateName();
                    }
                }
            }
            templates.Version = 3;
        }

        /// <summary>
        /// Reads the optional name, then collects screen-template elements up to the group's end
        /// tag. Other elements are passed over, but a screen-template nested inside one of them is
        /// still collected because their subtrees are not skipped.
        /// </summary>
        private static ScreenGroup ParseScreenGroup(XmlReader reader)
        {
            var group = new ScreenGroup();
            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_NAME))
                    group.Name = reader.Value;
                // Brings the reader back from the name attribute to the element. On an attribute
                // node IsEmptyElement reports false, and a self-closing group would then read on
                // and take in the templates of the groups after it.
                reader.MoveToElement();
            }

            if (!reader.IsEmptyElement)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_SCREEN_GROUP))
                        break;

                    if (reader.NodeType != XmlNodeType.Element) continue;
                    switch (reader.Name)
                    {
                        case ELEMENT_SCREEN_TEMPLATE:
                            var template = ParseScreenTemplate(reader);
                            group.Add(template);
                            break;
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// Builds one template from its attributes and child elements. Html attributes are read
        /// first, then name, match and the on-enter/on-exit hooks. Layout blocks, span groups,
        /// footers, tables and workflows are parsed by their own readers, each of which consumes
        /// through its end tag. Anything else goes to ParseComponent, which adds recognised leaf
        /// components to the template directly.
        /// </summary>
        private static ScreenTemplate ParseScreenTemplate(XmlReader reader)
        {
            var template = new ScreenTemplate();

            ParseHtmlAttributes(reader, template); 

            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_NAME))
                    template.Name = reader.Value;
                if (reader.MoveToAttribute(ATTR_MATCH))
                    template.Match = reader.Value;
                if (reader.MoveToAttribute(ATTR_ON_ENTER))
                    template.OnEnter = reader.Value;
                if (reader.MoveToAttribute(ATTR_ON_EXIT))
                    template.OnExit = reader.Value;
            }

            // The reader returns to the element node, so that IsEmptyElement is tested on the
            // element and a self-closing template does not take in the templates after it.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_SCREEN_TEMPLATE))					
                        break;	// While...
                    if (reader.NodeType != XmlNodeType.Element) continue;
                    switch (reader.Name)
                    {
                        // A nested start tag is passed over rather than parsed. Its children are
                        // then read as if they belonged to this template, and its end tag ends
                        // this template's loop.
                        case ELEMENT_SCREEN_TEMPLATE:
                            continue; // Should have found EndElement first
                        case ELEMENT_LAYOUT_BLOCK:
                            var layout = ParseLayout(reader);
                            template.Append(layout);
                            break;
                        // Context menus are the only child added with SmartAdd instead of Append.
                        case ELEMENT_CONTEXT_MENU:
                            var context = ParseContextMenu(reader);
                            template.SmartAdd(context);
                            break;
                        case ELEMENT_SPAN_GROUP:
                            var spanGroup = ParseSpanGroup(reader);
                            template.Append(spanGroup);
                            break;
                        case ELEMENT_FOOTER_COMPONENT:
                            var footer = ParseFooterComponent(reader);
                            template.Append(footer);
                            break;
                        // The template is given to the table as its parent.
                        case ELEMENT_TABLE_COMPONENT:
                            var table = ParseTable(reader, template);
                            template.Append(table);
                            break;
                        case ELEMENT_WORKFLOW:
                            var workflow = ParseWorkflow(reader);
                            // ParseWorkflow returns null for a self-closing workflow element, and
                            // nothing is added in that case.
                            if(workflow == null)
                                break;
                            template.Append(workflow);
                            break;
                        // Unrecognised names are ignored by ParseComponent without skipping their
                        // subtree, so any recognised child elements inside them are added to the
                        // template as if they were direct children.
                        default:
                            ParseComponent(reader, template);
                            break;
                    }
                }
            }
            return template;
        }

        /// <summary>
        /// Reads the position and the shortcut fields. No html attributes are read, so a shortcut
        /// gets no Id, class or style from the XML. Like the other leaf readers, it leaves the
        /// reader on an attribute and does not consume child nodes.
        /// </summary>
        private static ShortcutComponent ParseShortcut(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var shortcut = new ShortcutComponent(startRow, startCol);
            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_ISHIDE))
                    shortcut.IsHide = System.Convert.ToBoolean(reader.Value);
                if (reader.MoveToAttribute(ATTR_ISGLOBAL))
                    shortcut.IsGlobal = System.Convert.ToBoolean(reader.Value);
                if (reader.MoveToAttribute(ATTR_ITEM_KEY))
                    shortcut.Key = reader.Value;
                if (reader.MoveToAttribute(ATTR_LABEL))
                    shortcut.Label = reader.Value;
                if (reader.MoveToAttribute(ATTR_ISVOICEENABLED))
                    shortcut.IsVoiceEnabled = System.Convert.ToBoolean(reader.Value);
                if (reader.MoveToAttribute(ATTR_VOICE_RECOGNITION_PHRASE))
                    shortcut.VoiceRecognitionPhrase = reader.Value;
            }
            return shortcut;
        }
        /// <summary>
        /// Every node up to the layout's end tag goes to ParseComponent, which ignores non-element
        /// nodes. Tables, span groups and footers are not among the kinds it knows, so such an
        /// element inside a layout is not kept, though its own recognised child components are
        /// appended to the layout directly.
        /// </summary>
        public static Layout ParseLayout(XmlReader reader)
        {
            var layout = new Layout();

            ParseHtmlAttributes(reader, layout);

            // A self-closing element has no children and no end tag to read up to.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
                return layout;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_LAYOUT_BLOCK))
                    break;
                ParseComponent(reader, layout);
            }
            return layout;
        }
        /// <summary>
        /// Reads no attributes, so the reader is still on the element and IsEmptyElement can be
        /// tested without MoveToElement. Children up to the end tag go to ParseComponent, so a
        /// context menu holds the same kinds of element as a layout.
        /// </summary>
        public static ContextMenu ParseContextMenu(XmlReader reader)
        {
            var context = new ContextMenu();

            if (!reader.IsEmptyElement)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_CONTEXT_MENU))
                        break;	// While...
                    ParseComponent(reader, context);
                }
            }
            return context;
        }
       
        /// <summary>
        /// Parsed the same way as a layout, but the loop stops at the span-group end tag.
        /// </summary>
        public static SpanGroup ParseSpanGroup(XmlReader reader)
        {
            var spanGroup = new SpanGroup();

            ParseHtmlAttributes(reader, spanGroup);

            // A self-closing element has no children and no end tag to read up to.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
                return spanGroup;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_SPAN_GROUP))
                    break;
                ParseComponent(reader, spanGroup);
            }
            return spanGroup;
        }

        /// <summary>
        /// Creates a row-count × column-count grid and fills it with child elements in document
        /// order, row by row. The n-th child element, counting from 0, goes to row n / colCount and
        /// column n % colCount. With row-count 2 and column-count 3, the fifth child (n = 4) lands
        /// in row 1, column 1. Elements beyond rows × columns are ignored. When either count is 0,
        /// the product is 0, so the division is never reached.
        /// </summary>
        private static TableComponent ParseTable(XmlReader reader, IComponent parent)
        {
            TableComponent table = null;
            var rowCount = 0;
            var colCount = 0;
            var tableIndex = 0;
            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_ROW_COUNT))
                    rowCount = System.Convert.ToInt32(reader.Value);
                if (reader.MoveToAttribute(ATTR_COL_COUNT))
                    colCount = System.Convert.ToInt32(reader.Value);
                // The table is created only when the element has attributes. Otherwise it stays
                // null, ParseHtmlAttributes returns at once, and every child is dropped because
                // the counts give no cells.
                table = new TableComponent(parent, rowCount, colCount, -1, -1);
                if (reader.MoveToAttribute(ATTR_ALT_ROW_COLOR))
                    table.AlternatingRowColor = reader.Value;
                if (reader.MoveToAttribute(ATTR_TABLE_WIDTH))
                    table.Width = System.Convert.ToInt32(reader.Value);
                if (reader.MoveToAttribute(ATTR_TABLE_IS_DYNAMIC))
                    table.IsDynamic = System.Convert.ToBoolean(reader.Value);
                if (reader.MoveToAttribute(ATTR_TABLE_SELECT_COMMAND))
                    table.SelectCommand = reader.Value;
                if (reader.MoveToAttribute(ATTR_TABLE_NAVIGATE_UP_COMMAND))
                    table.NavigateUpCommand = reader.Value;
                if (reader.MoveToAttribute(ATTR_TABLE_NAVIGATE_DOWN_COMMAND))
                    table.NavigateDownCommand = reader.Value;
                ParseTableColumnWidths(reader, table);
            }

            ParseHtmlAttributes(reader, table);

            // Every element node counts toward the index. That includes one whose name
            // ParseGridComponent ignores and one nested inside an earlier child, so such elements
            // still use up a cell.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_TABLE_COMPONENT))
                    break;
                // Redirect output of children to the table
                if (reader.NodeType == XmlNodeType.Element && tableIndex < rowCount * colCount)
                {
                    ParseGridComponent(reader, table,
                        tableIndex / colCount, tableIndex % colCount);
                    tableIndex++;
                }
            }
            return table;
        }

        /// <summary>
        /// Ignores the reader's attributes and places the component at -1, -1. Where it ends up
        /// depends only on how the caller adds it.
        /// </summary>
        private static EmptyComponent ParseEmptyComponent(XmlReader reader)
        {
            return new EmptyComponent(-1, -1);
        }

        #endregion


        #region Component Parse Methods

        /// <summary>
        /// Dispatches one element to its reader and adds the result to the container. A logo is put
        /// at the front with AddFirst, ahead of items read before it, while every other kind is
        /// appended in document order. Non-element nodes and unknown names do nothing, so callers
        /// may pass every node they read.
        /// </summary>
        private static void ParseComponent(XmlReader reader, ListComponentContainer container)
        {
            if (reader.NodeType != XmlNodeType.Element) return;
            switch (reader.Name)
            {
                case ELEMENT_DISPLAY_TEXT:
                    var display = ParseDisplayText(reader);
                    container.Append(display);
                    break;
                case ELEMENT_INPUT_FIELD:
                    var input = ParseInputField(reader);
                    container.Append(input);
                    break;
                case ELEMENT_HEADER_COMPONENT:
                    var header = ParseHeaderComponent(reader);
                    container.Append(header);
                    break;
                case ELEMENT_IMAGE_COMPONENT:
                    var image = ParseImageComponent(reader);
                    container.Append(image);
                    break;
                case ELEMENT_MENU_ITEM:
                    var menu = ParseMenuItem(reader);
                    container.Append(menu);
                    break;
                case ELEMENT_BUTTON:
                    var button = ParseButton(reader);
                    container.Append(button);
                    break;
                case ELEMENT_INLINE_MESSAGE:
                    var message = ParseMessage(reader);
                    container.Append(message);
                    break;
                case ELEMENT_SHORTCUT_ITEM:
                    var shortcut = ParseShortcut(reader);
                    container.Append(shortcut);
                    break;
                case ELEMENT_NEXTPAGE:
                    var nextpage = ParseNextPage(reader);
                    container.Append(nextpage);
                    break;
                case ELEMENT_PROMPT:
                    var prompt = ParsePrompt(reader);
                    container.Append(prompt);
                    break;
                case ELEMENT_LOGO_COMPONENT:
                    var logo = ParseLogo(reader);
                    container.AddFirst(logo);
                    break;
                case ELEMENT_WORKFLOW_ACTION:
                    var workflowAction = ParseWorkflowAction(reader);
                    container.Append(workflowAction);
                    break;
                case ELEMENT_EMPTY_COMPONENT:
                    var empty = ParseEmptyComponent(reader);
                    container.Append(empty);
                    break;
            }
        }

        /// <summary>
        /// Grid counterpart of ParseComponent, placing the result at the given row and column with
        /// Insert. Prompt and workflow-action elements are not handled here, so their cell stays
        /// empty even though ParseTable still counts them. A null container returns at once; this
        /// is the case for a table built from an element without attributes.
        /// </summary>
        private static void ParseGridComponent(XmlReader reader, GridComponentContainer container, int row, int col)
        {
            if (reader.NodeType != XmlNodeType.Element || container == null) return;
            switch (reader.Name)
            {
                case ELEMENT_DISPLAY_TEXT:
                    var display = ParseDisplayText(reader);
                    container.Insert(display, new[] {row, col});
                    break;
                case ELEMENT_INPUT_FIELD:
                    var input = ParseInputField(reader);
                    container.Insert(input, new[] {row, col});
                    break;
                case ELEMENT_HEADER_COMPONENT:
                    var header = ParseHeaderComponent(reader);
                    container.Insert(header, new[] {row, col});
                    break;
                case ELEMENT_IMAGE_COMPONENT:
                    var image = ParseImageComponent(reader);
                    container.Insert(image, new[] {row, col});
                    break;
                case ELEMENT_MENU_ITEM:
                    var menu = ParseMenuItem(reader);
                    container.Insert(menu, new[] {row, col});
                    break;
                case ELEMENT_BUTTON:
                    var button = ParseButton(reader);
                    container.Insert(button, new[] {row, col});
                    break;
                case ELEMENT_INLINE_MESSAGE:
                    var message = ParseMessage(reader);
                    container.Insert(message, new[] {row, col});
                    break;
                case ELEMENT_SHORTCUT_ITEM:
                    var shortcut = ParseShortcut(reader);
                    container.Insert(shortcut, new[] {row, col});
                    break;
                case ELEMENT_NEXTPAGE:
                    var nextpage = ParseNextPage(reader);
                    container.Insert(nextpage, new[] {row, col});
                    break;
                case ELEMENT_LOGO_COMPONENT:
                    var logo = ParseLogo(reader);
                    container.Insert(logo, new[] { row, col });
                    break;
                case ELEMENT_EMPTY_COMPONENT:
                    var empty = ParseEmptyComponent(reader);
                    container.Insert(empty, new[] { row, col });
                    break;
            }
        }

        /// <summary>
        /// Reads the row/column position, then the html attributes, then value and copy-value. Each
        /// MoveToAttribute looks up its attribute by name from whichever attribute the reader is
        /// on, so the earlier helpers leaving the reader on an attribute does not matter.
        /// </summary>
        private static TextComponent ParseDisplayText(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var display = new TextComponent(startRow, startCol);

            ParseHtmlAttributes(reader, display);

            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_VALUE))
                    display.Value = reader.Value;
                if (reader.MoveToAttribute(ATTR_COPY_VALUE))
                    display.CopyValue = reader.Value;
            }
            return display;
        }

        /// <summary>
        /// Reads the position and html attributes, then maps image-ref to Source and copy-value to
        /// CopyValue.
        /// </summary>
        private static ImageComponent ParseImageComponent(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var image = new ImageComponent(startRow, startCol);

            ParseHtmlAttributes(reader, image);

			if (reader.HasAttributes)
			{
			    if (reader.MoveToAttribute(ATTR_IMAGE_REF))
					image.Source = reader.Value;
                if (reader.MoveToAttribute(ATTR_COPY_VALUE))
                    image.CopyValue = reader.Value;
			}
			return image;
        }

        /// <summary>
        /// Reads the position and html attributes, then only the value attribute.
        /// </summary>
        private static HeaderComponent ParseHeaderComponent(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var header = new HeaderComponent(startRow, startCol);

            ParseHtmlAttributes(reader, header);

            if (reader.HasAttributes && reader.MoveToAttribute(ATTR_VALUE))
                header.Value = reader.Value;

            return header;
        }

        /// <summary>
        /// Unlike ParseComponent, this loop also accepts nested tables, with the footer as their
        /// parent, and span groups; everything else goes to ParseComponent. IsEmptyElement is
        /// tested before any attribute is read, while the reader is still on the element, so no
        /// MoveToElement is needed.
        /// </summary>
        private static FooterComponent ParseFooterComponent(XmlReader reader)
        {
			var footer = new FooterComponent(-1, -1);

			if (reader.IsEmptyElement)
			{
                ParseHtmlAttributes(reader, footer);
			    return footer;
			}

            ParseHtmlAttributes(reader, footer);

			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_FOOTER_COMPONENT))
					break;
                // reader.Name is tested for every node type, not only start tags. A nested table
                // or span group reads through its own end tag, so that end tag never reaches this
                // test.
                if (reader.Name == ELEMENT_TABLE_COMPONENT)
                {
                    footer.Append(ParseTable(reader, footer));
                }
                else if (reader.Name == ELEMENT_SPAN_GROUP)
                {
                    footer.Append(ParseSpanGroup(reader));
                }
                else
                {
                    ParseComponent(reader, footer);
                }

			}
			return footer;
        }

        /// <summary>
        /// Reads focus and blur hooks, input rules and keyboard settings. MaxLength is kept as the
        /// attribute text and is not converted to a number here.
        /// </summary>
        private static FieldComponent ParseInputField(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var inputField = new FieldComponent(startRow, startCol);

            ParseHtmlAttributes(reader, inputField);

            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_ON_FOCUS))
                    inputField.OnFocus = reader.Value;
                if (reader.MoveToAttribute(ATTR_ON_BLUR))
                    inputField.OnBlur = reader.Value;
                if (reader.MoveToAttribute(ATTR_ACCEPT))
                    inputField.Accept = reader.Value;
                if (reader.MoveToAttribute(ATTR_MAX_LENGTH))
                    inputField.MaxLength = reader.Value;
                if (reader.MoveToAttribute(ATTR_COPY_VALUE))
                    inputField.CopyValue = reader.Value;
                if (reader.MoveToAttribute(ATTR_KEYBOARD_PORTRAIT))
                    inputField.KeyboardPortrait = reader.Value;
                if (reader.MoveToAttribute(ATTR_KEYBOARD_LANDSCAPE))
                    inputField.KeyboardLandscape = reader.Value;
                if (reader.MoveToAttribute(ATTR_KEYBOARD_DISPLAY))
                    inputField.KeyboardDisplay = reader.Value;

            }
            return inputField;
        }

        /// <summary>
        /// Reads the position and html attributes, then label, value and the two style classes.
        /// Value is the field the 0→1 and 1→2 migrations rewrite.
        /// </summary>
        private static MenuItemComponent ParseMenuItem(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var menuItem = new MenuItemComponent(startRow, startCol);

            ParseHtmlAttributes(reader, menuItem);

            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_LABEL))
                    menuItem.Label = reader.Value;
                if (reader.MoveToAttribute(ATTR_VALUE))
                    menuItem.Value = reader.Value;
                if (reader.MoveToAttribute(ATTR_CHEVRON_CLASS))
                    menuItem.ChevronStyleClass = reader.Value;
                if (reader.MoveToAttribute(ATTR_BUTTON_CLASS))
                    menuItem.ButtonStyleClass = reader.Value;
            }
            return menuItem;
        }

        /// <summary>
        /// Reads the position and html attributes, then value, type, click handler, style class and
        /// image source.
        /// </summary>
        private static ButtonComponent ParseButton(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var button = new ButtonComponent(startRow, startCol);

            ParseHtmlAttributes(reader, button);

            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_VALUE))
                    button.Value = reader.Value;
                if (reader.MoveToAttribute(ATTR_TYPE))
                {
                    InputComponent.InputType type;
                    // Matching ignores letter case. When the text does not parse, Enum.TryParse
                    // sets type to the enum's default value, and that value is still passed to
                    // SetInputType.
                    Enum.TryParse(reader.Value, true, out type);
                    button.SetInputType(type);
                }
                if (reader.MoveToAttribute(ATTR_ON_CLICK))
                    button.OnClick = reader.Value;
                if (reader.MoveToAttribute(ATTR_BUTTON_CLASS))
                    button.ButtonStyleClass = reader.Value;
                if (reader.MoveToAttribute(ATTR_IMAGE_REF))
                    button.Source = reader.Value;
            }
            return button;
        }

        /// <summary>
        /// Reads the position and html attributes, then the message fields and its type.
        /// </summary>
        private static MessageComponent ParseMessage(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var message = new MessageComponent(startRow, startCol);

            ParseHtmlAttributes(reader, message);

            if (reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_INSERT_MESSAGE))
                    message.InsertMessage = reader.Value;
                if (reader.MoveToAttribute(ATTR_MATCH))
                    message.Match = reader.Value;
                if (reader.MoveToAttribute(ATTR_TITLE))
                    message.Title = reader.Value;
                if (reader.MoveToAttribute(ATTR_VALUE))
                    message.Value = reader.Value;
                if (reader.MoveToAttribute(ATTR_COPY_VALUE))
                    message.CopyValue = reader.Value;
                if (reader.MoveToAttribute(ATTR_RETURN_KEY))
                    message.ReturnKey = reader.Value;
                if (reader.MoveToAttribute(ATTR_TYPE))
                {
                    // Only the exact spellings Information, Warning and Error are recognised. Any
                    // other text, including a different letter case, leaves Type as the
                    // constructor set it.
                    switch (reader.Value)
                    {
                        case "Information":
                            message.Type = MessageComponent.MsgType.Information;
                            break;
                        case "Warning":
                            message.Type = MessageComponent.MsgType.Warning;
                            break;
                        case "Error":
                            message.Type = MessageComponent.MsgType.Error;
                            break;
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Reads only the position and label; no html attributes are read.
        /// </summary>
        private static NextPage ParseNextPage(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var nextpage = new NextPage(startRow, startCol);
            if(reader.HasAttributes && reader.MoveToAttribute(ATTR_LABEL))
                    nextpage.Label = reader.Value;
            return nextpage;
        }

        /// <summary>
        /// Reads only the position and value; no html attributes are read.
        /// </summary>
        private static Prompt ParsePrompt(XmlReader reader)
        {
            int startRow;
            int startCol;

            ParseRowColumnAttributes(reader, out startRow, out startCol);

            var prompt = new Prompt(startRow, startCol);
            if (reader.HasAttributes && reader.MoveToAttribute(ATTR_VALUE))
                prompt.Value = reader.Value;
            return prompt;
        }

        /// <summary>
        /// Has no position attributes. ishide maps to IsSuppressed, and in a list container the
        /// logo is added first by ParseComponent.
        /// </summary>
        private static LogoComponent ParseLogo(XmlReader reader)
        {
            var logo = new LogoComponent();

            ParseHtmlAttributes(reader, logo);

            if(reader.HasAttributes)
            {
                if (reader.MoveToAttribute(ATTR_TITLE))
                    logo.Title = reader.Value;
                if (reader.MoveToAttribute(ATTR_IMAGE_NAME))
                    logo.ImageName = reader.Value;
                if (reader.MoveToAttribute(ATTR_IMAGE_REF))
                    logo.ImageRef = reader.Value;
                if (reader.MoveToAttribute(ATTR_ISHIDE))
                    logo.IsSuppressed = System.Convert.ToBoolean(reader.Value);
            }
            return logo;
        }

        #endregion
      

        #region Other Parsing Method

        /// <summary>
        /// Does nothing when the element has no attributes at all, so such a component keeps
        /// whatever Id its constructor gave it. With attributes but no html-id, an Id of
        /// "auto-component-" plus RandomIDGenerator output is built, so ids differ each time the
        /// same file is read. A null target also returns early.
        /// </summary>
        private static void ParseHtmlAttributes(XmlReader reader, IHtmlTag htmlTag)
        {
            if(!reader.HasAttributes || htmlTag == null)
            {
                return;
            }

            if(reader.MoveToAttribute(ATTR_HTML_ID))
            {
                htmlTag.Id = reader.Value;
            }
            else
            {
                htmlTag.Id = string.Format("auto-component-{0}", RandomIDGenerator.GetBase64(4));
            }

            if (reader.MoveToAttribute(ATTR_HTML_CLASS))
            {
                htmlTag.StyleClass = reader.Value;
            }

            if (reader.MoveToAttribute(ATTR_HTML_STYLE))
            {
                htmlTag.Style = reader.Value;
            }
        }

        /// <summary>
        /// XML positions are 1-based and stored 0-based, so start-row="3" yields 2. A missing
        /// attribute yields 0, the same as start-row="1", and start-row="0" yields -1. Non-numeric
        /// text throws FormatException from Convert.ToInt32.
        /// </summary>
        private static void ParseRowColumnAttributes(XmlReader reader, out int startRow, out int startColumn)
        {
            startRow = 0;
            startColumn = 0;

            if(!reader.HasAttributes)
            {
                return;
            }

            if (reader.MoveToAttribute(ATTR_START_ROW))
                startRow = (System.Convert.ToInt32(reader.Value) - 1);
            if (reader.MoveToAttribute(ATTR_START_COL))
                startColumn = (System.Convert.ToInt32(reader.Value) - 1);
        }

        /// <summary>
        /// Splits the attribute on commas and parses each piece with the invariant culture, so "."
        /// is always the decimal point whatever the machine's culture; "30,40.5" gives [30, 40.5].
        /// Without the attribute, ColumnWidths is left untouched.
        /// </summary>
        private static void ParseTableColumnWidths(XmlReader reader, TableComponent table)
        {
            if (table == null || reader == null)
            {
                return;
            }

            if (reader.HasAttributes && reader.MoveToAttribute(ATTR_TABLE_COL_WIDTHS))
            {
                // Parse comma separated values
                var widths = reader.Value.Split(',');
                var values = new float[widths.Length];
                for (var i = 0; i < widths.Length; i++)
                {
                    values[i] = System.Convert.ToSingle(widths[i], 
                        CultureInfo.InvariantCulture);
                }

                // Assign column widths to table
                table.ColumnWidths = new List<float>(values);
            }
        }
        
        /// <summary>
        /// Called with the reader still on the element, since no attribute is read first. Only
        /// nodes named workflow-action are handed to ParseComponent, which turns start tags into
        /// actions and ignores end tags; all other nodes inside the workflow are passed over.
        /// </summary>
        private static Workflow ParseWorkflow(XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                return null;
            }
            var workflow = new Workflow();
            while(reader.Read())
            {
                if(reader.NodeType == XmlNodeType.EndElement && reader.Name == ELEMENT_WORKFLOW)
                {
                    break;
                }
                if(reader.Name == ELEMENT_WORKFLOW_ACTION)
                {
                    ParseComponent(reader, workflow);
                }
            }
            return workflow;
        }

        /// <summary>
        /// The type text is compared case-sensitively with the Speak member's name, and any other
        /// value, known or not, yields a listen action. Without a type attribute, an empty speak
        /// action is returned and none of the element's other attributes are read.
        /// </summary>
        private static WorkflowAction ParseWorkflowAction(XmlReader reader)
        {
            WorkflowAction action;
            if(reader.MoveToAttribute(ATTR_TYPE))
            {
                if(reader.Value == Dorvoza.ComponentModel.WorkflowActionTypes.Speak.ToString())
                {
                    action = ParseSpeakWorflowAction(reader);
                }
                else
                {
                    action = ParseListenWorkflowAction(reader);
                }
            }
            else
            {
                action = new SpeakWorkflowAction();
            }
            return action;
        }

        /// <summary>
        /// Reads run-script and send-text only. It does not read child nodes or an end tag, which
        /// are left to the caller's loop.
        /// </summary>
        private static SpeakWorkflowAction ParseSpeakWorflowAction(XmlReader reader)
        {
            SpeakWorkflowAction speakAction = new SpeakWorkflowAction();
            if(reader.MoveToAttribute(ATTR_RUN_SCRIPT))
            {
                speakAction.RunScript = reader.Value;
            }
            if(reader.MoveToAttribute(ATTR_SEND_TEXT))
            {
                speakAction.SendText = reader.Value;
            }
            return speakAction;
        }

        /// <summary>
        /// Reads the script and text fields and the two listen hooks before collecting grammar
        /// children.
        /// </summary>
        private static ListenWorkflowAction ParseListenWorkflowAction(XmlReader reader)
        {
            ListenWorkflowAction listenAction = new ListenWorkflowAction();
            if (reader.MoveToAttribute(ATTR_RUN_SCRIPT))
            {
                listenAction.RunScript = reader.Value;
            }
            if (reader.MoveToAttribute(ATTR_SEND_TEXT))
            {
                listenAction.SendText = reader.Value;
            }
            if (reader.MoveToAttribute(ATTR_LISTEN_STARTED))
            {
                listenAction.OnListenStarted = reader.Value;
            }
            if (reader.MoveToAttribute(ATTR_LISTEN_FINISHED))
            {
                listenAction.OnListenFinished = reader.Value;
            }
            // This loop reads up to the matching end tag of this action, so the caller's loop
            // resumes after it. Each child node carrying a "value" attribute adds a grammar. An
            // action without grammars is written self-closing and has no end tag to read up to.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                return listenAction;
            }
            while(reader.Read())
            {
                if(reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(ELEMENT_WORKFLOW_ACTION))
                {
                    break;
                }
                // MoveToAttribute returns false on nodes that carry no attributes, such as text,
                // whitespace and end tags, so only elements can add grammars.
                if(reader.MoveToAttribute("value"))
                {
                    listenAction.Grammars.Add(reader.Value);
                }
            }
            return listenAction;
        }
        #endregion
        
        #endregion
    }
}
