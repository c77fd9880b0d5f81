/*
 * Script-facing object for describing a host screen as components. Its text-reading functions add
 * one to row and column before building a ScreenLocation for a ScreenReader, so (0, 0) from a
 * script becomes location (1, 1). Its create functions each build one component, give most of them
 * a generated id and wrap it in an ElementWrapper. A script then passes wrappers to add and
 * function names to addFunctionCall, and the host reads the results in call order through
 * Components and ScriptComponents. It has no Init of its own, so whoever constructs it decides how
 * scripts reach it.
 */
using System;
using System.Collections.Generic;

using Jurassic;
using Jurassic.Library;

using Dorvoza.Script;
using Dorvoza.Screen;
using Dorvoza.ComponentModel;
using Dorvoza.Parser;

namespace Script_Shared
{
    public class ParseScreenFunctions : ObjectInstance
    {
        /// <summary>
        /// _screenData may be null: containsTextAt, getTextAt and getAttributeAt check it and
        /// return false, an empty string or 0.
        /// </summary>
        private ScriptCore _scriptCore;
        private IScreenData _screenData;
        private ScannerParams _scannerParams;
        /// <summary>
        /// Both lists only grow, in the order scripts call add and addFunctionCall; nothing in this
        /// class removes entries.
        /// </summary>
        private List<IComponent> _elementList = new List<IComponent>();
        private List<IScriptComponent> _scriptComponents = new List<IScriptComponent>();

        /// <summary>
        /// Shared by every create function that sets an Id; because of the post-increment, ids run
        /// prebuilt_1, prebuilt_2 and so on across all component kinds for this instance.
        /// </summary>
        private int counter = 1;
        private const string PREBUILT = "prebuilt";

        public ParseScreenFunctions(ScriptCore scriptCore, IScreenData screenData, ScannerParams scannerParams): base(scriptCore.ScriptEngine)
        {
            _scriptCore = scriptCore;
            _screenData = screenData;
            _scannerParams = scannerParams;
            this.PopulateFunctions();
        }

        [JSFunction(Name = "containsTextAt")]
        public bool ContainsTextAt(int row, int column, string text)
        {
            if (null != _screenData)
            {
                ScreenReader screenReader = new ScreenReader(_screenData);
                // E.g. containsTextAt(2, 0, "Menu") reads at location (3, 1) and is true when that
                // text begins with "Menu"; the comparison is case-sensitive.
                string s = screenReader.GetText(new ScreenLocation(row + 1, column + 1), false);
                return s.StartsWith(text);
            }
            return false;
        }

        [JSFunction(Name = "getCursorPosition")]
        public ObjectInstance GetCursorPosition()
        {
            // Builds a plain JavaScript object so scripts read position.row and position.column;
            // CursorRow and CursorColumn are copied as reported, with no offset applied.
            var obj = _scriptCore.ScriptEngine.Object.Construct();
            obj["row"] = _screenData.CursorRow;
            obj["column"] = _screenData.CursorColumn;
            return obj;
        }

        [JSFunction(Name = "getTextAt")]
        public string GetTextAt(int row, int column)
        {
            if (null != _screenData)
            {
                ScreenReader screenReader = new ScreenReader(_screenData);
                ScreenLocation location = new ScreenLocation(row + 1, column + 1);
                return screenReader.GetText(location, false);
            }
            return string.Empty;
        }

        [JSFunction(Name = "getTextAt")]
        public string GetTextAt(int row, int column, int length)
        {
            if (null != _screenData)
            {
                ScreenReader screenReader = new ScreenReader(_screenData);
                // Like the two-argument form but with a length on the location, e.g. getTextAt(0,
                // 10, 5) reads a location starting at (1, 11) with length 5.
                ScreenLocation location = new ScreenLocation(row + 1, column + 1, length);
                return screenReader.GetText(location, false);
            }
            return string.Empty;
        }

        [JSFunction(Name = "getAttributeAt")]
        public uint GetAttributeAt(int row, int column)
        {
            if (null != _screenData)
            {
                // Returns the Attribute of whatever AttributeAt gives for row and column as
                // passed; with no screen data the answer is 0.
                return _screenData.AttributeAt(row, column).Attribute;
            }
            return 0;
        }

