/*
 * Exposes a ParseScreen script object that lets a script read the current host screen and build a
 * replacement set of UI components. The reading functions wrap the screen data in a fresh
 * ScreenReader on each call. Each factory function creates one component, gives it an id from a
 * shared counter and returns it in an ElementWrapper. A component is kept only once the script
 * passes its wrapper to add, and addFunctionCall records function calls the same way. Both lists
 * are then read back through Components and ScriptComponents, while markScreen hands a screen
 * range to the scanner parameters.
 */
using System.Collections.Generic;
using System;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Jurassic;
using Jurassic.Library;
using ClientLibrary.Scripting.Interfaces;
using Dorvoza.Parser;

namespace Velocity.Scripting
{
    internal class ParseScreenFunctions : ObjectInstance, IScriptableObjectWithComponents, IScriptableObject
    {         
        /// <summary>
        /// Prefix for generated component ids; joined to the counter with an underscore, for
        /// example "prebuilt_3".
        /// </summary>
        private const string PREBUILT = "prebuilt";    
        private IScriptCore _scriptCore;
        private IScreenData _screenData;
        private ScannerParams _scannerParams;

        /// <summary>
        /// Holds the components the script has passed to add, in call order. The Components
        /// property returns this same list object, so a reader sees every later add.
        /// </summary>
        private List<IComponent> _elementList = new List<IComponent>();                      
        /// <summary>
        /// Holds the function calls recorded by addFunctionCall, in call order, and is returned as
        /// is by ScriptComponents.
        /// </summary>
        private List<IScriptComponent> _scriptComponents = new List<IScriptComponent>();                

        #region IScriptableObjectWithComponents Implementation...
        public IEnumerable<IComponent> Components { get { return _elementList; } } 
        public IEnumerable<IScriptComponent> ScriptComponents { get { return _scriptComponents; } } 
        public string Name { get { return "ParseScreen"; } }
        #endregion
        
        /// <summary>
        /// The base ObjectInstance is tied to the script core's Jurassic engine. PopulateFunctions
        /// then registers every JSFunction-marked method below as a property of this object, which
        /// is what makes them callable from script.
        /// </summary>
        internal ParseScreenFunctions(IScriptCore scriptCore, IScreenData screenData, ScannerParams scannerParams) : base(scriptCore.GetScriptEngine<Jurassic.ScriptEngine>())
        {
            _scriptCore = scriptCore;
            _screenData = screenData;
            _scannerParams = scannerParams;
            PopulateFunctions();
        }
    
        /// <summary>
        /// Script coordinates are shifted by one before a ScreenLocation is built, so script (0, 0)
        /// reads ScreenLocation(1, 1). With no screen data the answer is false rather than an
        /// exception. Example: if the text at that spot begins "MENU 01", containsTextAt(r, c,
        /// "MENU") gives true.
        /// </summary>
        [JSFunction(Name = "containsTextAt")]
        public bool ContainsTextAt (int row, int column, string text)
        {                       
            // Return true if text at location starts with input text.             
            return _screenData == null ? false : (new ScreenReader(_screenData).GetText(new ScreenLocation(row+1, column+1), false).StartsWith(text));  
        }  
        
        /// <summary>
        /// Builds a plain script object with row and column properties taken straight from the
        /// screen data's cursor, without the one-place shift the text readers apply.
        /// </summary>
        [JSFunction(Name = "getCursorPosition")]
        public ObjectInstance GetCursorPosition ()
        {                        
            // Return row and column            
            ObjectInstance cursor = _scriptCore.GetScriptEngine<Jurassic.ScriptEngine>().Object.Construct();                
            cursor["row"]=_screenData.CursorRow;
            cursor["column"]=_screenData.CursorColumn;          
            return cursor;                   
        }                 

        /// <summary>
        /// Reads from the shifted location without a length, so the extent of the read is left to
        /// ScreenReader.
        /// </summary>
        [JSFunction(Name = "getTextAt")]
        public string GetTextAt (int row, int column)
        {               
            // Return empty text for null screen (useful for testing scripts with no screen program running)
            return _screenData == null ? string.Empty : (new ScreenReader(_screenData).GetText(new ScreenLocation(row+1, column+1),false));                        
        }  

        /// <summary>
        /// Same script name and shift as the two-argument form, but the ScreenLocation also carries
        /// a length that bounds the read.
        /// </summary>
        [JSFunction(Name = "getTextAt")]
        public string GetTextAt (int row, int column, int length)
        {               
            // Return empty text for null screen (useful for testing scripts with no screen program running)
            return _screenData == null ? string.Empty : (new ScreenReader(_screenData).GetText(new ScreenLocation(row+1, column+1, length),false));                        
        }

        /// <summary>
        /// Row and column go to AttributeAt as given, and only its Attribute value is returned.
        /// </summary>
        [JSFunction(Name = "getAttributeAt")]
        public uint  GetAttributeAt (int row, int column)
        {                             
            // Return 0 for null screen (useful for testing scripts with no screen program running)
            return _screenData == null ? 0 : _screenData.AttributeAt(row, column).Attribute;                        
        }  

        /// <summary>
        /// Passes the range to the scanner parameters rather than reading it, using the same
        /// one-place shift as the readers: markScreen(2, 5, 10) marks ScreenLocation(3, 6, 10).
        /// </summary>
        [JSFunction(Name = "markScreen")]
        public void  MarkScreen(int row, int column, int length)
        {            
            _scannerParams.MarkSection(new ScreenLocation(row+1, column+1, length));            
        }  
        
        /// <summary>
        /// Shared by every factory below except createShortcut. It starts at 1, rises by one per
        /// component created, and is never reset for the life of this object. Example: createHeader
        /// then createField yields ids prebuilt_1 and prebuilt_2.
        /// </summary>
        int counter = 1;

        /// <summary>
        /// A span group takes no position; it only gets the next prebuilt id.
        /// </summary>
        [JSFunction(Name = "createSpanGroup")]
        public ElementWrapper CreateSpanGroup()
        {         
            SpanGroup spanGroup = new SpanGroup();         
            spanGroup.Id = string.Format("{0}_{1}", PREBUILT, counter++);      
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), spanGroup);            
        }
        
        /// <summary>
        /// The header is placed at the raw row and column, and textValue becomes its fixed Value.
        /// </summary>
        [JSFunction(Name = "createHeader")]
        public ElementWrapper CreateHeader(int row, int column, string textValue)
        {         
            HeaderComponent header = new HeaderComponent(row, column); 
            header.Value = textValue;
            header.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), header);            
        }

        /// <summary>
        /// The footer gets a position and an id but no value.
        /// </summary>
        [JSFunction(Name = "createFooter")]
        public ElementWrapper CreateFooter(int row, int column)
        {         
            FooterComponent header = new FooterComponent(row, column);             
            header.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), header);            
        }

        /// <summary>
        /// textValue chooses where the label text comes from. A string is used as the fixed value.
        /// An int is read as a length and the text is copied from the screen at the shifted
        /// location when the label is created. Any other type leaves Value unset.
        /// </summary>
        [JSFunction(Name = "createDataLabel")]
        public ElementWrapper CreateDataLabel(int row, int column, object textValue)
        {         
            TextComponent text = new Dorvoza.ComponentModel.TextComponent(row, column);
            text.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            if (textValue is string)
            {
                text.Value = textValue as string;
            }
            else if (textValue is int)
            {                
                // Example: createDataLabel(4, 10, 8) reads 8 characters at ScreenLocation(5, 11,
                // 8).
                int length = (int) textValue;
                ScreenReader screenReader = new ScreenReader(_screenData);
                text.Value = screenReader.GetText(new ScreenLocation(row+1, column+1, length), false);
            }
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), text);            
        }

        /// <summary>
        /// Instead of reading text now, this stores the string form of the shifted screen range in
        /// CopyValue, while the component itself sits at the raw row and column.
        /// </summary>
        [JSFunction(Name = "createDataValue")]
        public ElementWrapper CreateDataValue(int row, int column, int length)
        {         
            TextComponent text = new Dorvoza.ComponentModel.TextComponent(row, column);
            text.CopyValue = new ScreenLocation(row+1, column+1, length).ToString();
            text.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), text);            
        }

        [JSFunction(Name = "createField")]
        public ElementWrapper CreateField(int row, int column, int maxLength)
        {         
            FieldComponent field = new Dorvoza.ComponentModel.FieldComponent(row, column);            
            // MaxLength is kept as a string, and the same number also sets the length of the
            // screen range stored in CopyValue.
            field.MaxLength = Convert.ToString(maxLength);
            field.CopyValue = new ScreenLocation(row+1, column+1, maxLength).ToString();
            field.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), field);            
        }

        [JSFunction(Name = "createMenuItem")]
        public ElementWrapper CreateMenuItem(int row, int column, string label, string keyMacro)
        {
          MenuItemComponent menuItem = new MenuItemComponent(row, column);
          menuItem.Label = label;
          // The key macro is stored as the menu item's Value, beside its visible Label.
          menuItem.Value = keyMacro;
          menuItem.Id = string.Format("{0}_{1}", PREBUILT, counter++); 
          return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), menuItem);    
        }

        [JSFunction(Name = "createButton")]
        public ElementWrapper CreateButton(int row, int column, string textValue, string clickAction)
        {
          ButtonComponent button = new Dorvoza.ComponentModel.ButtonComponent(row, column);
          button.Value=textValue;
          // clickAction is stored as given in OnClick.
          button.OnClick=clickAction;
          button.Id = string.Format("{0}_{1}", PREBUILT, counter++); 
          return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), button);      
        }                

        [JSFunction(Name = "createShortcut")]
        public ElementWrapper CreateShortcut(int row, int column, string label, string keyMacro)
        {
          // No prebuilt id needed because slow thread never inserted prebuilts
          ShortcutComponent shortcut = new Dorvoza.ComponentModel.ShortcutComponent(row, column);
          shortcut.Label = label;
          shortcut.Key = keyMacro;
          return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), shortcut);      
        }   

        /// <summary>
        /// The three message factories differ only in the MsgType they set. keyMacro becomes
        /// ReturnKey.
        /// </summary>
        [JSFunction(Name = "createErrorMessage")]
        public ElementWrapper CreateErrorMessage(int row, int column, string textValue, string title, string keyMacro)
        {         
            MessageComponent messageComponent = new MessageComponent(row, column);
            messageComponent.Type = MessageComponent.MsgType.Error;
            messageComponent.Value = textValue;
            messageComponent.Title = title;
            messageComponent.ReturnKey = keyMacro;      
            messageComponent.Id = string.Format("{0}_{1}", PREBUILT, counter++); 
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), messageComponent);            
        }   

        [JSFunction(Name = "createWarningMessage")]
        public ElementWrapper CreateWarningMessage(int row, int column, string textValue, string title, string keyMacro)
        {         
            MessageComponent messageComponent = new MessageComponent(row, column);
            messageComponent.Type = MessageComponent.MsgType.Warning;
            messageComponent.Value = textValue;
            messageComponent.Title = title;
            messageComponent.ReturnKey = keyMacro;
            messageComponent.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), messageComponent);            
        } 

         [JSFunction(Name = "createInfoMessage")]
        public ElementWrapper CreateInfoMessage(int row, int column, string textValue, string title, string keyMacro)
        {         
            MessageComponent messageComponent = new MessageComponent(row, column);
            messageComponent.Type = MessageComponent.MsgType.Information;
            messageComponent.Value = textValue;
            messageComponent.Title = title;
            messageComponent.ReturnKey = keyMacro;
            messageComponent.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), messageComponent);            
        }

        // LogoComponent ...                

        [JSFunction(Name = "createBanner")]
        public ElementWrapper CreateLogo(string title, string imageRef)
        {         
            LogoComponent logoComponent = new LogoComponent();
            logoComponent.Title = title;
            logoComponent.ImageRef = imageRef;            
            logoComponent.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), logoComponent);            
        }

        // TableComponent ...
        
        [JSFunction(Name = "createTable")]
        public ElementWrapper CreateTable(int screenRow, int screenColumn, int maxRows, int maxColumns)
        {         
            // The first constructor argument is null, and the screen row and column come last,
            // after the row and column limits.
            TableComponent tableComponent = new TableComponent(null, maxRows, maxColumns, screenRow, screenColumn);            
            tableComponent.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), tableComponent);            
        }

        // EmptyComponent 
        
        [JSFunction(Name = "createEmpty")]
        public ElementWrapper CreateEmpty(int row, int column)
        {         
            // An empty component carries only a position and an id.
            EmptyComponent dc = new EmptyComponent(row, column);            
            dc.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), dc);            
        }

        // ImageComponent ...
        [JSFunction(Name = "createImage")]
        public ElementWrapper CreateImage(int row, int column, string imageSource)
        {         
            ImageComponent ic = new ImageComponent(row, column);
            // imageSource is stored unchanged as the image's Source.
            ic.Source = imageSource;
            ic.Id = string.Format("{0}_{1}", PREBUILT, counter++);   
            return new ElementWrapper(_scriptCore.GetScriptEngine<Jurassic.ScriptEngine>(), ic);            
        }

        /// <summary>
        /// This is the only way a created component reaches Components. Each call appends the
        /// wrapped element, even one already added, and always returns true.
        /// </summary>
        [JSFunction(Name = "add")]
        public bool Add(ElementWrapper elementWrapper)
        {        
            _elementList.Add(elementWrapper.Element);            
            return true;            
        }

        /// <summary>
        /// Records the function name together with the script's argument object itself in a
        /// FunctionRef, which then appears in ScriptComponents. Always returns true.
        /// </summary>
        [JSFunction(Name = "addFunctionCall")]
        public bool AddFunctionCall(string functionName, ObjectInstance args)
        {                                                
            _scriptComponents.Add(new FunctionRef() { FunctionName = functionName, Args = args });            
            return true;
        }

        /// <summary>
        /// Writes each property of a script object to the console as "key = value". An argument
        /// that is not an ObjectInstance, such as a number or string, prints nothing.
        /// </summary>
        [JSFunction(Name = "debug")]
        public void Debug(object examine)
        {
          ObjectInstance target = examine as ObjectInstance;
          if (target != null)
          {
            foreach (PropertyNameAndValue i in target.Properties)
            {
              Console.Out.WriteLine(string.Format("{0} = {1}", i.Key, i.Value));
            }
          }
        }
    }
}