        [JSFunction(Name = "markScreen")]
        public void MarkScreen(int row, int column, int length)
        {
            // Hands the region, shifted by one in row and column, to ScannerParams.MarkSection;
            // e.g. markScreen(4, 0, 12) marks a length of 12 starting at (5, 1).
            _scannerParams.MarkSection(new ScreenLocation(row + 1, column + 1, length));
        }

        [JSFunction(Name = "createSpanGroup")]
        public ElementWrapper CreateSpanGroup()
        {
            SpanGroup spanGroup = new SpanGroup();
            // A span group is built with no position, only a generated id.
            spanGroup.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, spanGroup);
        }

        [JSFunction(Name = "createHeader")]
        public ElementWrapper CreateHeader(int row, int column, string textValue)
        {
            // Component constructors take row and column exactly as the script passed them, unlike
            // ScreenLocation, which gets them plus one.
            HeaderComponent headerElement = new HeaderComponent(row, column);
            headerElement.Value = textValue;
            headerElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, headerElement);
        }

        [JSFunction(Name = "createFooter")]
        public ElementWrapper CreateFooter(int row, int column)
        {
            FooterComponent footerElement = new FooterComponent(row, column);
            footerElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, footerElement);
        }

        [JSFunction(Name = "createDataLabel")]
        public ElementWrapper CreateDataLabel(int row, int column, object textValue)
        {
            TextComponent DataLabelElement = new TextComponent(row, column);
            DataLabelElement.Id = string.Format("{0}_{1}", PREBUILT, counter++);
            // A string becomes the label text directly. An int is read as a length, and that many
            // characters are copied from the screen at (row + 1, column + 1) at build time. Any
            // other type leaves Value unset.
            if (textValue is string)
            {
                DataLabelElement.Value = textValue as string;
            }
            else if (textValue is int)
            {
                int length = (int)textValue;
                ScreenReader screenReader = new ScreenReader(_screenData);
                DataLabelElement.Value = screenReader.GetText(new ScreenLocation(row + 1, column + 1, length), false);
            }
            return new ElementWrapper(_scriptCore.ScriptEngine, DataLabelElement);
        }

        [JSFunction(Name = "createDataValue")]
        public ElementWrapper CreateDataValue(int row, int column, int length)
        {
            TextComponent textElement = new TextComponent(row, column);
            // No screen text is read here; CopyValue receives ScreenLocation.ToString() for (row +
            // 1, column + 1, length).
            textElement.CopyValue = new ScreenLocation(row + 1, column + 1, length).ToString();
            textElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, textElement);
        }

        [JSFunction(Name = "createField")]
        public ElementWrapper CreateField(int row, int column, int maxLength)
        {
            FieldComponent fieldElement = new FieldComponent(row, column);
            // MaxLength is stored as a decimal string, e.g. 10 becomes "10", and the same number
            // sizes the CopyValue region.
            fieldElement.MaxLength = System.Convert.ToString(maxLength);
            fieldElement.CopyValue = new ScreenLocation(row + 1, column + 1, maxLength).ToString();
            fieldElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, fieldElement);
        }

        [JSFunction(Name = "createMenuItem")]
        public ElementWrapper CreateMenuItem(int row, int column, string label, string keyMacro)
        {
            MenuItemComponent menuItemElement = new MenuItemComponent(row, column);
            menuItemElement.Label = label;
            menuItemElement.Value = keyMacro;
            menuItemElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, menuItemElement);
        }

        [JSFunction(Name = "createButton")]
        public ElementWrapper CreateButton(int row, int column, string textValue, string clickAction)
        {
            ButtonComponent buttonElement = new ButtonComponent(row, column);
            buttonElement.Value = textValue;
            // clickAction is stored as text in OnClick; nothing here checks or evaluates it.
            buttonElement.OnClick = clickAction;
            buttonElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, buttonElement);
        }

        [JSFunction(Name = "createShortcut")]
        public ElementWrapper CreateShortcut(int row, int column, string label, string keyMacro)
        {
            ShortcutComponent shortcutElement = new ShortcutComponent(row, column);
            shortcutElement.Label = label;
            shortcutElement.Key = keyMacro;
            // Unlike the other create functions, no Id is assigned and counter does not advance.
            return new ElementWrapper(_scriptCore.ScriptEngine, shortcutElement);
        }

        [JSFunction(Name = "createErrorMessage")]
        public ElementWrapper CreateErrorMessage(int row, int column, string textValue, string title, string keyMacro)
        {
            MessageComponent messageElement = new MessageComponent(row, column);
            // The three message functions differ only in the MsgType they set; keyMacro becomes
            // ReturnKey.
            messageElement.Type = MessageComponent.MsgType.Error;
            messageElement.Value = textValue;
            messageElement.Title = title;
            messageElement.ReturnKey = keyMacro;
            messageElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, messageElement);
        }

        [JSFunction(Name = "createWarningMessage")]
        public ElementWrapper CreateWarningMessage(int row, int column, string textValue, string title, string keyMacro)
        {
            MessageComponent messageElement = new MessageComponent(row, column);
            messageElement.Type = MessageComponent.MsgType.Warning;
            messageElement.Value = textValue;
            messageElement.Title = title;
            messageElement.ReturnKey = keyMacro;
            messageElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, messageElement);
        }

        [JSFunction(Name = "createInfoMessage")]
        public ElementWrapper CreateInfoMessage(int row, int column, string textValue, string title, string keyMacro)
        {
            MessageComponent messageElement = new MessageComponent(row, column);
            messageElement.Type = MessageComponent.MsgType.Information;
            messageElement.Value = textValue;
            messageElement.Title = title;
            messageElement.ReturnKey = keyMacro;
            messageElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, messageElement);
        }

        /// <summary>
        /// Scripts call this as createBanner; the C# name differs from the JS name.
        /// </summary>
        [JSFunction(Name = "createBanner")]
        public ElementWrapper CreateLogo(string title, string imageRef)
        {
            LogoComponent logoComponent = new LogoComponent();
            logoComponent.Title = title;
            logoComponent.ImageRef = imageRef;
            logoComponent.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, logoComponent);
        }

        [JSFunction(Name = "createTable")]
        public ElementWrapper CreateTable(int screenRow, int screenColumn, int maxRows, int maxColumns)
        {
            // Argument order differs from the JS call: null goes first, then maxRows, maxColumns,
            // screenRow and screenColumn.
            TableComponent tableElement = new TableComponent(null, maxRows, maxColumns, screenRow, screenColumn);
            tableElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, tableElement);
        }

        [JSFunction(Name = "createEmpty")]
        public ElementWrapper CreateEmpty(int row, int column)
        {
            EmptyComponent emptyElement = new EmptyComponent(row, column);
            emptyElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, emptyElement);
        }

        [JSFunction(Name = "createImage")]
        public ElementWrapper CreateImage(int row, int column, string imageSource)
        {
            ImageComponent imageElement = new ImageComponent(row, column);
            imageElement.Source = imageSource;
            imageElement.Id = string.Format("{0}_{1}", PREBUILT, counter ++);
            return new ElementWrapper(_scriptCore.ScriptEngine, imageElement);
        }

        [JSFunction(Name = "add")]
        public bool Add(ElementWrapper elementWrapper)
        {
            // Keeps only the wrapped component, not the wrapper, and returns true for every call;
            // a null argument throws NullReferenceException before anything is added.
            _elementList.Add(elementWrapper.Element);
            return true;
        }

        [JSFunction(Name = "addFunctionCall")]
        public bool AddFunctionCall(string functionName, ObjectInstance args)
        {
            // Records the name and the script's argument object as a FunctionRef; nothing here
            // checks that the function exists or reads args.
            _scriptComponents.Add(new FunctionRef
            {
                FunctionName = functionName,
                Args = args
            });
            return true;
        }

        [JSFunction(Name = "debug")]
        public void Debug(Object examine)
        {
            // Non-object values, such as numbers or strings, are ignored; for an object, each
            // property is printed to standard output as key = value.
            ObjectInstance objectInstance = examine as ObjectInstance;
            if (null != objectInstance)
            {
                foreach (PropertyNameAndValue item in objectInstance.Properties)
                {
                    System.Console.Out.WriteLine(string.Format("{0} = {1}", item.Key, item.Value));
                }
            }
        }

        /// <summary>
        /// These return the lists themselves, so the host sees every element added so far, in add
        /// order.
        /// </summary>
        public IEnumerable<IComponent> Components { get { return _elementList; } }
        public IEnumerable<IScriptComponent> ScriptComponents { get { return _scriptComponents; } }
    }
}
